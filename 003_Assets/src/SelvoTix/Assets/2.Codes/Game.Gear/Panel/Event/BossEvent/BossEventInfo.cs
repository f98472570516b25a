// Set when the player has just summoned a boss, so the boss list opens it once.
public static class BossEventInfo
{
    public static bool isCreateBoss;
}
