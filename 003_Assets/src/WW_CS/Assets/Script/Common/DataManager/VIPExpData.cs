/// <summary>
/// Parses a row: VIP level from column 0, experience from column 1.
/// </summary>
public class VIPExpData
{
    public VIPExpData(string[] itemInfoList)
    {
        VipLevel = int.Parse(itemInfoList[0]);
        Exp = int.Parse(itemInfoList[1]);
    }
    public int VipLevel { get; private set; }
    public int Exp { get; private set; }
}
