using System.Collections.Generic;

// One kind of item in the bank bag (BankBag): the slots that hold it, each with its count.
public class BankItem
{
    public int ID;
    Dictionary<int, int> m_Slots = new Dictionary<int, int>();

    public BankItem(int id)
    {
        ID = id;
    }

    public int Count
    {
        get
        {
            int count = 0;
            foreach (int num in m_Slots.Values)
                count += num;
            return count;
        }
    }

    public void Update(SItemInfo item)
    {
        if (item.count > 0)
            m_Slots[item.slot] = item.count;
        else
            m_Slots.Remove(item.slot);
    }

    public void Remove(int slot)
    {
        m_Slots.Remove(slot);
    }

    // a slot that holds this item
    public int Get()
    {
        foreach (int slot in m_Slots.Keys)
            return slot;
        return -1;
    }

    // the slots, and how many to take from each, that make up count items
    public Dictionary<int, int> Get(int count)
    {
        Dictionary<int, int> taken = new Dictionary<int, int>();
        foreach (KeyValuePair<int, int> slot in m_Slots)
        {
            if (count <= 0)
                break;
            int num = System.Math.Min(count, slot.Value);
            taken.Add(slot.Key, num);
            count -= num;
        }
        return taken;
    }
}
