/// <summary>
/// Parses a row of five integer columns in order: day, gold, coin, crystal and friend points; a
/// missing or non-numeric column throws during construction.
/// </summary>
public class DayRewardContinuousData
{
    public DayRewardContinuousData(string[] itemInfoList)
    {
        Day = int.Parse(itemInfoList[0]);
        Gold = int.Parse(itemInfoList[1]);
        Coin = int.Parse(itemInfoList[2]);
        Crystal = int.Parse(itemInfoList[3]);
        FriendPoint = int.Parse(itemInfoList[4]);
    }
    public int Day { get; private set; }
    public int Gold { get; private set; }
    public int Coin { get; private set; }
    public int Crystal { get; private set; }
    public int FriendPoint { get; private set; }
}
