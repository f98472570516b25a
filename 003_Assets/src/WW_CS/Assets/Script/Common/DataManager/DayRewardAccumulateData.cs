/// <summary>
/// Parses a table row: day from column 0, type id from column 1.
/// </summary>
public class DayRewardAccumulateData
{
    public DayRewardAccumulateData(string[] itemInfoList)
    {
        Day = int.Parse(itemInfoList[0]);
        TypeID = int.Parse(itemInfoList[1]);
    }
    public int Day { get; private set; }
    public int TypeID { get; private set; }
}
