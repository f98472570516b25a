public class DayMissionData
{
    public DayMissionData(string[] itemInfoList)
    {
        Id = int.Parse(itemInfoList[0]);
        MissionType = byte.Parse(itemInfoList[1]);
        Description = itemInfoList[2];
        MissionNumber = int.Parse(itemInfoList[3]);
        MissionReward = int.Parse(itemInfoList[4]);
        MissionRewardNum = int.Parse(itemInfoList[5]);
    }
    public int Id { get; private set; }
    public byte MissionType { get; private set; }
    public string Description { get; private set; }
    public int MissionNumber { get; private set; }
    public int MissionReward { get; private set; }
    public int MissionRewardNum { get; private set; }
}
