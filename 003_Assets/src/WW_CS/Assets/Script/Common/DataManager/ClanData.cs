/// <summary>
/// Holds one clan level row of seven columns. Every column is parsed as an integer except Progress,
/// which stays a string.
/// </summary>
public class ClanData
{
    public ClanData(string[] itemInfoList)
    {
        Level = int.Parse(itemInfoList[0]);
        NeedExp = int.Parse(itemInfoList[1]);
        Member = int.Parse(itemInfoList[2]);
        UnlockArea = int.Parse(itemInfoList[3]);
        Progress = itemInfoList[4]; 
        BossId = int.Parse(itemInfoList[5]);
        AttackCount = int.Parse(itemInfoList[6]);
    }
    public int Level { get; private set; }
    public int NeedExp { get; private set; }
    public int Member { get; private set; }
    public int UnlockArea { get; private set; }
    public string Progress { get; private set; }
    public int BossId { get; private set; }
    public int AttackCount { get; private set; }
    public override string ToString()
    {
        // Level serves as the identifier, so the output reads "Id: " followed by the level.
        return "Id: " + this.Level.ToString();
    }
}
