/*
 * Converts bag data to and from a Packet. Each class pairs a static Write with a static Read, and
 * the two must touch the same fields in the same order, because nothing in the stream marks where
 * a field ends. SBagInfo and SBagInfo_old are the leaf records. The vector and map classes prefix
 * their contents with an int count. SBagGroup chains four bag records with no count. The _old
 * types match the others field for field but nest vectorItemInfos_old, so the two streams are not
 * interchangeable.
 */
using System.Collections;
using System.Collections.Generic;
using System;
public class SBagInfo
{
    /// <summary>
    /// These defaults only matter for records built locally, because Read overwrites every field.
    /// iteminfos stays null until Read or the caller fills it.
    /// </summary>
    public SBagInfo()
    {
        bagID = 0;
        capacity = 0;
        flag = 0;
    }

    static public void Write(Packet os, SBagInfo v)
    {
        os.WriteByte(v.bagID);
        os.WriteUint(v.capacity);
        os.WriteUint(v.flag);
        // The item list goes last, so a reader must consume bagID, capacity and flag before
        // handing the packet to vectorItemInfos.Read.
        vectorItemInfos.Write(os, v.iteminfos);
    }

    static public void Read(Packet ins, out SBagInfo v)
    {
        v = new SBagInfo();
        v.bagID = ins.ReadByte();
        v.capacity = ins.ReadUint();
        v.flag = ins.ReadUint();
        vectorItemInfos.Read(ins, out v.iteminfos);
    }

    public Byte bagID;
    public UInt32 capacity;
    public UInt32 flag;
    public vectorItemInfos iteminfos;
}


/// <summary>
/// An untyped list of SBagInfo, sent as an int count and then each record in list order. For two
/// bags that is 2, then the first bag's bagID, capacity, flag and items, then the same for the
/// second.
/// </summary>
public class vectorBagInfos : ArrayList
{
    static public void Write(Packet os, vectorBagInfos v)
    {
        os.WriteInt(v.Count);
        // The foreach casts each ArrayList element to SBagInfo. Any other object in the list
        // throws InvalidCastException partway through, after the count has already been written.
        foreach (SBagInfo obj in v)
        {
            SBagInfo.Write(os, obj);
        }
    }

    static public void Read(Packet ins, out vectorBagInfos v)
    {
        v = new vectorBagInfos();
        int size = ins.ReadInt();
        // A count of zero or below skips the loop and yields an empty list.
        for (int i = 0; i < size; ++i)
        {
            SBagInfo element;
            SBagInfo.Read(ins, out element);
            v.Add(element);
        }
    }
}
public class SBagInfo_old
{
    public SBagInfo_old()
    {
        bagID = 0;
        capacity = 0;
        flag = 0;
    }

    static public void Write(Packet os, SBagInfo_old v)
    {
        os.WriteByte(v.bagID);
        os.WriteUint(v.capacity);
        os.WriteUint(v.flag);
        vectorItemInfos_old.Write(os, v.iteminfos);
    }

    static public void Read(Packet ins, out SBagInfo_old v)
    {
        v = new SBagInfo_old();
        v.bagID = ins.ReadByte();
        v.capacity = ins.ReadUint();
        v.flag = ins.ReadUint();
        vectorItemInfos_old.Read(ins, out v.iteminfos);
    }

    public Byte bagID;
    public UInt32 capacity;
    public UInt32 flag;
    public vectorItemInfos_old iteminfos;
}


public class vectorBagInfos_old : ArrayList
{
    static public void Write(Packet os, vectorBagInfos_old v)
    {
        os.WriteInt(v.Count);
        foreach (SBagInfo_old obj in v)
        {
            SBagInfo_old.Write(os, obj);
        }
    }

    static public void Read(Packet ins, out vectorBagInfos_old v)
    {
        v = new vectorBagInfos_old();
        int size = ins.ReadInt();
        for (int i = 0; i < size; ++i)
        {
            SBagInfo_old element;
            SBagInfo_old.Read(ins, out element);
            v.Add(element);
        }
    }
}
/// <summary>
/// Holds four bag records in a fixed order with no count or tags, and Read expects exactly
/// equipbag, cardbag, bankbag, realEquipbag. The constructor leaves all four null, so they must be
/// assigned before Write.
/// </summary>
public class SBagGroup
{
    public SBagGroup()
    {
    }

    static public void Write(Packet os, SBagGroup v)
    {
        SBagInfo.Write(os, v.equipbag);
        SBagInfo.Write(os, v.cardbag);
        SBagInfo.Write(os, v.bankbag);
        SBagInfo.Write(os, v.realEquipbag);
    }

    static public void Read(Packet ins, out SBagGroup v)
    {
        v = new SBagGroup();
        SBagInfo.Read(ins, out v.equipbag);
        SBagInfo.Read(ins, out v.cardbag);
        SBagInfo.Read(ins, out v.bankbag);
        SBagInfo.Read(ins, out v.realEquipbag);
    }

    public SBagInfo equipbag;
    public SBagInfo cardbag;
    public SBagInfo bankbag;
    public SBagInfo realEquipbag;
}


/// <summary>
/// Same layout as SBagGroup, but each slot holds an SBagInfo_old.
/// </summary>
public class SBagGroup_old
{
    public SBagGroup_old()
    {
    }

    static public void Write(Packet os, SBagGroup_old v)
    {
        SBagInfo_old.Write(os, v.equipbag_old);
        SBagInfo_old.Write(os, v.cardbag_old);
        SBagInfo_old.Write(os, v.bankbag_old);
        SBagInfo_old.Write(os, v.realEquipbag_old);
    }

    static public void Read(Packet ins, out SBagGroup_old v)
    {
        v = new SBagGroup_old();
        SBagInfo_old.Read(ins, out v.equipbag_old);
        SBagInfo_old.Read(ins, out v.cardbag_old);
        SBagInfo_old.Read(ins, out v.bankbag_old);
        SBagInfo_old.Read(ins, out v.realEquipbag_old);
    }

    public SBagInfo_old equipbag_old;
    public SBagInfo_old cardbag_old;
    public SBagInfo_old bankbag_old;
    public SBagInfo_old realEquipbag_old;
}


public class SExtendInfo
{
    public SExtendInfo()
    {
        // count starts at 1 for entries built locally; Read replaces it with the value from the
        // packet.
        count = 1;
    }

    static public void Write(Packet os, SExtendInfo v)
    {
        EExtendType.Write(os, v.extendtype);
        os.WriteInt(v.count);
    }

    static public void Read(Packet ins, out SExtendInfo v)
    {
        v = new SExtendInfo();
        EExtendType.Read(ins, out v.extendtype);
        v.count = ins.ReadInt();
    }

    public EExtendType extendtype;
    public int count;
}


public class vectorExtendInfos : ArrayList
{
    static public void Write(Packet os, vectorExtendInfos v)
    {
        os.WriteInt(v.Count);
        foreach (SExtendInfo obj in v)
        {
            SExtendInfo.Write(os, obj);
        }
    }

    static public void Read(Packet ins, out vectorExtendInfos v)
    {
        v = new vectorExtendInfos();
        int size = ins.ReadInt();
        for (int i = 0; i < size; ++i)
        {
            SExtendInfo element;
            SExtendInfo.Read(ins, out element);
            v.Add(element);
        }
    }
}


public class mapExtendInfos : Dictionary<int, SExtendInfo>
{
    public mapExtendInfos()
        : base()
    {
    }

    static public void Write(Packet os, mapExtendInfos v)
    {
        os.WriteInt(v.Count);
        // Pairs go out in the Dictionary's enumeration order. Read rebuilds the map by key, so the
        // order does not affect the result.
        foreach (KeyValuePair<int, SExtendInfo> m in v)
        {

            os.WriteInt(m.Key);
            SExtendInfo.Write(os, m.Value);
        }
    }

    static public void Read(Packet ins, out mapExtendInfos v)
    {
        v = new mapExtendInfos();
        int size = ins.ReadInt();
        for (int i = 0; i < size; ++i)
        {
            int key;
            SExtendInfo val;
            key = ins.ReadInt();
            SExtendInfo.Read(ins, out val);
            // Dictionary.Add throws ArgumentException if the stream repeats a key, which aborts
            // the read.
            v.Add(key, val);
        }
    }
}
