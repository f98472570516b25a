/*
 * Builds one read-only equipment record from a pre-split row of text fields, reading each field by
 * fixed column and parsing floats in the invariant culture. It reads columns 0 through 44, so a
 * row needs at least 45 entries: fewer throws an IndexOutOfRangeException, and a non-numeric
 * column throws a FormatException. Column order does not follow property order: the upgrade fields
 * sit at 27–29 before EquipType at 30, and the four element defend rates come last at 41–44.
 */
using System.Collections.Generic;
public class EquipmentData
{
    public int Id { get; private set; }
    public string Name { get; private set; }
    public string BundleName { get; private set; }
    public int Element { get; private set; }
    public int Rarity { get; private set; }
    public int JobType { get; private set; }
    public int Level { get; private set; }
    public int EquipType { get; private set; }
    public float HPRise { get; private set; }
    public float ATKRise { get; private set; }
    public float DEFRise { get; private set; }
    public float CritRise { get; private set; }
    public float DodgeRise { get; private set; }
    public float[] ElementRise { get; private set; }
    public float[] ElementDefendRise { get; private set; }
    public int[] Skill { get; private set; }
    public int NextID { get; private set; }
    public Dictionary<int, int> UpgradeMaterial { get; private set; }
    public int UpgradeCost { get; private set; }
    public int SuccessRate { get; private set; }
    public int EventFlag { get; private set; }
    public float EventHPRise { get; private set; }
    public float EventATKRise { get; private set; }
    public float EventDEFRise { get; private set; }

    public EquipmentData(string[] itemInfoList){
        Id = int.Parse(itemInfoList[0]);
        Name = itemInfoList[1];
        BundleName = itemInfoList[2];
        Element = int.Parse(itemInfoList[3]);
        Rarity = int.Parse(itemInfoList[4]);
        JobType = int.Parse(itemInfoList[5]);
        Level = int.Parse(itemInfoList[6]);
        HPRise = float.Parse(itemInfoList[7], System.Globalization.CultureInfo.InvariantCulture);
        ATKRise = float.Parse(itemInfoList[8], System.Globalization.CultureInfo.InvariantCulture);
        DEFRise = float.Parse(itemInfoList[9], System.Globalization.CultureInfo.InvariantCulture);

        Skill = new int[7];
        for (int i = 0; i < 7; i++)
        {
            Skill[i] = int.Parse(itemInfoList[10 + i]);
        }

        UpgradeMaterial = new Dictionary<int, int>();
        // Five material pairs sit at columns 17/18 through 25/26, with the id at 17 + 2i and its
        // count right after. Ids of 0 or below are empty slots, and a repeated positive id makes
        // Add throw.
        for (int i = 0; i < 5; i++)
        {
            if (int.Parse(itemInfoList[17 + i * 2]) > 0)
            {
                UpgradeMaterial.Add(int.Parse(itemInfoList[17 + i * 2]), int.Parse(itemInfoList[18 + i * 2]));
            }
        }
        NextID = int.Parse(itemInfoList[27]);
        SuccessRate = int.Parse(itemInfoList[28]);
        UpgradeCost = int.Parse(itemInfoList[29]);

        EquipType = int.Parse(itemInfoList[30]);
        CritRise = float.Parse(itemInfoList[31], System.Globalization.CultureInfo.InvariantCulture);
        DodgeRise = float.Parse(itemInfoList[32], System.Globalization.CultureInfo.InvariantCulture);
        // Four per-element rates come from columns 33–36; ElementDefendRise below uses the same
        // four-slot layout at 41–44.
        ElementRise = new float[4];
        for (int i = 0; i < 4; i++)
        {
            ElementRise[i] = float.Parse(itemInfoList[33 + i], System.Globalization.CultureInfo.InvariantCulture);
        }
        EventFlag = int.Parse(itemInfoList[37]);
        // The event growth columns go through int.Parse, so they must be whole numbers even though
        // they are stored as float.
        EventHPRise = int.Parse(itemInfoList[38]);
        EventATKRise = int.Parse(itemInfoList[39]);
        EventDEFRise = int.Parse(itemInfoList[40]);
        ElementDefendRise = new float[4];
        for (int i = 0; i < 4; i++)
        {
            ElementDefendRise[i] = float.Parse(itemInfoList[41 + i], System.Globalization.CultureInfo.InvariantCulture);
        }
    }
    public override string ToString()
    {
        return "Id: " + Id.ToString() + " Name " + Name;
    }

}
