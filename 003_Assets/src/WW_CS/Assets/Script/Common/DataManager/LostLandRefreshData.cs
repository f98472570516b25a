/// <summary>
/// Parses a row: refresh id from column 0 and its cost from column 1.
/// </summary>
public class LostLandRefreshData
{
    public LostLandRefreshData(string[] itemInfoList)
    {
        ID = int.Parse(itemInfoList[0]);
        Cost = int.Parse(itemInfoList[1]);
    }
    public int ID { get; private set; }
    public int Cost { get; private set; }
}
