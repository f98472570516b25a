public class VIPExpData
{
    public VIPExpData(string[] itemInfoList)
    {
        VipLevel = int.Parse(itemInfoList[0]);
    }
    public int VipLevel { get; private set; }
}
