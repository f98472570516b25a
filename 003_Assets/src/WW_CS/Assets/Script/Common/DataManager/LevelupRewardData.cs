/// <summary>
/// Parses a row of four integers: level, reward type, type id and count, from columns 0 to 3 in
/// that order.
/// </summary>
public class LevelupRewardData
{
    public LevelupRewardData(string[] itemInfoList)
    {
        Level = int.Parse(itemInfoList[0]);
        RewardType = int.Parse(itemInfoList[1]);
        TypeID = int.Parse(itemInfoList[2]);
        count = int.Parse(itemInfoList[3]);
    }
    public int Level { get; private set; }
    public int RewardType { get; private set; }
    public int TypeID { get; private set; }
    public int count { get; private set; }
}
