/*
 * Parses one monster row of eleven text fields: the card it uses, that card's level, four ability
 * ids and three stat multipliers read in the invariant culture. A short or malformed row throws
 * rather than falling back to defaults. ToString labels the record with the card name.
 */
using UnityEngine;

public class MonsterData
{
    public int Id { get; private set; }
    public int CardID { get; private set; }
    public string CardName { get; private set; }
    public int CardLevel { get; private set; }
    public int[] AbilityID { get; private set; }
    public float HpBuff { get; private set; }
    public float AtkBuff { get; private set; }
    public float DefBuff { get; private set; }


    public MonsterData(string[] itemInfoList)
    {
        Id = int.Parse(itemInfoList[0]);
        CardID = int.Parse(itemInfoList[1]);
        CardName = itemInfoList[2];
        CardLevel = int.Parse(itemInfoList[3]);
        // There are always four ability slots, taken from columns 4–7 whatever their values.
        AbilityID = new int[4];
        AbilityID[0] = int.Parse(itemInfoList[4]);
        AbilityID[1] = int.Parse(itemInfoList[5]);
        AbilityID[2] = int.Parse(itemInfoList[6]);
        AbilityID[3] = int.Parse(itemInfoList[7]);
        HpBuff = float.Parse(itemInfoList[8], System.Globalization.CultureInfo.InvariantCulture);
        AtkBuff = float.Parse(itemInfoList[9], System.Globalization.CultureInfo.InvariantCulture);
        DefBuff = float.Parse(itemInfoList[10], System.Globalization.CultureInfo.InvariantCulture);
    }
    public override string ToString()
    {
        return "Id: " + Id.ToString() + " Name " + CardName;
    }
}
