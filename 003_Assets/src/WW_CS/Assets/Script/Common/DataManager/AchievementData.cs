/// <summary>
/// Holds one achievement row from a data table, parsing fixed column positions out of an already
/// split string array; all properties are set only here. Columns 5, 7 and 8 are skipped, and index
/// 13 is read, so the array needs at least 14 entries or the constructor throws. Any nonnumeric
/// integer column makes int.Parse throw.
/// </summary>
public class AchievementData
{
    public AchievementData(string[] itemInfoList)
    {
        //“成就id、 成就名称、 成就说明		、成就点数 、分类*** 未启用	前置成就***未启用脚本模糊存储 未启用及配表非规范	参数一--类型（int）	参数一--初始值（string）	参数二--数值（int）	成就奖励（int）		加入appleCenter	Android对应Id	对应奖励表id
        Id = int.Parse(itemInfoList[0]);
        Name = itemInfoList[1];
        Description = itemInfoList[2];
        Point = int.Parse(itemInfoList[3]);
        Category = int.Parse(itemInfoList[4]);
        CriteriaEntry = int.Parse(itemInfoList[6]);
        CriteriaValue = int.Parse(itemInfoList[9]);
        RewardNum = int.Parse(itemInfoList[10]);
        // Any nonzero value sets the flag, so "2" gives true and "0" gives false.
        this.AppleCenter = (int.Parse(itemInfoList[11]) == 0) ? false : true;
        // Zero or negative criteria values are raised to 1, so a row with 0 in column 9 yields
        // CriteriaValue 1.
        if(CriteriaEntry <= 0)
        {
            CriteriaEntry = 1;
        }
        if(CriteriaValue <= 0)
        {
            CriteriaValue = 1;
        }
        AndroidID = itemInfoList[12];
        RewardID = int.Parse(itemInfoList[13]);
    }
    public int Id { get; private set; }
    public string Name { get; private set; }
    public string Description { get; private set; }
    public int Category { get; private set; }
    public int Point { get; private set; }
    public int CriteriaEntry { get; private set; }
    public int CriteriaValue { get; private set; }
    public int RewardNum { get; private set; }
    public int RewardID { get; private set; }
    public bool AppleCenter { get; private set; }
    public string AndroidID { get; private set; }
    public override string ToString()
    {
        return "AchievementId: " + this.Id.ToString();
    }
}
