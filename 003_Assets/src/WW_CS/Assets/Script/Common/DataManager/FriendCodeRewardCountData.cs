/// <summary>
/// Parses a row of three integers: friend count in column 0, reward type in column 1, item id in
/// column 2.
/// </summary>
public class FriendCodeRewardCountData
{
    public FriendCodeRewardCountData(string[] itemInfoList)
    {
        FriendCount = int.Parse(itemInfoList[0]);
        RewardType = int.Parse(itemInfoList[1]);
        ItemID = int.Parse(itemInfoList[2]);
    }
    public int FriendCount { get; private set; }
    public int RewardType { get; private set; }
    public int ItemID { get; private set; }
}
