/*
 * Builds a read-only battle record from one row of text fields, parsed by position: two ids, three
 * interleaved monster id and count pairs, a begin flag, three next values and a flag.
 */
using UnityEngine;

public class BattleData
{
    public int Id { get; private set; }
    public int CombatID { get; private set; }
    public int[] MonsterID { get; private set; }
    public int[] MonsterCount { get; private set; }
    public bool Begin { get; private set; }
    public int[] NextData { get; private set; }
    public int Flag { get; private set; }

    /// <summary>
    /// Needs at least 13 numeric fields; a shorter array or non-numeric text throws.
    /// </summary>
    public BattleData(string[] itemInfoList)
    {
        Id = int.Parse(itemInfoList[0]);
        CombatID = int.Parse(itemInfoList[1]);
        MonsterID = new int[3];
        for (int i = 0; i < 3; i++)
        {
            // Ids sit at even fields 2, 4, 6 and counts at 3, 5, 7, so i = 1 reads fields 4 and 5.
            MonsterID[i] = int.Parse(itemInfoList[2 + i * 2]);
        }
        MonsterCount = new int[3];
        for (int i = 0; i < 3; i++)
        {
            MonsterCount[i] = int.Parse(itemInfoList[3 + i * 2]);
        }
        // Any nonzero number, including negatives, counts as true.
        Begin = int.Parse(itemInfoList[8]) != 0 ? true : false;
        NextData = new int[3];
        for (int i = 0; i < 3; i++)
        {
            NextData[i] = int.Parse(itemInfoList[9 + i]);
        }
        Flag = int.Parse(itemInfoList[12]);
    }
    public override string ToString()
    {
        return "Id: " + Id.ToString();
    }
}
