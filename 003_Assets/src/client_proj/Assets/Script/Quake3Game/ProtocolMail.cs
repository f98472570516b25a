/*
 * Converts mail records to and from a Packet, one at a time or as count-prefixed lists and
 * long-keyed maps. SMailInfo and SMailInfo_old share most of their layout. The _old record has no
 * energy field between crystal and time and nests vectorItemInfos_old, so bytes written by one
 * cannot be read by the other. Each Read consumes fields in the order of its Write, and the item
 * list and reason close every record, so any earlier drift shifts both.
 */
using System.Collections;
using System.Collections.Generic;
using System;
public class SMailInfo
{
    /// <summary>
    /// Numbers are zeroed and strings start as string.Empty. type, state, reason and itemVec are
    /// not set here, and Read overwrites every field.
    /// </summary>
    public SMailInfo()
    {
        id = 0;
        senderID = 0;
        recvID = 0;
        coin = 0;
        gold = 0;
        crystal = 0;
        energy = 0;
        time = 0;
        Popularity = 0;
        timeout = 0;
    }

    static public void Write(Packet os, SMailInfo v)
    {
        os.WriteLong(v.id);
        EMailType.Write(os, v.type);
        EMailState.Write(os, v.state);
        os.WriteLong(v.senderID);
        os.WriteString(v.senderName);
        os.WriteLong(v.recvID);
        os.WriteString(v.recvName);
        os.WriteString(v.title);
        os.WriteString(v.content);
        os.WriteInt(v.coin);
        os.WriteInt(v.gold);
        os.WriteInt(v.crystal);
        // energy sits between crystal and time; this one field is where the layout departs from
        // SMailInfo_old.
        os.WriteInt(v.energy);
        os.WriteLong(v.time);
        os.WriteInt(v.Popularity);
        os.WriteLong(v.timeout);
        // The item list comes after timeout and before reason, so vectorItemInfos must consume
        // exactly its own bytes for reason to be read correctly.
        vectorItemInfos.Write(os, v.itemVec);
        EMailReason.Write(os, v.reason);
    }

    static public void Read(Packet ins, out SMailInfo v)
    {
        v = new SMailInfo();
        v.id = ins.ReadLong();
        EMailType.Read(ins, out v.type);
        EMailState.Read(ins, out v.state);
        v.senderID = ins.ReadLong();
        v.senderName = ins.ReadString();
        v.recvID = ins.ReadLong();
        v.recvName = ins.ReadString();
        v.title = ins.ReadString();
        v.content = ins.ReadString();
        v.coin = ins.ReadInt();
        v.gold = ins.ReadInt();
        v.crystal = ins.ReadInt();
        v.energy = ins.ReadInt();
        v.time = ins.ReadLong();
        v.Popularity = ins.ReadInt();
        v.timeout = ins.ReadLong();
        vectorItemInfos.Read(ins, out v.itemVec);
        EMailReason.Read(ins, out v.reason);
    }

    public long id;
    public EMailType type;
    public EMailState state;
    public long senderID;
    public string senderName = string.Empty;
    public long recvID;
    public string recvName = string.Empty;
    public string title = string.Empty;
    public string content = string.Empty;
    public int coin;
    public int gold;
    public int crystal;
    public int energy;
    public long time;
    public int Popularity;
    public long timeout;
    public vectorItemInfos itemVec;
    public EMailReason reason;
}


/// <summary>
/// Matches SMailInfo but has no energy field and holds its items in itemVec_old.
/// </summary>
public class SMailInfo_old
{
    public SMailInfo_old()
    {
        id = 0;
        senderID = 0;
        recvID = 0;
        coin = 0;
        gold = 0;
        crystal = 0;
        time = 0;
        Popularity = 0;
        timeout = 0;
    }

    static public void Write(Packet os, SMailInfo_old v)
    {
        os.WriteLong(v.id);
        EMailType.Write(os, v.type);
        EMailState.Write(os, v.state);
        os.WriteLong(v.senderID);
        os.WriteString(v.senderName);
        os.WriteLong(v.recvID);
        os.WriteString(v.recvName);
        os.WriteString(v.title);
        os.WriteString(v.content);
        os.WriteInt(v.coin);
        os.WriteInt(v.gold);
        os.WriteInt(v.crystal);
        // Here time follows crystal directly. Reading an SMailInfo stream with this method would
        // take energy's bytes as the start of time.
        os.WriteLong(v.time);
        os.WriteInt(v.Popularity);
        os.WriteLong(v.timeout);
        vectorItemInfos_old.Write(os, v.itemVec_old);
        EMailReason.Write(os, v.reason);
    }

    static public void Read(Packet ins, out SMailInfo_old v)
    {
        v = new SMailInfo_old();
        v.id = ins.ReadLong();
        EMailType.Read(ins, out v.type);
        EMailState.Read(ins, out v.state);
        v.senderID = ins.ReadLong();
        v.senderName = ins.ReadString();
        v.recvID = ins.ReadLong();
        v.recvName = ins.ReadString();
        v.title = ins.ReadString();
        v.content = ins.ReadString();
        v.coin = ins.ReadInt();
        v.gold = ins.ReadInt();
        v.crystal = ins.ReadInt();
        v.time = ins.ReadLong();
        v.Popularity = ins.ReadInt();
        v.timeout = ins.ReadLong();
        vectorItemInfos_old.Read(ins, out v.itemVec_old);
        EMailReason.Read(ins, out v.reason);
    }

    public long id;
    public EMailType type;
    public EMailState state;
    public long senderID;
    public string senderName = string.Empty;
    public long recvID;
    public string recvName = string.Empty;
    public string title = string.Empty;
    public string content = string.Empty;
    public int coin;
    public int gold;
    public int crystal;
    public long time;
    public int Popularity;
    public long timeout;
    public vectorItemInfos_old itemVec_old;
    public EMailReason reason;
}


/// <summary>
/// Sent as an int count, then for each entry a long key and the SMailInfo. The key is written
/// separately from the record's id, and nothing checks that they agree.
/// </summary>
public class mapMailInfos : Dictionary<long, SMailInfo>
{
    public mapMailInfos()
        : base()
    {
    }

    static public void Write(Packet os, mapMailInfos v)
    {
        os.WriteInt(v.Count);
        foreach (KeyValuePair<long, SMailInfo> m in v)
        {

            os.WriteLong(m.Key);
            SMailInfo.Write(os, m.Value);
        }
    }

    static public void Read(Packet ins, out mapMailInfos v)
    {
        v = new mapMailInfos();
        int size = ins.ReadInt();
        for (int i = 0; i < size; ++i)
        {
            long key;
            SMailInfo val;
            key = ins.ReadLong();
            SMailInfo.Read(ins, out val);
            // Add throws ArgumentException if a key repeats in the stream, which ends the read.
            v.Add(key, val);
        }
    }
}


/// <summary>
/// Same as mapMailInfos, but the values use the SMailInfo_old layout.
/// </summary>
public class mapMailInfos_old : Dictionary<long, SMailInfo_old>
{
    public mapMailInfos_old()
        : base()
    {
    }

    static public void Write(Packet os, mapMailInfos_old v)
    {
        os.WriteInt(v.Count);
        foreach (KeyValuePair<long, SMailInfo_old> m in v)
        {

            os.WriteLong(m.Key);
            SMailInfo_old.Write(os, m.Value);
        }
    }

    static public void Read(Packet ins, out mapMailInfos_old v)
    {
        v = new mapMailInfos_old();
        int size = ins.ReadInt();
        for (int i = 0; i < size; ++i)
        {
            long key;
            SMailInfo_old val;
            key = ins.ReadLong();
            SMailInfo_old.Read(ins, out val);
            v.Add(key, val);
        }
    }
}


public class vectorMailInfos : ArrayList
{
    static public void Write(Packet os, vectorMailInfos v)
    {
        os.WriteInt(v.Count);
        // Each element is cast to SMailInfo. An SMailInfo_old or any other object in the list
        // throws InvalidCastException partway through, after the count has been written.
        foreach (SMailInfo obj in v)
        {
            SMailInfo.Write(os, obj);
        }
    }

    static public void Read(Packet ins, out vectorMailInfos v)
    {
        v = new vectorMailInfos();
        int size = ins.ReadInt();
        // A zero or negative count skips the loop, giving an empty list.
        for (int i = 0; i < size; ++i)
        {
            SMailInfo element;
            SMailInfo.Read(ins, out element);
            v.Add(element);
        }
    }
}
