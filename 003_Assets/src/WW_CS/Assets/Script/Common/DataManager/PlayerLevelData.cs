/*
 * Parses a player level row into its id, energy and friend-add values and a reward map built from
 * item/count column pairs.
 */
using System.Collections.Generic;
public class PlayerLevelData
{
    public PlayerLevelData(string[] itemInfoList)
    {
        Id = int.Parse(itemInfoList[0]);
        // Column 1 is skipped; energy comes from column 2.
        Energy = int.Parse(itemInfoList[2]);
        FriendAdd = int.Parse(itemInfoList[3]);
        Reward = new Dictionary<int, int>();
        // Three pairs at columns 4-5, 6-7 and 8-9; item id 0 marks an empty pair, so 0,0 in
        // columns 4-5 adds nothing.
        for (int i = 4; i < 10; i += 2)
        {
            int itemId = int.Parse(itemInfoList[i]);
            if (itemId != 0)
            {
                // Add throws ArgumentException if two pairs name the same item.
                Reward.Add(itemId, int.Parse(itemInfoList[i + 1]));
            }
        }
    }
    public int Id { get; private set; }     //等级
    public int Energy { get; private set; }
    public int FriendAdd { get; private set; }
    public Dictionary<int, int> Reward { get; private set; }
}
