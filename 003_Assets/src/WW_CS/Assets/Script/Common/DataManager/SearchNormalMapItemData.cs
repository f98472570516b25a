/*
 * Parses a row: id from column 0, then every later column into ItemList in order, zeros included.
 */
using System.Collections.Generic;
public class SearchNormalMapItemData
{
    public SearchNormalMapItemData(string[] itemInfoList)
    {
        Id = int.Parse(itemInfoList[0]);
        ItemList = new List<int>();
        for (int i = 1; i < itemInfoList.Length; i++)
        {
            ItemList.Add(int.Parse(itemInfoList[i]));
        }
    }
    public int Id { get; private set; }     //普通关卡
    public List<int> ItemList { get; private set; }
}
