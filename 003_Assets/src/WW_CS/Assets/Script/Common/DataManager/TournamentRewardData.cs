/// <summary>
/// A tournament reward row for a TournamentScore: gold, coin and crystal in columns 2 to 4, then
/// three item ids, each followed by its count.
/// </summary>
public class TournamentRewardData
{
    public TournamentRewardData(string[] itemInfoList)
    {
        Id = int.Parse(itemInfoList[0]);
        TournamentScore = int.Parse(itemInfoList[1]);
        gold = int.Parse(itemInfoList[2]);
        coin = int.Parse(itemInfoList[3]);
        crystal = int.Parse(itemInfoList[4]);
        // Item n sits at column 2n+3 with its count right after, e.g. itemid2 at 7 and
        // itemidcount2 at 8.
        itemid1 = int.Parse(itemInfoList[5]);
        itemidcount1 = int.Parse(itemInfoList[6]);
        itemid2 = int.Parse(itemInfoList[7]);
        itemidcount2 = int.Parse(itemInfoList[8]);
        itemid3 = int.Parse(itemInfoList[9]);
        itemidcount3 = int.Parse(itemInfoList[10]);
    }
    public int Id { get; private set; }
    public int TournamentScore { get; private set; }
    public int gold { get; private set; }
    public int coin { get; private set; }
    public int crystal { get; private set; }
    public int itemid1 { get; private set; }
    public int itemidcount1 { get; private set; }
    public int itemid2 { get; private set; }
    public int itemidcount2 { get; private set; }
    public int itemid3 { get; private set; }
    public int itemidcount3 { get; private set; }
}
