/// <summary>
/// Parses one level row of 22 columns. Columns 0 to 14 fill the scalar properties in declaration
/// order, with Name, Desc, BundleName and ElementNum kept as raw text; ElementNum stays one unsplit
/// string. Columns 15 to 17 become the three NormalDropIDList entries and columns 18 to 21 the four
/// DropIDList entries. A row with fewer than 22 columns throws IndexOutOfRangeException, and a
/// non-numeric integer column throws FormatException. Properties can't be reassigned outside the
/// class, but the two arrays' contents can still be changed.
/// </summary>
public class LevelData
{
    public LevelData(string[] itemInfoList)
    {
        Id = int.Parse(itemInfoList[0]);
        Name = itemInfoList[1];
        Desc = itemInfoList[2];
        BundleName = itemInfoList[3];
        BaseID = int.Parse(itemInfoList[4]);
        NextID = int.Parse(itemInfoList[5]);
        Hope = int.Parse(itemInfoList[6]);
        HardHope = int.Parse(itemInfoList[7]);
        NormalAttackCount = int.Parse(itemInfoList[8]);
        HardAttackCount = int.Parse(itemInfoList[9]);
        RewardsMax = int.Parse(itemInfoList[10]);
        RewardsHardMax = int.Parse(itemInfoList[11]);
        ElementNum = itemInfoList[12];
        EventPoint = int.Parse(itemInfoList[13]);
        HonourCoin = int.Parse(itemInfoList[14]);
        NormalDropIDList = new int[3];
        for (int i = 0; i < 3; i++)
        {
            NormalDropIDList[i] = int.Parse(itemInfoList[15 + i]);
        }
        DropIDList = new int[4];
        for (int i = 0; i < 4; i++)
        {
            DropIDList[i] = int.Parse(itemInfoList[18 + i]);
        }
    }
    public int Id { get; private set; }
    public string Name { get; private set; }
    public string Desc { get; private set; }
    public string BundleName { get; private set; }  //战斗场景
    public int BaseID { get; private set; }         //所属区域
    public int NextID { get; private set; }
    public int Hope { get; private set; }           //体力
    public int HardHope { get; private set; }
    public int NormalAttackCount { get; private set; }
    public int HardAttackCount { get; private set; }
    public int RewardsMax { get; private set; }
    public int RewardsHardMax { get; private set; }
    public string ElementNum { get; private set; }  //水+火+风+土
    public int EventPoint { get; private set; }
    public int HonourCoin { get; private set; }
    public int[] NormalDropIDList { get; private set; }
    public int[] DropIDList { get; private set; }
}
