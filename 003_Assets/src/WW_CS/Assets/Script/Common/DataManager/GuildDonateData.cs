/// <summary>
/// A donation row: ID from column 0, Contribution from column 2 and Liveness from column 3; column
/// 1 is not read.
/// </summary>
public class GuildDonateData
{
    public GuildDonateData(string[] itemInfoList)
    {
        ID = int.Parse(itemInfoList[0]);
        Contribution = float.Parse(itemInfoList[2], System.Globalization.CultureInfo.InvariantCulture);
        Liveness = int.Parse(itemInfoList[3]);
    }
    public int ID { get; private set; }
    public float Contribution { get; private set; }
    public int Liveness { get; private set; }
}
