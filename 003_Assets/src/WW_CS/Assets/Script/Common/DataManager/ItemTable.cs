public class ItemTable
{
    public enum eType
    {
        COIN = 99999,
    }
}
