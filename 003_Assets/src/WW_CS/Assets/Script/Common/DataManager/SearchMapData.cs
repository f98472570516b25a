/*
 * Maps each non-zero map id listed after the id column to the column it came from.
 */
using System.Collections.Generic;
public class SearchMapData
{
    public SearchMapData(string[] itemInfoList)
    {
        Id = int.Parse(itemInfoList[0]);
        MapList = new Dictionary<int, int>();
        for (int i = 1; i < itemInfoList.Length; i++)
        {
            int mapId = int.Parse(itemInfoList[i]);
            if (mapId != 0)
            {
                // A repeated map id keeps its last column: id 12 in columns 2 and 5 maps to 5.
                MapList[mapId] = i;
            }
        }
    }
    public int Id { get; private set; }     //材料
    public Dictionary<int, int> MapList { get; private set; }   //掉落的困难关卡 -> 列
}
