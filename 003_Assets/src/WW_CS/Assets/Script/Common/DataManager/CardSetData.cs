/*
 * Parses one card set row: the id, the name, a semicolon-separated list of required card ids, and
 * then reward data that ResolveReward collects into a dictionary of item id to amount.
 */
using System.Collections.Generic;
public class CardSetData
{
    public CardSetData(string[] itemInfoList)
    {
        Id = int.Parse(itemInfoList[0]);
        Name = itemInfoList[1];
        // This split keeps empty entries, so a trailing ';' leaves an empty string that int.Parse
        // rejects.
        string[] cardSetList = itemInfoList[2].Split(';');
        this.CardID = new int[cardSetList.Length];
        for (int i = 0; i < cardSetList.Length; i++)
        {
            this.CardID[i] = int.Parse(cardSetList[i]);
        }
        this.ResolveReward(itemInfoList);
    }
    public int Id { get; private set; } //牌组ID
    public string Name { get; private set; }    //牌组名字
    public int[] CardID { get; private set; }   //牌组需要卡牌表
    /// <summary>
    /// Public field filled once by the constructor. Keys are item ids and values are amounts.
    /// </summary>
    public Dictionary<int, int> ItemReward = new Dictionary<int, int>();//的牌组奖励表
    
    void ResolveReward(string[] itemInfoList)
    {
        // For rows with four or more columns, column 3 is stored under the fixed key 99999 before
        // any pairs are read.
        if (itemInfoList.Length >= 4 ||int.Parse( itemInfoList[3])==0)
        {
            ItemReward.Add(99999,int.Parse(itemInfoList[3]));
        }
        else
        {
            return;
        }
        // The columns after index 3 must come in id/amount pairs. For example, 8 columns leave 4,
        // giving pairs (4,5) and (6,7). An odd count logs an error and keeps only the 99999 entry.
        int lenght = itemInfoList.Length - 4;
        if (lenght%2 != 0)
        {
            LogManager.Log_Error("The source data have Bug,this.lenght="+lenght);
            return;
        }
        else
        {
            for (int i = 0; i < lenght; i += 2)
            {
                int itemid = int.Parse(itemInfoList[4 + i]);
                int itemnum = int.Parse(itemInfoList[4 + i + 1]);
                // Zero ids are skipped, and a repeated id keeps its first amount, which also
                // avoids the exception Dictionary.Add throws on a duplicate key.
                if (ItemReward.ContainsKey(itemid)==false &&itemid!=0)
                {
                    ItemReward.Add(itemid,itemnum);
                }
            }
        }
    }
    public override string ToString()
    {
        return "Id: " + this.Id.ToString();
    }
}
