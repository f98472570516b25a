/// <summary>
/// Maps each battle protocol call to the int method ID that follows the header in a packet; the
/// receive parser switches on these constants, and the request builders write the same values as
/// literals, so both must change together.
/// </summary>
public class ProtocolBattle_METHOD
{
    public const int uMethodID_FinishBattle = 1967309061;
    public const int uMethodID_GameFinish = 2127622111;
    public const int uMethodID_GameStart = 607039466;
    public const int uMethodID_ImReady = 1153473809;
    public const int uMethodID_InGameItemUsed = 1619142585;
    public const int uMethodID_ReviveInBattle = 847950668;
    public const int uMethodID_ReviveInBattleResult = 2043269037;
    public const int uMethodID_StartBoss = 930659869;
    public const int uMethodID_StartGuildPve = 1475526120;
    public const int uMethodID_StartLostIsland = 1504208373;
    public const int uMethodID_StartPvE = 1826968947;
    public const int uMethodID_StartPvP = 1826968958;
    public const int uMethodID_TryUseItem = 596644181;
}
