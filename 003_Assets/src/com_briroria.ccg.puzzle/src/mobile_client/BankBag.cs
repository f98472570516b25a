///-------------------------------------------------------------------------------------------------
/// Class:      BankBag
/// Description:   道具背包
///-------------------------------------------------------------------------------------------------

using System.Collections.Generic;

public class BankBag
{

    /// <summary>
    /// Keyed by item ID, with one BankItem per ID that is created on its first Update.
    /// </summary>
    public Dictionary<int, BankItem> BagData = new Dictionary<int, BankItem>();

    public BankBag()
    {
    }

    public void Reset()
    {
        BagData.Clear();
    }
    /// <summary>
    /// Creates the entry the first time an ID is seen and then lets the BankItem take in the new
    /// data, so repeated updates for one ID never add a duplicate key.
    /// </summary>
    public void Update(SItemInfo item)
    {
        if (!BagData.ContainsKey(item.ID))
        {
            BagData.Add(item.ID, new BankItem(item.ID));
        }

        BagData[item.ID].Update(item);
    }

    /// <summary>
    /// A slot is not tied to an ID here, so every entry is asked to drop it.
    /// </summary>
    public void Remove(int slot)
    {
        foreach (KeyValuePair<int, BankItem> item in BagData)
        {
            item.Value.Remove(slot);
        }
       
    }

    public int GetNum(int id)
    {
        if (!BagData.ContainsKey(id))
        {
            return 0;
        }

        return BagData[id].Count;
    }

    /// <summary>
    /// Returns -1 when none are held, and otherwise whatever the BankItem's Get returns.
    /// </summary>
    public int Get(int id)
    {
        if (GetNum(id) > 0)
        {
            return BagData[id].Get();            
        }
        return -1;
    }

    /// <summary>
    /// Returns null unless at least count are held, so holding 3 and asking for 5 gives null.
    /// </summary>
    public Dictionary<int, int> Get(int id, int count)
    {
        if (GetNum(id) >= count)
        {
            return BagData[id].Get(count);
        }

        return null;
    }

	
}
