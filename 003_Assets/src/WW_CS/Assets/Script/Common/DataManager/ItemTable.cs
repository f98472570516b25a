public class ItemTable
{
    public enum eType
    {
        COIN = 30004, // the Boss Energy Potion: the boss info's energy refill offers it, as the boss list does
    }
}
