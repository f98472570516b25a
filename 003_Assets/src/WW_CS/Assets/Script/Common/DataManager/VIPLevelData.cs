/// <summary>
/// Parses a row: integer VIP level from column 0, title text from column 1.
/// </summary>
public class VIPLevelData
{
    public VIPLevelData(string[] itemInfoList)
    {
        VipLevel = int.Parse(itemInfoList[0]);
        Title = itemInfoList[1];
    }
    public int VipLevel { get; private set; }
    public string Title { get; private set; }
}
