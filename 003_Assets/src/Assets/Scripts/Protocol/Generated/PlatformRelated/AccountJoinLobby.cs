/*
 * Defines the payload records for account data, lobby joining, game servers, PvP opponents,
 * bosses, battle reports, reward items, leaderboards and offline recharges, each with a static
 * Write and Read pair that works on a Packet. Write puts the fields into the Packet in a fixed
 * order. Read builds a fresh instance and takes the same sequence back in the same order, so the
 * two methods must stay mirrored field for field. Nested records call the nested type's own Write
 * or Read, so a record's layout is its members' layouts placed end to end. The collection wrappers
 * over ArrayList or Dictionary write an int count first, then each element, with the key before
 * the value in the maps. These types share no state; only the Packet passed into the calls carries
 * data between them, and its reads and writes follow call order.
 */
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Groups account state into one record made of nested records, scalars and two maps. Read takes
/// values purely by position, so inserting, removing or reordering a member in Write without the
/// same change in Read shifts every later field.
/// </summary>
public class SAccountInfoDataGroup
{
    public SAccountDetailInfo accountDetailInfo;
    public SMoneyInfo moneyInfo;
    public SDayReward dayRewardSerial;
    public SDayReward dayRewardAccumulate;
    public int accumulateLoginDays;
    public long randomDayRewardTime;
    public int isGetRandomDayReward;
    public SLevelupReward levelupReward;
    public SVipInfo vipInfo;
    public SMonthCardInfo MonthCardInfo;
    public int haveBuyCardNum;
    public bool haveCompenSationForVip;
    public mapExtendInfos extendinfo;
    public SDayOnlineRewardInfo onlinerewardinfo;
    public SDayRechargeRewardInfo rechargerewardinfo;
    public SOnceShopItemInfo onceshopiteminfo;
    public int GachaStepNum;
    public int GachaBoxNum;
    public mapIntInt haveGetCardsInGachaBoxMap;

    /// <summary>
    /// The five fields set to 1 matter only for an instance built locally and then written. Read
    /// assigns all five from the packet, so none of these defaults survives a round trip.
    /// </summary>
    public SAccountInfoDataGroup()
    {
        accumulateLoginDays = 1;
        randomDayRewardTime = 1;
        isGetRandomDayReward = 1;
        GachaStepNum = 1;
        GachaBoxNum = 1;
    }

    // For customized struct like int, float, string, Default implementation(Marshalling)
    // WARN: Only public member can be serdes correctly; And all public member should be serializable(The compiler will warn you if the type is not serializable)
    public static void Write(Packet os, SAccountInfoDataGroup v)
    {
        // The four nested records lead the layout, in this order, and Read restores them at the
        // same positions. For example, a new int added after moneyInfo here but not in Read would
        // make Read take the first bytes of dayRewardSerial as that int.
        SAccountDetailInfo.Write(os, v.accountDetailInfo);
        SMoneyInfo.Write(os, v.moneyInfo);
        SDayReward.Write(os, v.dayRewardSerial);
        SDayReward.Write(os, v.dayRewardAccumulate);
        // The wire sequence here is int, long, int. Read mirrors it with ReadInt, ReadLong,
        // ReadInt, so changing randomDayRewardTime to int on one side only would misalign the
        // fields after it.
        os.WriteInt(v.accumulateLoginDays);
        os.WriteLong(v.randomDayRewardTime);
        os.WriteInt(v.isGetRandomDayReward);
        SLevelupReward.Write(os, v.levelupReward);
        SVipInfo.Write(os, v.vipInfo);
        SMonthCardInfo.Write(os, v.MonthCardInfo);
        os.WriteInt(v.haveBuyCardNum);
        // This flag is one of the few bools in the record; it goes out through WriteBool and comes
        // back through ReadBool at this same spot.
        os.WriteBool(v.haveCompenSationForVip);
        mapExtendInfos.Write(os, v.extendinfo);
        SDayOnlineRewardInfo.Write(os, v.onlinerewardinfo);
        SDayRechargeRewardInfo.Write(os, v.rechargerewardinfo);
        SOnceShopItemInfo.Write(os, v.onceshopiteminfo);
        // The two gacha ints come just before the final map. A member appended to this type would
        // go after that map in both methods.
        os.WriteInt(v.GachaStepNum);
        os.WriteInt(v.GachaBoxNum);
        mapIntInt.Write(os, v.haveGetCardsInGachaBoxMap);
    }

    public static void Read(Packet ins, out SAccountInfoDataGroup v)
    {
        // A new instance is allocated before any field is read, so the out variable never refers
        // to an object the caller already holds, and each constructor default below is overwritten
        // as its field is read.
        v = new SAccountInfoDataGroup();
        SAccountDetailInfo.Read(ins, out v.accountDetailInfo);
        SMoneyInfo.Read(ins, out v.moneyInfo);
        SDayReward.Read(ins, out v.dayRewardSerial);
        SDayReward.Read(ins, out v.dayRewardAccumulate);
        v.accumulateLoginDays = ins.ReadInt();
        v.randomDayRewardTime = ins.ReadLong();
        v.isGetRandomDayReward = ins.ReadInt();
        SLevelupReward.Read(ins, out v.levelupReward);
        SVipInfo.Read(ins, out v.vipInfo);
        SMonthCardInfo.Read(ins, out v.MonthCardInfo);
        v.haveBuyCardNum = ins.ReadInt();
        v.haveCompenSationForVip = ins.ReadBool();
        mapExtendInfos.Read(ins, out v.extendinfo);
        SDayOnlineRewardInfo.Read(ins, out v.onlinerewardinfo);
        SDayRechargeRewardInfo.Read(ins, out v.rechargerewardinfo);
        SOnceShopItemInfo.Read(ins, out v.onceshopiteminfo);
        v.GachaStepNum = ins.ReadInt();
        v.GachaBoxNum = ins.ReadInt();
        mapIntInt.Read(ins, out v.haveGetCardsInGachaBoxMap);
    }
}

/// <summary>
/// Join payload whose wire layout is the int ID, then lobbyKey, then gatewayKey, matching
/// declaration order.
/// </summary>
public class UserJoinGameInfo
{
    public int ID;
    /// <summary>
    /// The string.Empty initializers give a newly built instance non-empty references for both keys
    /// until the caller assigns them.
    /// </summary>
    public string lobbyKey = string.Empty;
    public string gatewayKey = string.Empty;

    // For customized struct like int, float, string, Default implementation(Marshalling)
    // WARN: Only public member can be serdes correctly; And all public member should be serializable(The compiler will warn you if the type is not serializable)
    public static void Write(Packet os, UserJoinGameInfo v)
    {
        os.WriteInt(v.ID);
        os.WriteString(v.lobbyKey);
        os.WriteString(v.gatewayKey);
    }

    public static void Read(Packet ins, out UserJoinGameInfo v)
    {
        v = new UserJoinGameInfo();
        v.ID = ins.ReadInt();
        v.lobbyKey = ins.ReadString();
        v.gatewayKey = ins.ReadString();
    }
}

/// <summary>
/// Server description written as two strings and an int.
/// </summary>
public class GameServerInfo
{
    public string instanceName = string.Empty;
    public string caption = string.Empty;
    public int playerCount;

    /// <summary>
    /// Field initializers run before the constructor body, so a new instance ends up with the
    /// placeholder texts "instanceName" and "caption" rather than empty strings, and playerCount is
    /// 0. Read replaces all three with packet values.
    /// </summary>
    public GameServerInfo()
    {
        instanceName = "instanceName";
        caption = "caption";
    }

    // For customized struct like int, float, string, Default implementation(Marshalling)
    // WARN: Only public member can be serdes correctly; And all public member should be serializable(The compiler will warn you if the type is not serializable)
    public static void Write(Packet os, GameServerInfo v)
    {
        os.WriteString(v.instanceName);
        os.WriteString(v.caption);
        os.WriteInt(v.playerCount);
    }

    public static void Read(Packet ins, out GameServerInfo v)
    {
        v = new GameServerInfo();
        v.instanceName = ins.ReadString();
        v.caption = ins.ReadString();
        v.playerCount = ins.ReadInt();
    }
}

/// <summary>
/// String-keyed map of server descriptions. On the wire it is an int count, then each key string
/// followed by that value's three fields.
/// </summary>
public class mapGameServerInfos : Dictionary<string, GameServerInfo>
{
    public mapGameServerInfos()
        : base()
    {
    }

    public static void Write(Packet os, mapGameServerInfos v)
    {
        // The count must equal the number of entries that follow, because Read loops exactly that
        // many times. v.Count is the live dictionary size at the moment of writing.
        os.WriteInt(v.Count);
        // Entries go out in the dictionary's enumeration order. Read adds them back in wire order,
        // which doesn't affect lookups by key.
        foreach (KeyValuePair<string, GameServerInfo> element in v)
        {
            os.WriteString(element.Key);
            GameServerInfo.Write(os, element.Value);
        }
    }

    public static void Read(Packet ins, out mapGameServerInfos v)
    {
        v = new mapGameServerInfos();
        // A count of 0 or less skips the loop and yields an empty map.
        int count = ins.ReadInt();
        for (int i = 0; i < count; i++)
        {
            string key;
            key = ins.ReadString();
            GameServerInfo val;
            GameServerInfo.Read(ins, out val);
            // Dictionary.Add throws ArgumentException on a repeated key. A packet carrying the
            // same key twice therefore stops Read partway, leaving the remaining entries unread.
            v.Add(key, val);
        }
    }
}

/// <summary>
/// Opponent record for lobby PvP. Its wire order matches declaration order: two strings, three
/// ints, two bags, two ints and the guild name.
/// </summary>
public class LobbyPvPOpponentInfo
{
    public string account = string.Empty;
    public string nickname = string.Empty;
    public int pvpexp;
    public int tournamentscore;
    public int pvpbeattackedtime;
    public SBagInfo defBag;
    public SBagInfo powerBag;
    public int powerMax;
    public int pvpLose;
    public string guildName = string.Empty;

    /// <summary>
    /// These assignments repeat the C# default of 0. The two bags stay null until assigned or read.
    /// </summary>
    public LobbyPvPOpponentInfo()
    {
        pvpexp = 0;
        tournamentscore = 0;
        pvpbeattackedtime = 0;
        powerMax = 0;
        pvpLose = 0;
    }

    // For customized struct like int, float, string, Default implementation(Marshalling)
    // WARN: Only public member can be serdes correctly; And all public member should be serializable(The compiler will warn you if the type is not serializable)
    public static void Write(Packet os, LobbyPvPOpponentInfo v)
    {
        os.WriteString(v.account);
        os.WriteString(v.nickname);
        os.WriteInt(v.pvpexp);
        os.WriteInt(v.tournamentscore);
        os.WriteInt(v.pvpbeattackedtime);
        // defBag is written before powerBag, both through SBagInfo.Write. Read must keep that
        // order, since both have the same type and a swap would go unnoticed.
        SBagInfo.Write(os, v.defBag);
        SBagInfo.Write(os, v.powerBag);
        os.WriteInt(v.powerMax);
        os.WriteInt(v.pvpLose);
        os.WriteString(v.guildName);
    }

    public static void Read(Packet ins, out LobbyPvPOpponentInfo v)
    {
        v = new LobbyPvPOpponentInfo();
        v.account = ins.ReadString();
        v.nickname = ins.ReadString();
        v.pvpexp = ins.ReadInt();
        v.tournamentscore = ins.ReadInt();
        v.pvpbeattackedtime = ins.ReadInt();
        SBagInfo.Read(ins, out v.defBag);
        SBagInfo.Read(ins, out v.powerBag);
        v.powerMax = ins.ReadInt();
        v.pvpLose = ins.ReadInt();
        v.guildName = ins.ReadString();
    }
}

/// <summary>
/// Smaller opponent record than LobbyPvPOpponentInfo, with a coin reward in place of the lobby
/// counters.
/// </summary>
public class SPvPOpponentInfo
{
    public string account = string.Empty;
    public string nickname = string.Empty;
    public int pvpexp;
    public int coinreward;
    public SBagInfo defBag;
    public string guildName = string.Empty;

    public SPvPOpponentInfo()
    {
        pvpexp = 0;
        coinreward = 0;
    }

    // For customized struct like int, float, string, Default implementation(Marshalling)
    // WARN: Only public member can be serdes correctly; And all public member should be serializable(The compiler will warn you if the type is not serializable)
    public static void Write(Packet os, SPvPOpponentInfo v)
    {
        os.WriteString(v.account);
        os.WriteString(v.nickname);
        os.WriteInt(v.pvpexp);
        os.WriteInt(v.coinreward);
        // Here guildName goes out before defBag, which differs from the declaration order. Read
        // uses the same order, so editing either method alone would shift the bag and the name
        // against each other.
        os.WriteString(v.guildName);
        SBagInfo.Write(os, v.defBag);
    }

    public static void Read(Packet ins, out SPvPOpponentInfo v)
    {
        v = new SPvPOpponentInfo();
        v.account = ins.ReadString();
        v.nickname = ins.ReadString();
        v.pvpexp = ins.ReadInt();
        v.coinreward = ins.ReadInt();
        v.guildName = ins.ReadString();
        SBagInfo.Read(ins, out v.defBag);
    }
}

/// <summary>
/// ArrayList-backed list meant to hold SPvPOpponentInfo. The list itself is untyped, so Add accepts
/// any object.
/// </summary>
public class vectoPvPOpponentInfos : ArrayList
{
    public vectoPvPOpponentInfos()
        : base()
    {
    }

    public static void Write(Packet os, vectoPvPOpponentInfos v)
    {
        os.WriteInt(v.Count);
        // The foreach casts each element to SPvPOpponentInfo. An element of another type throws
        // InvalidCastException during Write, after the count and any earlier elements are already
        // in the packet.
        foreach (SPvPOpponentInfo element in v)
        {
            SPvPOpponentInfo.Write(os, element);
        }
    }

    public static void Read(Packet ins, out vectoPvPOpponentInfos v)
    {
        v = new vectoPvPOpponentInfos();
        // Elements are read one by one and appended, so the list keeps wire order. A count of 0 or
        // less gives an empty list.
        int count = ins.ReadInt();
        for (int i = 0; i < count; i++)
        {
            SPvPOpponentInfo element;
            SPvPOpponentInfo.Read(ins, out element);
            v.Add(element);
        }
    }
}

/// <summary>
/// Boss definition. The wire order is id, name, long HP, four floats, five ints, the boss type, a
/// drop vector, chance, isValid, levelLimit, a second vector, dropSplitChance and IsSuper.
/// </summary>
public class SBossData
{
    public int bossID;
    public string bossName = string.Empty;
    public long HP;
    public float moneyConvert;
    public float popuConvert;
    public float extraConvert;
    public float baseConvert;
    public int minLevel;
    public int maxLevel;
    public int intervalTime;
    public int intervalTimeMin;
    public int lastTime;
    public EBossType type;
    public vectorInt dropIDVec;
    public int chance;
    public bool isValid;
    public int levelLimit;
    public vectorInt dropSplitIDVec;
    public int dropSplitChance;
    public bool IsSuper;

    /// <summary>
    /// Only the numeric fields are zeroed here. bossName starts empty, the bools false, and the two
    /// vectors null until set.
    /// </summary>
    public SBossData()
    {
        bossID = 0;
        HP = 0;
        moneyConvert = 0f;
        popuConvert = 0f;
        extraConvert = 0f;
        baseConvert = 0f;
        minLevel = 0;
        maxLevel = 0;
        intervalTime = 0;
        intervalTimeMin = 0;
        lastTime = 0;
    }

    // For customized struct like int, float, string, Default implementation(Marshalling)
    // WARN: Only public member can be serdes correctly; And all public member should be serializable(The compiler will warn you if the type is not serializable)
    public static void Write(Packet os, SBossData v)
    {
        os.WriteInt(v.bossID);
        os.WriteString(v.bossName);
        // HP uses WriteLong and ReadLong, so a value such as 3,000,000,000, above int.MaxValue of
        // 2,147,483,647, makes the round trip intact.
        os.WriteLong(v.HP);
        os.WriteFloat(v.moneyConvert);
        os.WriteFloat(v.popuConvert);
        os.WriteFloat(v.extraConvert);
        os.WriteFloat(v.baseConvert);
        os.WriteInt(v.minLevel);
        os.WriteInt(v.maxLevel);
        os.WriteInt(v.intervalTime);
        os.WriteInt(v.intervalTimeMin);
        os.WriteInt(v.lastTime);
        // The boss type is serialized by EBossType's own Write and Read, so its size on the wire
        // is set by that type, not here.
        EBossType.Write(os, v.type);
        vectorInt.Write(os, v.dropIDVec);
        os.WriteInt(v.chance);
        os.WriteBool(v.isValid);
        os.WriteInt(v.levelLimit);
        // dropSplitIDVec has the same type as dropIDVec and is told apart only by position, after
        // levelLimit.
        vectorInt.Write(os, v.dropSplitIDVec);
        os.WriteInt(v.dropSplitChance);
        os.WriteBool(v.IsSuper);
    }

    public static void Read(Packet ins, out SBossData v)
    {
        v = new SBossData();
        v.bossID = ins.ReadInt();
        v.bossName = ins.ReadString();
        v.HP = ins.ReadLong();
        v.moneyConvert = ins.ReadFloat();
        v.popuConvert = ins.ReadFloat();
        v.extraConvert = ins.ReadFloat();
        v.baseConvert = ins.ReadFloat();
        v.minLevel = ins.ReadInt();
        v.maxLevel = ins.ReadInt();
        v.intervalTime = ins.ReadInt();
        v.intervalTimeMin = ins.ReadInt();
        v.lastTime = ins.ReadInt();
        EBossType.Read(ins, out v.type);
        vectorInt.Read(ins, out v.dropIDVec);
        v.chance = ins.ReadInt();
        v.isValid = ins.ReadBool();
        v.levelLimit = ins.ReadInt();
        vectorInt.Read(ins, out v.dropSplitIDVec);
        v.dropSplitChance = ins.ReadInt();
        v.IsSuper = ins.ReadBool();
    }
}

/// <summary>
/// Battle record laid out as id, win flag, fight time, the attacker's account, nickname and cards,
/// the defender's account, nickname and cards, then three trailing ints.
/// </summary>
public class SBattlefieldReport
{
    public long id;
    public bool win;
    public long fighttime;
    public string attackAccount = string.Empty;
    public string attackNickname = string.Empty;
    public vectorItemInfos attackCards;
    public string defAccount = string.Empty;
    public string defNickname = string.Empty;
    public vectorItemInfos defCards;
    public int defpvpexp;
    public int defspirit;
    public int flag;

    /// <summary>
    /// Both assignments repeat the default 0. The two card vectors remain null until assigned or
    /// read.
    /// </summary>
    public SBattlefieldReport()
    {
        id = 0;
        flag = 0;
    }

    // For customized struct like int, float, string, Default implementation(Marshalling)
    // WARN: Only public member can be serdes correctly; And all public member should be serializable(The compiler will warn you if the type is not serializable)
    public static void Write(Packet os, SBattlefieldReport v)
    {
        os.WriteLong(v.id);
        os.WriteBool(v.win);
        os.WriteLong(v.fighttime);
        os.WriteString(v.attackAccount);
        os.WriteString(v.attackNickname);
        // Attacker and defender cards share the vectorItemInfos layout, and each is placed right
        // after its side's nickname.
        vectorItemInfos.Write(os, v.attackCards);
        os.WriteString(v.defAccount);
        os.WriteString(v.defNickname);
        vectorItemInfos.Write(os, v.defCards);
        os.WriteInt(v.defpvpexp);
        os.WriteInt(v.defspirit);
        os.WriteInt(v.flag);
    }

    public static void Read(Packet ins, out SBattlefieldReport v)
    {
        v = new SBattlefieldReport();
        v.id = ins.ReadLong();
        v.win = ins.ReadBool();
        v.fighttime = ins.ReadLong();
        v.attackAccount = ins.ReadString();
        v.attackNickname = ins.ReadString();
        vectorItemInfos.Read(ins, out v.attackCards);
        v.defAccount = ins.ReadString();
        v.defNickname = ins.ReadString();
        vectorItemInfos.Read(ins, out v.defCards);
        v.defpvpexp = ins.ReadInt();
        v.defspirit = ins.ReadInt();
        v.flag = ins.ReadInt();
    }
}

/// <summary>
/// Pairs one battle report with a replay file name, with the report written first.
/// </summary>
public class SBattlefieldReplyInfo
{
    public SBattlefieldReport report;
    public string replayFile = string.Empty;

    // For customized struct like int, float, string, Default implementation(Marshalling)
    // WARN: Only public member can be serdes correctly; And all public member should be serializable(The compiler will warn you if the type is not serializable)
    public static void Write(Packet os, SBattlefieldReplyInfo v)
    {
        // SBattlefieldReport.Write reads the report's fields directly, and a new instance of this
        // type has report null, so report must be set before calling Write.
        SBattlefieldReport.Write(os, v.report);
        os.WriteString(v.replayFile);
    }

    public static void Read(Packet ins, out SBattlefieldReplyInfo v)
    {
        v = new SBattlefieldReplyInfo();
        SBattlefieldReport.Read(ins, out v.report);
        v.replayFile = ins.ReadString();
    }
}

/// <summary>
/// ArrayList-backed list of SBattlefieldReport, with an int count followed by the reports in list
/// order.
/// </summary>
public class vectorBattlefieldReports : ArrayList
{
    public vectorBattlefieldReports()
        : base()
    {
    }

    public static void Write(Packet os, vectorBattlefieldReports v)
    {
        os.WriteInt(v.Count);
        // Each element is cast to SBattlefieldReport, so any other object in the list throws
        // InvalidCastException partway through writing.
        foreach (SBattlefieldReport element in v)
        {
            SBattlefieldReport.Write(os, element);
        }
    }

    public static void Read(Packet ins, out vectorBattlefieldReports v)
    {
        v = new vectorBattlefieldReports();
        int count = ins.ReadInt();
        for (int i = 0; i < count; i++)
        {
            SBattlefieldReport element;
            SBattlefieldReport.Read(ins, out element);
            v.Add(element);
        }
    }
}

/// <summary>
/// Reports keyed by a long. Each entry writes the key and then the full report.
/// </summary>
public class mapBattlefieldReports : Dictionary<long, SBattlefieldReport>
{
    public mapBattlefieldReports()
        : base()
    {
    }

    public static void Write(Packet os, mapBattlefieldReports v)
    {
        os.WriteInt(v.Count);
        foreach (KeyValuePair<long, SBattlefieldReport> element in v)
        {
            // The key is written on its own, apart from the report's id field, and nothing here
            // requires the two to be equal.
            os.WriteLong(element.Key);
            SBattlefieldReport.Write(os, element.Value);
        }
    }

    public static void Read(Packet ins, out mapBattlefieldReports v)
    {
        v = new mapBattlefieldReports();
        int count = ins.ReadInt();
        for (int i = 0; i < count; i++)
        {
            long key;
            key = ins.ReadLong();
            SBattlefieldReport val;
            SBattlefieldReport.Read(ins, out val);
            // Add throws ArgumentException if the same key appears twice in the packet.
            v.Add(key, val);
        }
    }
}

/// <summary>
/// Boss instance record laid out as long dbID, owner, ownerNickname, int bossID, long targetTime,
/// long leftHP, then the boss type.
/// </summary>
public class SBossInfo
{
    public long dbID;
    public string owner = string.Empty;
    public string ownerNickname = string.Empty;
    public int bossID;
    public long targetTime;
    public long leftHP;
    public EBossType bossType;

    /// <summary>
    /// The numeric fields start at 0, the two strings empty, and bossType at whatever its type
    /// gives by default.
    /// </summary>
    public SBossInfo()
    {
        dbID = 0;
        bossID = 0;
        targetTime = 0;
        leftHP = 0;
    }

    // For customized struct like int, float, string, Default implementation(Marshalling)
    // WARN: Only public member can be serdes correctly; And all public member should be serializable(The compiler will warn you if the type is not serializable)
    public static void Write(Packet os, SBossInfo v)
    {
        os.WriteLong(v.dbID);
        os.WriteString(v.owner);
        os.WriteString(v.ownerNickname);
        os.WriteInt(v.bossID);
        os.WriteLong(v.targetTime);
        os.WriteLong(v.leftHP);
        EBossType.Write(os, v.bossType);
    }

    public static void Read(Packet ins, out SBossInfo v)
    {
        v = new SBossInfo();
        v.dbID = ins.ReadLong();
        v.owner = ins.ReadString();
        v.ownerNickname = ins.ReadString();
        v.bossID = ins.ReadInt();
        v.targetTime = ins.ReadLong();
        v.leftHP = ins.ReadLong();
        EBossType.Read(ins, out v.bossType);
    }
}

/// <summary>
/// Boss instances keyed by a long, written as a count and then key and value pairs.
/// </summary>
public class mapBossInfo : Dictionary<long, SBossInfo>
{
    public mapBossInfo()
        : base()
    {
    }

    public static void Write(Packet os, mapBossInfo v)
    {
        os.WriteInt(v.Count);
        foreach (KeyValuePair<long, SBossInfo> element in v)
        {
            // The key is written separately from dbID, and the code doesn't check that they match.
            os.WriteLong(element.Key);
            SBossInfo.Write(os, element.Value);
        }
    }

    public static void Read(Packet ins, out mapBossInfo v)
    {
        v = new mapBossInfo();
        int count = ins.ReadInt();
        for (int i = 0; i < count; i++)
        {
            long key;
            key = ins.ReadLong();
            SBossInfo val;
            SBossInfo.Read(ins, out val);
            // A repeated key makes Add throw ArgumentException, ending Read with the rest of the
            // map unread.
            v.Add(key, val);
        }
    }
}

/// <summary>
/// ArrayList-backed list of SBossInfo, written as a count and then each element in order.
/// </summary>
public class vectorBossInfos : ArrayList
{
    public vectorBossInfos()
        : base()
    {
    }

    public static void Write(Packet os, vectorBossInfos v)
    {
        os.WriteInt(v.Count);
        // An element that isn't an SBossInfo throws InvalidCastException at this cast.
        foreach (SBossInfo element in v)
        {
            SBossInfo.Write(os, element);
        }
    }

    public static void Read(Packet ins, out vectorBossInfos v)
    {
        v = new vectorBossInfos();
        int count = ins.ReadInt();
        for (int i = 0; i < count; i++)
        {
            SBossInfo element;
            SBossInfo.Read(ins, out element);
            v.Add(element);
        }
    }
}

/// <summary>
/// Per-player boss record laid out as long, string, long.
/// </summary>
public class SPlayerBossInfo
{
    public long dbID;
    public string account = string.Empty;
    public long hp;

    public SPlayerBossInfo()
    {
        dbID = 0;
        hp = 0;
    }

    // For customized struct like int, float, string, Default implementation(Marshalling)
    // WARN: Only public member can be serdes correctly; And all public member should be serializable(The compiler will warn you if the type is not serializable)
    public static void Write(Packet os, SPlayerBossInfo v)
    {
        os.WriteLong(v.dbID);
        os.WriteString(v.account);
        os.WriteLong(v.hp);
    }

    public static void Read(Packet ins, out SPlayerBossInfo v)
    {
        v = new SPlayerBossInfo();
        v.dbID = ins.ReadLong();
        v.account = ins.ReadString();
        v.hp = ins.ReadLong();
    }
}

/// <summary>
/// Map of SPlayerBossInfo keyed by string. The key is written separately from the value's account
/// field.
/// </summary>
public class mapPlayerBossInfo : Dictionary<string, SPlayerBossInfo>
{
    public mapPlayerBossInfo()
        : base()
    {
    }

    public static void Write(Packet os, mapPlayerBossInfo v)
    {
        os.WriteInt(v.Count);
        foreach (KeyValuePair<string, SPlayerBossInfo> element in v)
        {
            os.WriteString(element.Key);
            SPlayerBossInfo.Write(os, element.Value);
        }
    }

    public static void Read(Packet ins, out mapPlayerBossInfo v)
    {
        v = new mapPlayerBossInfo();
        int count = ins.ReadInt();
        for (int i = 0; i < count; i++)
        {
            string key;
            key = ins.ReadString();
            SPlayerBossInfo val;
            SPlayerBossInfo.Read(ins, out val);
            // Add rejects a repeated key with ArgumentException.
            v.Add(key, val);
        }
    }
}

/// <summary>
/// ArrayList-backed list of SPlayerBossInfo, with the same count-then-elements layout as the other
/// lists.
/// </summary>
public class vectorPlayerBossInfos : ArrayList
{
    public vectorPlayerBossInfos()
        : base()
    {
    }

    public static void Write(Packet os, vectorPlayerBossInfos v)
    {
        os.WriteInt(v.Count);
        foreach (SPlayerBossInfo element in v)
        {
            SPlayerBossInfo.Write(os, element);
        }
    }

    public static void Read(Packet ins, out vectorPlayerBossInfos v)
    {
        v = new vectorPlayerBossInfos();
        int count = ins.ReadInt();
        for (int i = 0; i < count; i++)
        {
            SPlayerBossInfo element;
            SPlayerBossInfo.Read(ins, out element);
            v.Add(element);
        }
    }
}

/// <summary>
/// Reward entry of three ints: itemID, count, level.
/// </summary>
public class SRewardItem
{
    public int itemID;
    public int count;
    public int level;

    /// <summary>
    /// count and level start at 1 and itemID at 0. Read overwrites all three from the packet.
    /// </summary>
    public SRewardItem()
    {
        count = 1;
        level = 1;
    }

    // For customized struct like int, float, string, Default implementation(Marshalling)
    // WARN: Only public member can be serdes correctly; And all public member should be serializable(The compiler will warn you if the type is not serializable)
    public static void Write(Packet os, SRewardItem v)
    {
        os.WriteInt(v.itemID);
        os.WriteInt(v.count);
        os.WriteInt(v.level);
    }

    public static void Read(Packet ins, out SRewardItem v)
    {
        v = new SRewardItem();
        v.itemID = ins.ReadInt();
        v.count = ins.ReadInt();
        v.level = ins.ReadInt();
    }
}

/// <summary>
/// ArrayList-backed list of SRewardItem. Write casts each element, so anything else in the list
/// throws InvalidCastException.
/// </summary>
public class vectorRewardItems : ArrayList
{
    public vectorRewardItems()
        : base()
    {
    }

    public static void Write(Packet os, vectorRewardItems v)
    {
        os.WriteInt(v.Count);
        foreach (SRewardItem element in v)
        {
            SRewardItem.Write(os, element);
        }
    }

    public static void Read(Packet ins, out vectorRewardItems v)
    {
        v = new vectorRewardItems();
        int count = ins.ReadInt();
        for (int i = 0; i < count; i++)
        {
            SRewardItem element;
            SRewardItem.Read(ins, out element);
            v.Add(element);
        }
    }
}

/// <summary>
/// Pairs an int level with a reward list. With no constructor, dropitems is null on a new instance.
/// </summary>
public class STreasureMonsterInfo
{
    public int level;
    public vectorRewardItems dropitems;

    // For customized struct like int, float, string, Default implementation(Marshalling)
    // WARN: Only public member can be serdes correctly; And all public member should be serializable(The compiler will warn you if the type is not serializable)
    public static void Write(Packet os, STreasureMonsterInfo v)
    {
        os.WriteInt(v.level);
        // vectorRewardItems.Write reads v.Count first, so a null dropitems throws
        // NullReferenceException. The list must be assigned, even if empty, before writing.
        vectorRewardItems.Write(os, v.dropitems);
    }

    public static void Read(Packet ins, out STreasureMonsterInfo v)
    {
        v = new STreasureMonsterInfo();
        v.level = ins.ReadInt();
        vectorRewardItems.Read(ins, out v.dropitems);
    }
}

/// <summary>
/// Leaderboard row laid out as nickname string, int rank, long score.
/// </summary>
public class SPvPLeaderBoardInfo
{
    public string nickname = string.Empty;
    public int rank;
    public long score;

    // For customized struct like int, float, string, Default implementation(Marshalling)
    // WARN: Only public member can be serdes correctly; And all public member should be serializable(The compiler will warn you if the type is not serializable)
    public static void Write(Packet os, SPvPLeaderBoardInfo v)
    {
        os.WriteString(v.nickname);
        os.WriteInt(v.rank);
        // score is a long on the wire while rank is an int, so Read must use ReadLong here.
        os.WriteLong(v.score);
    }

    public static void Read(Packet ins, out SPvPLeaderBoardInfo v)
    {
        v = new SPvPLeaderBoardInfo();
        v.nickname = ins.ReadString();
        v.rank = ins.ReadInt();
        v.score = ins.ReadLong();
    }
}

/// <summary>
/// ArrayList-backed list of leaderboard rows, in the same order on the wire as in the list.
/// </summary>
public class vectorPvPLeaderBoardInfos : ArrayList
{
    public vectorPvPLeaderBoardInfos()
        : base()
    {
    }

    public static void Write(Packet os, vectorPvPLeaderBoardInfos v)
    {
        os.WriteInt(v.Count);
        foreach (SPvPLeaderBoardInfo element in v)
        {
            SPvPLeaderBoardInfo.Write(os, element);
        }
    }

    public static void Read(Packet ins, out vectorPvPLeaderBoardInfos v)
    {
        v = new vectorPvPLeaderBoardInfos();
        int count = ins.ReadInt();
        for (int i = 0; i < count; i++)
        {
            SPvPLeaderBoardInfo element;
            SPvPLeaderBoardInfo.Read(ins, out element);
            v.Add(element);
        }
    }
}

/// <summary>
/// Leaderboard rows keyed by an int written with WriteInt. The key is independent of the row's rank
/// field, and nothing here ties the two together.
/// </summary>
public class mapPvPLeaderBoardInfos : Dictionary<int, SPvPLeaderBoardInfo>
{
    public mapPvPLeaderBoardInfos()
        : base()
    {
    }

    public static void Write(Packet os, mapPvPLeaderBoardInfos v)
    {
        os.WriteInt(v.Count);
        foreach (KeyValuePair<int, SPvPLeaderBoardInfo> element in v)
        {
            os.WriteInt(element.Key);
            SPvPLeaderBoardInfo.Write(os, element.Value);
        }
    }

    public static void Read(Packet ins, out mapPvPLeaderBoardInfos v)
    {
        v = new mapPvPLeaderBoardInfos();
        int count = ins.ReadInt();
        for (int i = 0; i < count; i++)
        {
            int key;
            key = ins.ReadInt();
            SPvPLeaderBoardInfo val;
            SPvPLeaderBoardInfo.Read(ins, out val);
            // Add throws ArgumentException on a repeated int key.
            v.Add(key, val);
        }
    }
}

/// <summary>
/// Leaderboard detail laid out as nickname, account, the defence bag, then guild name. The bag sits
/// between strings, so its position must match in both methods.
/// </summary>
public class SLeaderBoardDetailInfo
{
    public string nickname = string.Empty;
    public string account = string.Empty;
    public SBagInfo defBag;
    public string guildName = string.Empty;

    // For customized struct like int, float, string, Default implementation(Marshalling)
    // WARN: Only public member can be serdes correctly; And all public member should be serializable(The compiler will warn you if the type is not serializable)
    public static void Write(Packet os, SLeaderBoardDetailInfo v)
    {
        os.WriteString(v.nickname);
        os.WriteString(v.account);
        SBagInfo.Write(os, v.defBag);
        os.WriteString(v.guildName);
    }

    public static void Read(Packet ins, out SLeaderBoardDetailInfo v)
    {
        v = new SLeaderBoardDetailInfo();
        v.nickname = ins.ReadString();
        v.account = ins.ReadString();
        SBagInfo.Read(ins, out v.defBag);
        v.guildName = ins.ReadString();
    }
}

/// <summary>
/// Offline recharge record laid out as int gold, long ID, long rechargetime, then the ordid string.
/// </summary>
public class SOfflineRechargeInfo
{
    public int gold;
    public long ID;
    public long rechargetime;
    public string ordid = string.Empty;

    // For customized struct like int, float, string, Default implementation(Marshalling)
    // WARN: Only public member can be serdes correctly; And all public member should be serializable(The compiler will warn you if the type is not serializable)
    public static void Write(Packet os, SOfflineRechargeInfo v)
    {
        os.WriteInt(v.gold);
        os.WriteLong(v.ID);
        os.WriteLong(v.rechargetime);
        os.WriteString(v.ordid);
    }

    public static void Read(Packet ins, out SOfflineRechargeInfo v)
    {
        v = new SOfflineRechargeInfo();
        v.gold = ins.ReadInt();
        v.ID = ins.ReadLong();
        v.rechargetime = ins.ReadLong();
        v.ordid = ins.ReadString();
    }
}

/// <summary>
/// Offline recharges keyed by a long. Each entry writes the key and then the record, whose own ID
/// field is written again inside it.
/// </summary>
public class mapOfflineRechargeInfos : Dictionary<long, SOfflineRechargeInfo>
{
    public mapOfflineRechargeInfos()
        : base()
    {
    }

    public static void Write(Packet os, mapOfflineRechargeInfos v)
    {
        os.WriteInt(v.Count);
        foreach (KeyValuePair<long, SOfflineRechargeInfo> element in v)
        {
            os.WriteLong(element.Key);
            SOfflineRechargeInfo.Write(os, element.Value);
        }
    }

    public static void Read(Packet ins, out mapOfflineRechargeInfos v)
    {
        v = new mapOfflineRechargeInfos();
        int count = ins.ReadInt();
        for (int i = 0; i < count; i++)
        {
            long key;
            key = ins.ReadLong();
            SOfflineRechargeInfo val;
            SOfflineRechargeInfo.Read(ins, out val);
            v.Add(key, val);
        }
    }
}
