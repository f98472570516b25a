public class GuildDonateData
{
    public GuildDonateData(string[] itemInfoList)
    {
        ID = int.Parse(itemInfoList[0]);
        Contribution = int.Parse(itemInfoList[2]);
        Liveness = int.Parse(itemInfoList[3]);
    }
    public int ID { get; private set; }
    public int Contribution { get; private set; }
    public int Liveness { get; private set; }
}
