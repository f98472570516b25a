/// <summary>
/// Holds one charge item row. Id and Value are parsed from columns 0 and 1, and Price is kept as
/// the raw column 2 string.
/// </summary>
public class ChargeItemData
{
    public ChargeItemData(string[] itemInfoList)
    {
        Id = int.Parse(itemInfoList[0]);
        Value = int.Parse(itemInfoList[1]);
        Price = itemInfoList[2];
    }
    public int Id { get; private set; }
    public int Value { get; private set; }
    public string Price { get; private set; }
    public override string ToString()
    {
        return "Id: " + this.Id.ToString();
    }
}
