/// <summary>
/// The perks row for one VIP level (column 0): three integers, six floats in columns 4 to 9, then
/// the integers VipShop and Skill, in the same order as VIPType.
/// </summary>
public class VIPnewVIPData
{
    public VIPnewVIPData(string[] itemInfoList)
    {
        // Each column is one past its VIPType value, e.g. GoldSkill (3) in column 4 and Skill (10)
        // in column 11.
        VipLevel = int.Parse(itemInfoList[0]);
        FastEnd = int.Parse(itemInfoList[1]);
        BossQuest = int.Parse(itemInfoList[2]);
        LostIsLand = int.Parse(itemInfoList[3]);
        // The invariant culture keeps '.' as the decimal point whatever the device locale.
        GoldSkill = float.Parse(itemInfoList[4], System.Globalization.CultureInfo.InvariantCulture);
        BattleScroll = float.Parse(itemInfoList[5], System.Globalization.CultureInfo.InvariantCulture);
        Silverdrop = float.Parse(itemInfoList[6], System.Globalization.CultureInfo.InvariantCulture);
        FriendPoint = float.Parse(itemInfoList[7], System.Globalization.CultureInfo.InvariantCulture);
        crystal = float.Parse(itemInfoList[8], System.Globalization.CultureInfo.InvariantCulture);
        HonourCoin = float.Parse(itemInfoList[9], System.Globalization.CultureInfo.InvariantCulture);
        VipShop = int.Parse(itemInfoList[10]);
        Skill = int.Parse(itemInfoList[11]);
    }
    public int VipLevel { get; private set; }
    public int FastEnd { get; private set; }
    public int BossQuest { get; private set; }
    public int LostIsLand { get; private set; }
    public float GoldSkill { get; private set; }
    public float BattleScroll { get; private set; }
    public float Silverdrop { get; private set; }
    public float FriendPoint { get; private set; }
    public float crystal { get; private set; }
    public float HonourCoin { get; private set; }
    public int VipShop { get; private set; }
    public int Skill { get; private set; }
}
