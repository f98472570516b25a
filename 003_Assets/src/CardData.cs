/*
 * Builds one read-only card record from a row of text fields that has already been split into an
 * array, reading each field by fixed column position. Integer columns use int.Parse with the
 * current culture, while float columns use the invariant culture, so decimals must be written with
 * a dot. A malformed column throws a FormatException, and a row shorter than 43 entries throws an
 * IndexOutOfRangeException. Nothing is defaulted, so one bad row aborts construction. ToString
 * gives a short id-and-name label.
 */
using UnityEngine;

public class CardData
{
    public int Id { get; private set; }
    public string Name { get; private set; }
    public string BundleName { get; private set; }
    public int ModelID { get; private set; }
    public int SkinID { get; private set; }
    public int Element { get; private set; }
    public int Rarity { get; private set; }
    public int JobType { get; private set; }
    public long HP { get; private set; }
    public int ATK { get; private set; }
    public int DEF { get; private set; }
    public float Size { get; private set; }
    public float AttackDuration { get; private set; }
    public float MoveSpeed { get; private set; }
    public int[] Skill { get; private set; }
    public float clientScale { get; private set; }
    public int evolve { get; private set; }
    public int EvolveID { get; private set; }
    public int MonsterType { get; private set; }
    public int AI_type { get; private set; }
    public int[] EvolveMaterial { get; private set; }
    public int Area { get; private set; }
    public int EventFlag { get; private set; }
    public float HPRise { get; private set; }
    public float ATKRise { get; private set; }
    public float DEFRise { get; private set; }
    public bool IsEvent { get; private set; }
    public System.Collections.Generic.Dictionary<int, int> Evolvestone { get; private set; }

    /// <summary>
    /// Column layout: 0–13 scalar stats, 14–20 the seven skill ids, 21 client scale, 23–26 evolve
    /// id, monster type, AI type and evolve, 27–29 evolve materials, 30–34 area, event flag and
    /// growth rates, 36 the source type, and 37–42 three evolve-stone pairs.
    /// </summary>
    public CardData(string[] itemInfoList)
    {
        Id = int.Parse(itemInfoList[0]);
        Name = itemInfoList[1];
        BundleName = itemInfoList[2];
        ModelID = int.Parse(itemInfoList[3]);
        SkinID = int.Parse(itemInfoList[4]);
        Element = int.Parse(itemInfoList[5]);
        Rarity = int.Parse(itemInfoList[6]);
        JobType = int.Parse(itemInfoList[7]);
        HP = long.Parse(itemInfoList[8]);
        ATK = int.Parse(itemInfoList[9]);
        DEF = int.Parse(itemInfoList[10]);
        Size = float.Parse(itemInfoList[11], System.Globalization.CultureInfo.InvariantCulture);
        AttackDuration = float.Parse(itemInfoList[12], System.Globalization.CultureInfo.InvariantCulture);
        MoveSpeed = float.Parse(itemInfoList[13], System.Globalization.CultureInfo.InvariantCulture);
        Skill = new int[7];
        for (int i = 0; i < 7; i++)
        {
            Skill[i] = int.Parse(itemInfoList[14 + i]);
        }
        clientScale = float.Parse(itemInfoList[21], System.Globalization.CultureInfo.InvariantCulture);
        EvolveID = int.Parse(itemInfoList[23]);
        MonsterType = int.Parse(itemInfoList[24]);
        AI_type = int.Parse(itemInfoList[25]);
        evolve = int.Parse(itemInfoList[26]);
        EvolveMaterial = new int[3];
        for (int i = 0; i < 3; i++)
        {
            EvolveMaterial[i] = int.Parse(itemInfoList[27 + i]);
        }
        Area = int.Parse(itemInfoList[30]);
        EventFlag = int.Parse(itemInfoList[31]);
        // The three growth columns are parsed as int before being widened to float, so they must
        // hold whole numbers; a value such as 1.5 throws.
        HPRise = int.Parse(itemInfoList[32]);
        ATKRise = int.Parse(itemInfoList[33]);
        DEFRise = int.Parse(itemInfoList[34]);
        int fromType = int.Parse(itemInfoList[36]);
        // Only source type 2 marks the card as an event card; any other value, including 0, gives
        // false.
        IsEvent = (fromType == 2) ? true : false;
        Evolvestone = new System.Collections.Generic.Dictionary<int, int>();
        for (int i = 0; i < 3; i++)
        {
            // offset runs 1, 3, 5, so pair i reads item id and count from columns 37/38, 39/40 and
            // 41/42.
            int offset = i * 2 + 1;
            int itemId = int.Parse(itemInfoList[36 + offset]);
            int itemNum = int.Parse(itemInfoList[36 + offset + 1]);
            // An id of 0 marks an empty slot and is skipped; a nonzero id repeated in two slots
            // makes Dictionary.Add throw an ArgumentException.
            if (itemId != 0)
            {
                Evolvestone.Add(itemId, itemNum);
            }
        }
    }
    public override string ToString()
    {
        return "Id: " + Id.ToString() + " Name " + Name;
    }

    // values of MonsterType for the bosses
    public enum MonsterKind
    {
        /// <summary>
        /// Later members count up from 1, so IceMonster equals 6.
        /// </summary>
        Slime = 1,
        DesertMonster,
        Plant,
        MovingCastle,
        FrozonMonster,
        IceMonster,
    }
}
