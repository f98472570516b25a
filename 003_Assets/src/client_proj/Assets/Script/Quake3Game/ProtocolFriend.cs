/*
 * Converts friend lists and friend requests to and from a Packet. SRelationInfo is the outer
 * record: five int counters, then one map of SFriendInfo and two maps of SFriendApplyInfo. Each
 * map is sent as an int count followed by string key and record pairs. Every Read consumes fields
 * in the order its Write produced them, and card data is handed to SFriendCardInfo, or to
 * SFriendCardInfo_Old in the _old variants.
 */
using System.Collections;
using System.Collections.Generic;
using System;

public class SFriendInfo
{
    /// <summary>
    /// level starts at 1 and the strings at string.Empty for records built locally. Read replaces
    /// all of them, and cardInfo stays null until Read or the caller sets it.
    /// </summary>
    public SFriendInfo()
    {
        level = 1;
        onlineflag = false;
        sendValue = 0;
        sendTime = 0;
        recvValue = 0;
        recvTime = 0;
        lastLoginTime = 0;
        cardUsedTime = 0;
    }

    static public void Write(Packet os, SFriendInfo v)
    {
        os.WriteString(v.nickname);
        os.WriteString(v.account);
        os.WriteInt(v.level);
        os.WriteBool(v.onlineflag);
        os.WriteString(v.serverName);
        os.WriteInt(v.sendValue);
        os.WriteLong(v.sendTime);
        os.WriteInt(v.recvValue);
        os.WriteLong(v.recvTime);
        os.WriteLong(v.lastLoginTime);
        os.WriteLong(v.cardUsedTime);
        // The card block sits between cardUsedTime and guildName. SFriendCardInfo.Read must
        // consume exactly what SFriendCardInfo.Write emitted, or guildName is read from the wrong
        // position.
        SFriendCardInfo.Write(os, v.cardInfo);
        os.WriteString(v.guildName);
    }

    static public void Read(Packet ins, out SFriendInfo v)
    {
        v = new SFriendInfo();
        v.nickname = ins.ReadString();
        v.account = ins.ReadString();
        v.level = ins.ReadInt();
        v.onlineflag = ins.ReadBool();
        v.serverName = ins.ReadString();
        v.sendValue = ins.ReadInt();
        v.sendTime = ins.ReadLong();
        v.recvValue = ins.ReadInt();
        v.recvTime = ins.ReadLong();
        v.lastLoginTime = ins.ReadLong();
        v.cardUsedTime = ins.ReadLong();
        SFriendCardInfo.Read(ins, out v.cardInfo);
        v.guildName = ins.ReadString();
    }

    public string nickname = string.Empty;
    public string account = string.Empty;
    public int level;
    public bool onlineflag;
    public string serverName = string.Empty;
    public int sendValue;
    public long sendTime;
    public int recvValue;
    public long recvTime;
    public long lastLoginTime;
    public long cardUsedTime;
    public SFriendCardInfo cardInfo;
    public string guildName = string.Empty;
}


/// <summary>
/// Each SFriendInfo is preceded by its own string key. The key travels separately from the record's
/// nickname and account, and nothing here checks it against them.
/// </summary>
public class mapFriendInfos : Dictionary<string, SFriendInfo>
{
    public mapFriendInfos()
        : base()
    {
    }

    static public void Write(Packet os, mapFriendInfos v)
    {
        os.WriteInt(v.Count);
        foreach (KeyValuePair<string, SFriendInfo> m in v)
        {

            os.WriteString(m.Key);
            SFriendInfo.Write(os, m.Value);
        }
    }

    static public void Read(Packet ins, out mapFriendInfos v)
    {
        v = new mapFriendInfos();
        int size = ins.ReadInt();
        for (int i = 0; i < size; ++i)
        {
            String key;
            SFriendInfo val;
            key = ins.ReadString();
            SFriendInfo.Read(ins, out val);
            // Dictionary.Add throws ArgumentException if the stream carries the same key twice,
            // which aborts the read.
            v.Add(key, val);
        }
    }
}


public class vectorFriendInfos : ArrayList
{
    static public void Write(Packet os, vectorFriendInfos v)
    {
        os.WriteInt(v.Count);
        // Each element is cast to SFriendInfo, so a foreign object in the ArrayList throws
        // InvalidCastException after the count is already written.
        foreach (SFriendInfo obj in v)
        {
            SFriendInfo.Write(os, obj);
        }
    }

    static public void Read(Packet ins, out vectorFriendInfos v)
    {
        v = new vectorFriendInfos();
        // A zero or negative count leaves the list empty.
        int size = ins.ReadInt();
        for (int i = 0; i < size; ++i)
        {
            SFriendInfo element;
            SFriendInfo.Read(ins, out element);
            v.Add(element);
        }
    }
}


public class SFriendApplyInfo
{
    public SFriendApplyInfo()
    {
        level = 1;
    }

    static public void Write(Packet os, SFriendApplyInfo v)
    {
        // The order here is nickname, level, account, unlike SFriendInfo, which puts account
        // before level; each Read follows its own Write.
        os.WriteString(v.nickname);
        os.WriteInt(v.level);
        os.WriteString(v.account);
        SFriendCardInfo.Write(os, v.cardInfo);
        os.WriteString(v.guildName);
    }

    static public void Read(Packet ins, out SFriendApplyInfo v)
    {
        v = new SFriendApplyInfo();
        v.nickname = ins.ReadString();
        v.level = ins.ReadInt();
        v.account = ins.ReadString();
        SFriendCardInfo.Read(ins, out v.cardInfo);
        v.guildName = ins.ReadString();
    }

    public string nickname = string.Empty;
    public int level;
    public string account = string.Empty;
    public SFriendCardInfo cardInfo;
    public string guildName = string.Empty;
}


/// <summary>
/// Sent as a count, then string key and SFriendApplyInfo pairs. A duplicate key on Read throws
/// ArgumentException from Add.
/// </summary>
public class mapFriendApplyInfos : Dictionary<string, SFriendApplyInfo>
{
    public mapFriendApplyInfos()
        : base()
    {
    }

    static public void Write(Packet os, mapFriendApplyInfos v)
    {
        os.WriteInt(v.Count);
        foreach (KeyValuePair<string, SFriendApplyInfo> m in v)
        {

            os.WriteString(m.Key);
            SFriendApplyInfo.Write(os, m.Value);
        }
    }

    static public void Read(Packet ins, out mapFriendApplyInfos v)
    {
        v = new mapFriendApplyInfos();
        int size = ins.ReadInt();
        for (int i = 0; i < size; ++i)
        {
            String key;
            SFriendApplyInfo val;
            key = ins.ReadString();
            SFriendApplyInfo.Read(ins, out val);
            v.Add(key, val);
        }
    }
}


/// <summary>
/// Shares its first three fields with SFriendApplyInfo but uses SFriendCardInfo_Old and has no
/// guildName, so neither format can read the other's bytes.
/// </summary>
public class SFriendApplyInfo_old
{
    public SFriendApplyInfo_old()
    {
        level = 1;
    }

    static public void Write(Packet os, SFriendApplyInfo_old v)
    {
        os.WriteString(v.nickname);
        os.WriteInt(v.level);
        os.WriteString(v.account);
        SFriendCardInfo_Old.Write(os, v.cardInfo);
    }

    static public void Read(Packet ins, out SFriendApplyInfo_old v)
    {
        v = new SFriendApplyInfo_old();
        v.nickname = ins.ReadString();
        v.level = ins.ReadInt();
        v.account = ins.ReadString();
        SFriendCardInfo_Old.Read(ins, out v.cardInfo);
    }

    public string nickname = string.Empty;
    public int level;
    public string account = string.Empty;
    public SFriendCardInfo_Old cardInfo;
}


public class mapFriendApplyInfos_old : Dictionary<string, SFriendApplyInfo_old>
{
    public mapFriendApplyInfos_old()
        : base()
    {
    }

    static public void Write(Packet os, mapFriendApplyInfos_old v)
    {
        os.WriteInt(v.Count);
        foreach (KeyValuePair<string, SFriendApplyInfo_old> m in v)
        {

            os.WriteString(m.Key);
            SFriendApplyInfo_old.Write(os, m.Value);
        }
    }

    static public void Read(Packet ins, out mapFriendApplyInfos_old v)
    {
        v = new mapFriendApplyInfos_old();
        int size = ins.ReadInt();
        for (int i = 0; i < size; ++i)
        {
            String key;
            SFriendApplyInfo_old val;
            key = ins.ReadString();
            SFriendApplyInfo_old.Read(ins, out val);
            v.Add(key, val);
        }
    }
}
public class SRelationInfo
{
    /// <summary>
    /// For a record built locally, friendMaxNum defaults to 10 and the other counters to 0. The
    /// three maps stay null until Read or the caller assigns them.
    /// </summary>
    public SRelationInfo()
    {
        deleteNum = 0;
        friendMaxNum = 10;
        getEnergyNum = 0;
        curFriendNum = 0;
        curBeApplyNum = 0;
    }

    static public void Write(Packet os, SRelationInfo v)
    {
        os.WriteInt(v.deleteNum);
        os.WriteInt(v.friendMaxNum);
        os.WriteInt(v.getEnergyNum);
        os.WriteInt(v.curFriendNum);
        os.WriteInt(v.curBeApplyNum);
        // The counters come first and the maps last. applyMap and beApplyMap share one map type,
        // so swapping their order on one side still reads without error but exchanges the two
        // sets.
        mapFriendInfos.Write(os, v.friendMap);
        mapFriendApplyInfos.Write(os, v.applyMap);
        mapFriendApplyInfos.Write(os, v.beApplyMap);
    }

    static public void Read(Packet ins, out SRelationInfo v)
    {
        v = new SRelationInfo();
        v.deleteNum = ins.ReadInt();
        v.friendMaxNum = ins.ReadInt();
        v.getEnergyNum = ins.ReadInt();
        v.curFriendNum = ins.ReadInt();
        v.curBeApplyNum = ins.ReadInt();
        mapFriendInfos.Read(ins, out v.friendMap);
        mapFriendApplyInfos.Read(ins, out v.applyMap);
        mapFriendApplyInfos.Read(ins, out v.beApplyMap);
    }

    public int deleteNum;
    public int friendMaxNum;
    public int getEnergyNum;
    public int curFriendNum;
    public int curBeApplyNum;
    public mapFriendInfos friendMap;
    public mapFriendApplyInfos applyMap;
    public mapFriendApplyInfos beApplyMap;
}
