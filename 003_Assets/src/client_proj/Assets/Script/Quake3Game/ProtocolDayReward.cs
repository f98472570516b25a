/*
 * Converts daily, level-up, online-time and recharge reward records to and from a Packet. Each
 * Read must consume fields in exactly the order its Write emitted them, including each number's
 * width: a value written by WriteLong has to be read back with ReadLong. mapDayOnlineRewardInfo
 * carries SOnlineOneRewardInfo entries as count-prefixed key/value pairs. SDayOnlineRewardInfo
 * nests that map after its two time fields.
 */
using System.Collections.Generic;
using System;
public class SDayReward
{
    public SDayReward()
    {
        dayID = 0;
        daytime = 0;
    }

    static public void Write(Packet os, SDayReward v)
    {
        os.WriteInt(v.dayID);
        os.WriteLong(v.daytime);
        EServerErrorType.Write(os, v.returnCode);
        vectorInt.Write(os, v.dayRewardStatusVec);
    }

    static public void Read(Packet ins, out SDayReward v)
    {
        v = new SDayReward();
        v.dayID = ins.ReadInt();
        v.daytime = ins.ReadLong();
        EServerErrorType.Read(ins, out v.returnCode);
        vectorInt.Read(ins, out v.dayRewardStatusVec);
    }

    public int dayID;
    public long daytime;
    public EServerErrorType returnCode;
    public vectorInt dayRewardStatusVec;
}


public class SLevelupReward
{
    public SLevelupReward()
    {
        ID = 0;
    }

    static public void Write(Packet os, SLevelupReward v)
    {
        os.WriteInt(v.ID);
        vectorInt.Write(os, v.levelupRewardVec);
    }

    static public void Read(Packet ins, out SLevelupReward v)
    {
        v = new SLevelupReward();
        v.ID = ins.ReadInt();
        vectorInt.Read(ins, out v.levelupRewardVec);
    }

    public int ID;
    public vectorInt levelupRewardVec;
}


public class SOnlineOneRewardInfo
{
    /// <summary>
    /// The constructor sets only ID; finishflag and getflag start false by C# field defaults.
    /// </summary>
    public SOnlineOneRewardInfo()
    {
        ID = 0;
    }

    static public void Write(Packet os, SOnlineOneRewardInfo v)
    {
        os.WriteInt(v.ID);
        os.WriteBool(v.finishflag);
        os.WriteBool(v.getflag);
    }

    static public void Read(Packet ins, out SOnlineOneRewardInfo v)
    {
        v = new SOnlineOneRewardInfo();
        v.ID = ins.ReadInt();
        v.finishflag = ins.ReadBool();
        v.getflag = ins.ReadBool();
    }

    public int ID;
    public bool finishflag;
    public bool getflag;
}


public class mapDayOnlineRewardInfo : Dictionary<int, SOnlineOneRewardInfo>
{
    public mapDayOnlineRewardInfo()
        : base()
    {
    }

    /// <summary>
    /// Sent as an int count, then for each entry its int key followed by ID, finishflag and
    /// getflag. The key is written separately from the record's own ID, and nothing here ties the
    /// two together.
    /// </summary>
    static public void Write(Packet os, mapDayOnlineRewardInfo v)
    {
        os.WriteInt(v.Count);
        foreach (KeyValuePair<int, SOnlineOneRewardInfo> m in v)
        {

            os.WriteInt(m.Key);
            SOnlineOneRewardInfo.Write(os, m.Value);
        }
    }

    static public void Read(Packet ins, out mapDayOnlineRewardInfo v)
    {
        v = new mapDayOnlineRewardInfo();
        int size = ins.ReadInt();
        for (int i = 0; i < size; ++i)
        {
            int key;
            SOnlineOneRewardInfo val;
            key = ins.ReadInt();
            SOnlineOneRewardInfo.Read(ins, out val);
            // Add throws ArgumentException on a repeated key in the stream, which stops the read.
            v.Add(key, val);
        }
    }
}


public class SDayOnlineRewardInfo
{
    public SDayOnlineRewardInfo()
    {
        todaytime = 0;
        totaltime = 0;
    }

    static public void Write(Packet os, SDayOnlineRewardInfo v)
    {
        // todaytime is written as a long but totaltime as an int. Changing either field's type
        // changes the layout both sides must agree on.
        os.WriteLong(v.todaytime);
        os.WriteInt(v.totaltime);
        mapDayOnlineRewardInfo.Write(os, v.rewardinfo);
    }

    static public void Read(Packet ins, out SDayOnlineRewardInfo v)
    {
        v = new SDayOnlineRewardInfo();
        v.todaytime = ins.ReadLong();
        v.totaltime = ins.ReadInt();
        mapDayOnlineRewardInfo.Read(ins, out v.rewardinfo);
    }

    public long todaytime;
    public int totaltime;
    public mapDayOnlineRewardInfo rewardinfo;
}


public class SDayRechargeRewardInfo
{
    /// <summary>
    /// The constructor leaves firstrechargeflag at its false default. All four fields are written
    /// in declaration order, with the flag between the long and the two ints.
    /// </summary>
    public SDayRechargeRewardInfo()
    {
        todaytime = 0;
        totalrechargelevel = 0;
        totalrechargeCount = 0;
    }

    static public void Write(Packet os, SDayRechargeRewardInfo v)
    {
        os.WriteLong(v.todaytime);
        os.WriteBool(v.firstrechargeflag);
        os.WriteInt(v.totalrechargelevel);
        os.WriteInt(v.totalrechargeCount);
    }

    static public void Read(Packet ins, out SDayRechargeRewardInfo v)
    {
        v = new SDayRechargeRewardInfo();
        v.todaytime = ins.ReadLong();
        v.firstrechargeflag = ins.ReadBool();
        v.totalrechargelevel = ins.ReadInt();
        v.totalrechargeCount = ins.ReadInt();
    }

    public long todaytime;
    public bool firstrechargeflag;
    public int totalrechargelevel;
    public int totalrechargeCount;
}
