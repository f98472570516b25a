/*
 * Loads cooldown cost rows into a dictionary keyed by id and prices a cooldown by type and
 * remaining time. The constructor loads once and registers Init with the patch manager, so the
 * table is cleared and rebuilt after a patch.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class CooldownCostDataManager
{
    Dictionary<int, CooldownCostData> m_Data = new Dictionary<int, CooldownCostData>();
    public CooldownCostDataManager()
    {
        this.Init();
        PatchManager.AddPatchDoneDelegate(this.Init);
    }
    /// <summary>
    /// Thresholds for Cost slots 0 to 5. Cost[6] is the charge per started 15-unit block beyond the
    /// last threshold.
    /// </summary>
    private static int[] CDTime = { 15, 30, 45, 60, 90, 120 };
    public void Init()
    {
        string[] dataStreamLine = ResourceManager.LoadText("cooldown.basic");
        this.m_Data.Clear();
        // The first three lines are skipped as headers. Rows without exactly nine tab-separated
        // columns are logged and skipped, and a duplicate id makes Add throw.
        for (int i = 3; i < dataStreamLine.Length; i++)
        {
            string[] temp = dataStreamLine[i].Split('\t');
            if (temp.Length != 9)
            {
                LogManager.Log_Warn("The source data seems to have an inconsistent number of columns: " + temp.Length);
                continue;
            }
            CooldownCostData cooldownCostData = new CooldownCostData(temp);
            m_Data.Add(cooldownCostData.Id, cooldownCostData);
        }
    }
    public int GetCost(CooldownType type, int time)
    {
        int index = (int)type;
		// The enum value is the row id, so a missing row throws KeyNotFoundException.
		CooldownCostData data = m_Data[index];
        // Friend uses only two slots: a time of 12 or more gives Cost[1], and anything less gives
        // Cost[0].
        if (type == CooldownType.Friend)
        {
            if (time >= 12)
            {
                return data.Cost[1];
            }
            return data.Cost[0];
        }
        int result = 0;
        int maxIndex = CDTime.Length - 1;
        if (time > CDTime[maxIndex])
        {
            time -= CDTime[maxIndex];
            // For time 140, 20 units are over the limit, so (19/15+1) = 2 blocks give 2*Cost[6] +
            // Cost[5].
            result = ((time - 1) / CDTime[0] + 1) * data.Cost[maxIndex + 1] + data.Cost[maxIndex];
            return result;
        }
        else
        {
            // Picks the first threshold not below time. A time of 50 gives Cost[3] because 45 < 50
            // <= 60, and a time of zero or less gives Cost[0].
            for (int i = 0; i <= maxIndex; i++)
            {
                if (time <= CDTime[i])
                {
                    result = data.Cost[i];
                    break;
                }
            }
        }
        return result;
    }
}
