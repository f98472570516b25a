/// <summary>
/// Parses a row of five integers: id, minutes, reward type, item id and count, from columns 0 to 4;
/// a missing column throws IndexOutOfRangeException.
/// </summary>
public class OnLineRewardData
{
    public OnLineRewardData(string[] itemInfoList)
    {
        Id = int.Parse(itemInfoList[0]);
        Minute = int.Parse(itemInfoList[1]);
        RewardType = int.Parse(itemInfoList[2]);
        ItemID = int.Parse(itemInfoList[3]);
        Count = int.Parse(itemInfoList[4]);
    }
    public int Id { get; private set; }
    public int Minute { get; private set; }
    public int RewardType { get; private set; }
    public int ItemID { get; private set; }
    public int Count { get; private set; }
}
