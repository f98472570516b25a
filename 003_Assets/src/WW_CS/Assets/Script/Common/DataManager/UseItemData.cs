/*
 * Parses an item row: columns 0 to 8 give id, name, bundle, type, price, max number, merge id, a
 * flag and tips, and SetAttribute turns columns 9 to 14 into at most three attribute entries.
 */
using System.Collections.Generic;
public class UseItemData
{
    public UseItemData(string[] itemInfoList)
    {
        Id = int.Parse(itemInfoList[0]);
        Name = itemInfoList[1];
        BundleName = itemInfoList[2];
        ItemType = int.Parse(itemInfoList[3]);
        Price = int.Parse(itemInfoList[4]);
        MaxNumber = int.Parse(itemInfoList[5]);
        MergeId = int.Parse(itemInfoList[6]);
        // Any non-zero integer counts as true, so 2 and -1 both set the flag.
        IsIntangibilityNextID = int.Parse(itemInfoList[7]) != 0;
        Tips = itemInfoList[8];
        // Three (type, value) pairs starting at column 9 cover columns 9 to 14.
        SetAttribute(itemInfoList, 9, 3);
    }
    public int Id { get; private set; }
    public string Name { get; private set; }
    public string BundleName { get; private set; }
    public int ItemType { get; private set; }
    public int Price { get; private set; }
    public int MaxNumber { get; private set; }      //碎片合成数量
    public int MergeId { get; private set; }        //碎片合成的装备
    public bool IsIntangibilityNextID { get; private set; }
    public string Tips { get; private set; }
    public Dictionary<int, int> Attributes { get; private set; }    //属性类型 -> 加成

    // count (type, value) column pairs from column start; type 0 is empty
    public void SetAttribute(string[] itemInfoList, int start, int count)
    {
        // A new map on each call, so calling again drops the earlier attributes.
        Attributes = new Dictionary<int, int>();
        for (int i = 0; i < count; i++)
        {
            int type = int.Parse(itemInfoList[start + i * 2]);
            if (type != 0)
            {
                // Indexer assignment, so a repeated type keeps its last value instead of throwing:
                // pairs (3,10) and (3,20) leave 3→20.
                Attributes[type] = int.Parse(itemInfoList[start + i * 2 + 1]);
            }
        }
    }
}
