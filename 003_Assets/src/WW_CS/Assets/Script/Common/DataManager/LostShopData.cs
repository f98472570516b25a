/// <summary>
/// Parses a shop row of six integer columns: id, type, item id, count, money and unlock money,
/// columns 0 to 5 in order; any non-numeric column throws FormatException.
/// </summary>
public class LostShopData
{
    public LostShopData(string[] itemInfoList)
    {
        ID = int.Parse(itemInfoList[0]);
        Type = int.Parse(itemInfoList[1]);
        ItemID = int.Parse(itemInfoList[2]);
        Count = int.Parse(itemInfoList[3]);
        Money = int.Parse(itemInfoList[4]);
        UnlockMoney = int.Parse(itemInfoList[5]);
    }
    public int ID { get; private set; }
    public int Type { get; private set; }
    public int ItemID { get; private set; }
    public int Count { get; private set; }
    public int Money { get; private set; }
    public int UnlockMoney { get; private set; }
}
