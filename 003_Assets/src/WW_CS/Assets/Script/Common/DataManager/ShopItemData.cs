public class ShopItemData
{
    public ShopItemData(string[] itemInfoList) : this(itemInfoList, 2)
    {
        CurrencyType = int.Parse(itemInfoList[3]);
    }
    // priceColumn: the tables differ only in where the price stands
    public ShopItemData(string[] itemInfoList, int priceColumn)
    {
        Id = int.Parse(itemInfoList[0]);
        Price = int.Parse(itemInfoList[priceColumn]);
    }
    public int Id { get; private set; }
    public int Price { get; private set; }
    public int CurrencyType { get; private set; }
}
