/// <summary>
/// Parses a row whose column 0 holds the level number.
/// </summary>
public class FriendCodeRewardLevelData
{
    public FriendCodeRewardLevelData(string[] itemInfoList)
    {
        level = int.Parse(itemInfoList[0]);
    }
    public int level { get; private set; }
}
