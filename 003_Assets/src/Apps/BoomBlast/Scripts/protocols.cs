/// <summary>
/// Defines game records and how each one is written to and read back from a Packet. Each class
/// pairs a static Write, which appends its fields in a fixed order, with a static Read, which
/// builds a new instance and reads the same fields back in that order. Collections go out as an int
/// count followed by each entry, and map entries go out as key then value. Composite records call
/// the Write or Read of their nested types, and the small wrapper classes around a single int hold
/// enum-like constants and serialize as that one int. Nothing in the stream names or separates
/// fields, so a Write and its matching Read must stay in step field for field.
/// </summary>
public class SEventData
{
	public int ID;
	public string Name = string.Empty;
	public long startTime;
	public long endTime;
	public int startMapID;
	public int endMapID;
	public bool repeat;
	/// <summary>
	/// Numeric fields start at zero and repeat at false, while Name starts as an empty string
	/// rather than null, so a record that is never filled in still has a string to write.
	/// </summary>
	public SEventData() { ID = 0;startTime=0; endTime=0; startMapID=0; endMapID=0;}
	/// <summary>
	/// Writes int, string, long, long, int, int, bool. If a field is added or reordered here
	/// without the same change in Read, every value after it is misread.
	/// </summary>
	public static void Write( Packet os, SEventData v)
	{
		os.WriteInt(v.ID);
		os.WriteString(v.Name);
		os.WriteLong(v.startTime);
		os.WriteLong(v.endTime);
		os.WriteInt(v.startMapID);
		os.WriteInt(v.endMapID);
		os.WriteBool(v.repeat);
		return;
	}
	public static void Read(Packet ins, out SEventData v)
	{
		// The instance is created before any read, and the fields are then assigned in exactly the
		// order Write produced them.
		v = new SEventData();
		v.ID = ins.ReadInt();
		v.Name = ins.ReadString();
		v.startTime = ins.ReadLong();
		v.endTime = ins.ReadLong();
		v.startMapID = ins.ReadInt();
		v.endMapID = ins.ReadInt();
		v.repeat = ins.ReadBool();
	}
}
public class STournamentData
{
	public int ID;
	public string Name = string.Empty;
	public long startTime;
	public long endTime;
	public bool repeat;
	public STournamentData() { ID = 0;startTime=0; endTime=0;}
	/// <summary>
	/// The layout is the SEventData layout without the two map IDs: int, string, long, long, bool.
	/// The two types therefore cannot read each other's bytes.
	/// </summary>
	public static void Write( Packet os, STournamentData v)
	{
		os.WriteInt(v.ID);
		os.WriteString(v.Name);
		os.WriteLong(v.startTime);
		os.WriteLong(v.endTime);
		os.WriteBool(v.repeat);
		return;
	}
	public static void Read(Packet ins, out STournamentData v)
	{
		v = new STournamentData();
		v.ID = ins.ReadInt();
		v.Name = ins.ReadString();
		v.startTime = ins.ReadLong();
		v.endTime = ins.ReadLong();
		v.repeat = ins.ReadBool();
	}
}
public class mapCriteriaProgress : System.Collections.Generic.Dictionary<int, CriteriaProgress>
{
	public mapCriteriaProgress() { }
	public static void Write( Packet os, mapCriteriaProgress v)
	{
		// The count prefix tells Read how many key/value pairs follow, so an empty map writes only
		// a 0.
		os.WriteInt(v.Count);
		// Pairs are written in the dictionary's enumeration order. Read does not depend on that
		// order because it re-inserts each pair by key.
		foreach( System.Collections.Generic.KeyValuePair<int, CriteriaProgress> kv in v)
		{
			os.WriteInt(kv.Key);
			CriteriaProgress.Write(os, kv.Value);
		}
		return;
	}
	public static void Read(Packet ins, out mapCriteriaProgress v)
	{
		v = new mapCriteriaProgress();
		// A count of zero, or a negative count, skips the loop and yields an empty map.
		int size0 = ins.ReadInt();
		for( int i_map0 = 0; i_map0 < size0; i_map0++)
		{
			int k0;
			k0 = ins.ReadInt();
			CriteriaProgress t0;
			CriteriaProgress.Read(ins, out t0);
			// Dictionary.Add throws if the stream repeats a key, so a duplicate key ends the read
			// with an exception instead of overwriting the earlier entry.
			v.Add(k0, t0);
		}
	}
}
public class SCompletedAchievementInfo
{
	public long completedtime;
	public bool rewardflag;
	/// <summary>
	/// rewardflag keeps the bool default of false.
	/// </summary>
	public SCompletedAchievementInfo() { completedtime=0; }
	public static void Write( Packet os, SCompletedAchievementInfo v)
	{
		os.WriteLong(v.completedtime);
		os.WriteBool(v.rewardflag);
		return;
	}
	public static void Read(Packet ins, out SCompletedAchievementInfo v)
	{
		v = new SCompletedAchievementInfo();
		v.completedtime = ins.ReadLong();
		v.rewardflag = ins.ReadBool();
	}
}
public class mapCompletedAchievement : System.Collections.Generic.Dictionary<int, SCompletedAchievementInfo>
{
	public mapCompletedAchievement() { }
	public static void Write( Packet os, mapCompletedAchievement v)
	{
		// For two entries the stream holds 2, then key, completedtime, rewardflag for the first
		// entry, then the same three values for the second.
		os.WriteInt(v.Count);
		foreach( System.Collections.Generic.KeyValuePair<int, SCompletedAchievementInfo> kv in v)
		{
			os.WriteInt(kv.Key);
			SCompletedAchievementInfo.Write(os, kv.Value);
		}
		return;
	}
	public static void Read(Packet ins, out mapCompletedAchievement v)
	{
		v = new mapCompletedAchievement();
		int size0 = ins.ReadInt();
		for( int i_map0 = 0; i_map0 < size0; i_map0++)
		{
			int k0;
			k0 = ins.ReadInt();
			SCompletedAchievementInfo t0;
			SCompletedAchievementInfo.Read(ins, out t0);
			v.Add(k0, t0);
		}
	}
}
public class SEventPointReward
{
    public int rankID;
    public int eventPoint;
    public int coin;
    public int gold;
    public int crystal;
    /// <summary>
    /// The constructor does not set this list, so it stays null until it is assigned or filled by
    /// Read.
    /// </summary>
    public vectorRewardItems RewardItems;
	public SEventPointReward() { rankID = 0;eventPoint=0; coin=0; gold=0; crystal=0; }
	public static void Write( Packet os, SEventPointReward v)
	{
		os.WriteInt(v.rankID);
		os.WriteInt(v.eventPoint);
		os.WriteInt(v.coin);
		os.WriteInt(v.gold);
		os.WriteInt(v.crystal);
		// The reward list comes after the five ints and is read back in the same position.
		vectorRewardItems.Write(os, v.RewardItems);
		return;
	}
	public static void Read(Packet ins, out SEventPointReward v)
	{
		v = new SEventPointReward();
		v.rankID = ins.ReadInt();
		v.eventPoint = ins.ReadInt();
		v.coin = ins.ReadInt();
		v.gold = ins.ReadInt();
		v.crystal = ins.ReadInt();
		vectorRewardItems.Read(ins, out v.RewardItems);
	}
}
/// <summary>
/// The base is an untyped ArrayList, so the element type is enforced only by the casts in Write and
/// Read.
/// </summary>
public class vectorEventPointReward :  System.Collections.ArrayList
{
	public vectorEventPointReward() { }
	public static void Write( Packet os, vectorEventPointReward v)
	{
		os.WriteInt(v.Count);
		// The foreach casts each element to SEventPointReward. Any other object in the list throws
		// InvalidCastException partway through, after the earlier elements have already been
		// written.
		foreach (SEventPointReward temp in v)
		{
			SEventPointReward.Write(os, temp);
		}
		return;
	}
	public static void Read( Packet ins, out vectorEventPointReward v)
	{
		v = new vectorEventPointReward();
		int size0 = ins.ReadInt();
		// A count of zero or below adds nothing and returns an empty list.
		for( int i_vec0 = 0; i_vec0 < size0; i_vec0++)
		{
			SEventPointReward temp;
			SEventPointReward.Read(ins, out temp);
			v.Add(temp);
		}
	}
}
public class EMissionState
{
	public const int eMissionState_Accepted = 0;
	public const int eMissionState_Completed = 1;
	public const int eMissionState_Commited = 2;
	/// <summary>
	/// The value is not checked against the constants, so Set and Read accept any int.
	/// </summary>
	private int _value;
	public EMissionState () { _value = 0; }
	public EMissionState (int v) { _value=v; }
	/// <summary>
	/// In Write the first argument is the packet written to, and in Read it is the packet read
	/// from. Each method moves exactly one int.
	/// </summary>
	public static void Write( Packet ins, EMissionState v) { ins.WriteInt(v._value); return; }
	public static void Read( Packet os, out EMissionState v) { v = new EMissionState(); v._value = os.ReadInt(); return; }
	public int Get() { return _value; }
	public void  Set(int v) { _value = v; }
	/// <summary>
	/// Returns the number as decimal text: a state of 2 gives "2", not the name of the matching
	/// constant.
	/// </summary>
	public string GetString() { return _value.ToString(); }
}
public class EMissionTrackType
{
	public const int eMissionTrackType_CaptureMonster = 0;
	public const int eMissionTrackType_SpecialAreaWin = 1;
	public const int eMissionTrackType_PvPWin = 2;
	public const int eMissionTrackType_PvPChainWin = 3;
	private int _value;
	public EMissionTrackType () { _value = 0; }
	public EMissionTrackType (int v) { _value=v; }
	public static void Write( Packet ins, EMissionTrackType v) { ins.WriteInt(v._value); return; }
	public static void Read( Packet os, out EMissionTrackType v) { v = new EMissionTrackType(); v._value = os.ReadInt(); return; }
	public int Get() { return _value; }
	public void  Set(int v) { _value = v; }
	public string GetString() { return _value.ToString(); }
}
public class SMissionTrackInfo
{
	public int id;
	/// <summary>
	/// The constructor leaves state null. It must be assigned before Write, because
	/// EMissionState.Write reads v._value from it.
	/// </summary>
	public EMissionState state;
	public int nowCount;
	public long dbID;
	public SMissionTrackInfo() { id = 0; nowCount = 0;dbID = 0; }
	public static void Write( Packet os, SMissionTrackInfo v)
	{
		os.WriteInt(v.id);
		// The state goes out as a plain int between id and nowCount.
		EMissionState.Write(os, v.state);
		os.WriteInt(v.nowCount);
		os.WriteLong(v.dbID);
		return;
	}
    public static void Read(Packet ins, out SMissionTrackInfo v)
    {
        v = new SMissionTrackInfo();
        v.id = ins.ReadInt();
        EMissionState.Read(ins, out v.state);
        v.nowCount = ins.ReadInt();
        v.dbID = ins.ReadLong();
    }
}
/// <summary>
/// Keys are longs written with WriteLong, unlike the int-keyed maps in this document, so the reader
/// must use ReadLong at the same position.
/// </summary>
public class mapMissionTrack : System.Collections.Generic.Dictionary<long, SMissionTrackInfo>
{
	public mapMissionTrack() { }
	public static void Write( Packet os, mapMissionTrack v)
	{
		os.WriteInt(v.Count);
		foreach( System.Collections.Generic.KeyValuePair<long, SMissionTrackInfo> kv in v)
		{
			os.WriteLong(kv.Key);
			SMissionTrackInfo.Write(os, kv.Value);
		}
		return;
	}
	public static void Read(Packet ins, out mapMissionTrack v)
	{
		v = new mapMissionTrack();
		int size0 = ins.ReadInt();
		for( int i_map0 = 0; i_map0 < size0; i_map0++)
		{
			long k0;
			k0 = ins.ReadLong();
			SMissionTrackInfo t0;
			SMissionTrackInfo.Read(ins, out t0);
			v.Add(k0, t0);
		}
	}
}
public class SMissionControlInfo
{
	public int id;
	public long dbID;
	public long startTime;
	public long endTime;
	public int maxNum;
	public int left;
	public int contentID;
	/// <summary>
	/// The constructor leaves type null, and EMissionTrackType.Write reads its value, so type must
	/// be set before Write is called.
	/// </summary>
	public EMissionTrackType type;
	public SMissionControlInfo() { id = 0;dbID=0; startTime=0; endTime=0; maxNum=0; left=0; contentID = 0;}
	public static void Write( Packet os, SMissionControlInfo v)
	{
		os.WriteInt(v.id);
		os.WriteLong(v.dbID);
		os.WriteLong(v.startTime);
		os.WriteLong(v.endTime);
		os.WriteInt(v.maxNum);
		os.WriteInt(v.left);
		os.WriteInt(v.contentID);
		// The track type is the last value in the record, after seven numeric fields.
		EMissionTrackType.Write(os, v.type);
		return;
	}
	public static void Read(Packet ins, out SMissionControlInfo v)
	{
		v = new SMissionControlInfo();
		v.id = ins.ReadInt();
		v.dbID = ins.ReadLong();
		v.startTime = ins.ReadLong();
		v.endTime = ins.ReadLong();
		v.maxNum = ins.ReadInt();
		v.left = ins.ReadInt();
		v.contentID = ins.ReadInt();
		EMissionTrackType.Read(ins, out v.type);
	}
}
/// <summary>
/// Holds the same record as mapMissionControl below, as a count-prefixed list with no keys instead
/// of a keyed map.
/// </summary>
public class vectorMissionControl :  System.Collections.ArrayList
{
	public vectorMissionControl() { }
	public static void Write( Packet os, vectorMissionControl v)
	{
		os.WriteInt(v.Count);
		// Each element is cast to SMissionControlInfo, so a non-matching element throws
		// InvalidCastException during the write.
		foreach (SMissionControlInfo temp in v)
		{
			SMissionControlInfo.Write(os, temp);
		}
		return;
	}
	public static void Read( Packet ins, out vectorMissionControl v)
	{
		v = new vectorMissionControl();
		int size0 = ins.ReadInt();
		for( int i_vec0 = 0; i_vec0 < size0; i_vec0++)
		{
			SMissionControlInfo temp;
			SMissionControlInfo.Read(ins, out temp);
			v.Add(temp);
		}
	}
}
public class mapMissionControl : System.Collections.Generic.Dictionary<long, SMissionControlInfo>
{
	public mapMissionControl() { }
	public static void Write( Packet os, mapMissionControl v)
	{
		os.WriteInt(v.Count);
		foreach( System.Collections.Generic.KeyValuePair<long, SMissionControlInfo> kv in v)
		{
			// Each key is written as a long before its value. The key is stored separately from
			// the id and dbID fields inside the value.
			os.WriteLong(kv.Key);
			SMissionControlInfo.Write(os, kv.Value);
		}
		return;
	}
	public static void Read(Packet ins, out mapMissionControl v)
	{
		v = new mapMissionControl();
		int size0 = ins.ReadInt();
		for( int i_map0 = 0; i_map0 < size0; i_map0++)
		{
			long k0;
			k0 = ins.ReadLong();
			SMissionControlInfo t0;
			SMissionControlInfo.Read(ins, out t0);
			v.Add(k0, t0);
		}
	}
}
public class SBrabevik
{
	public int id;
	public long time;
	public SBrabevik() { id = 0;time=0; }
	public static void Write( Packet os, SBrabevik v)
	{
		// Wire layout is int then long.
		os.WriteInt(v.id);
		os.WriteLong(v.time);
		return;
	}
	public static void Read(Packet ins, out SBrabevik v)
	{
		v = new SBrabevik();
		v.id = ins.ReadInt();
		v.time = ins.ReadLong();
	}
}
public class mapBrabevik : System.Collections.Generic.Dictionary<int, SBrabevik>
{
	public mapBrabevik() { }
	public static void Write( Packet os, mapBrabevik v)
	{
		os.WriteInt(v.Count);
		foreach( System.Collections.Generic.KeyValuePair<int, SBrabevik> kv in v)
		{
			os.WriteInt(kv.Key);
			SBrabevik.Write(os, kv.Value);
		}
		return;
	}
	public static void Read(Packet ins, out mapBrabevik v)
	{
		v = new mapBrabevik();
		int size0 = ins.ReadInt();
		for( int i_map0 = 0; i_map0 < size0; i_map0++)
		{
			int k0;
			k0 = ins.ReadInt();
			SBrabevik t0;
			SBrabevik.Read(ins, out t0);
			v.Add(k0, t0);
		}
	}
}
public class SPlayerBrabevik
{
	public int id;
	public long startTime;
	public long endTime;
	/// <summary>
	/// The constructor does not create this map, so it stays null until it is assigned or read.
	/// </summary>
	public mapBrabevik playernomicsMap;
	public SPlayerBrabevik() { id = 0;startTime=0; endTime=0;}
	public static void Write( Packet os, SPlayerBrabevik v)
	{
		os.WriteInt(v.id);
		os.WriteLong(v.startTime);
		os.WriteLong(v.endTime);
		// The nested map's count and entries follow the two times directly, with no length marker
		// of their own beyond that count.
		mapBrabevik.Write(os, v.playernomicsMap);
		return;
	}
	public static void Read(Packet ins, out SPlayerBrabevik v)
	{
		v = new SPlayerBrabevik();
		v.id = ins.ReadInt();
		v.startTime = ins.ReadLong();
		v.endTime = ins.ReadLong();
		mapBrabevik.Read(ins, out v.playernomicsMap);
	}
}
public class EActivityReward
{
	public const int eActivityReward_itemID = 0;
	public const int eActivityReward_coin = 1;
	public const int eActivityReward_gold = 2;
	public const int eActivityReward_fp = 3;
	public const int eActivityReward_Crystal = 4;
	private int _value;
	public EActivityReward () { _value = 0; }
	/// <summary>
	/// Any int is accepted; the constants 0 to 4 are not enforced.
	/// </summary>
	public EActivityReward (int v) { _value=v; }
	public static void Write( Packet ins, EActivityReward v) { ins.WriteInt(v._value); return; }
	public static void Read( Packet os, out EActivityReward v) { v = new EActivityReward(); v._value = os.ReadInt(); return; }
	public int Get() { return _value; }
	public void  Set(int v) { _value = v; }
	public string GetString() { return _value.ToString(); }
}
public class SAccountActivity
{
	public long accountID;
	public int activityID;
    public string activityTitle = string.Empty;
    public string activityContent = string.Empty;
	public long beginTime;
	public long endTime;
	public int levelLimit;
    public string sendItem = string.Empty;
	public bool bIsGet;
	/// <summary>
	/// The three string fields default to empty rather than null, and beginTime, endTime and
	/// levelLimit keep their zero defaults.
	/// </summary>
	public SAccountActivity() { accountID = 0; activityID = 0; bIsGet = false; }
	/// <summary>
	/// Layout: long, int, string, string, long, long, int, string, bool. The three strings sit at
	/// separate positions, so their order matters as much as the order of the numbers.
	/// </summary>
	public static void Write( Packet os, SAccountActivity v)
	{
		os.WriteLong(v.accountID);
		os.WriteInt(v.activityID);
		os.WriteString(v.activityTitle);
		os.WriteString(v.activityContent);
		os.WriteLong(v.beginTime);
		os.WriteLong(v.endTime);
		os.WriteInt(v.levelLimit);
		os.WriteString(v.sendItem);
		os.WriteBool(v.bIsGet);
		return;
	}
	public static void Read(Packet ins, out SAccountActivity v)
	{
		v = new SAccountActivity();
		v.accountID = ins.ReadLong();
		v.activityID = ins.ReadInt();
		v.activityTitle = ins.ReadString();
		v.activityContent = ins.ReadString();
		v.beginTime = ins.ReadLong();
		v.endTime = ins.ReadLong();
		v.levelLimit = ins.ReadInt();
		v.sendItem = ins.ReadString();
		v.bIsGet = ins.ReadBool();
	}
}
public class mapSAccountActivity : System.Collections.Generic.Dictionary<long, SAccountActivity>
{
	public mapSAccountActivity() { }
	public static void Write( Packet os, mapSAccountActivity v)
	{
		os.WriteInt(v.Count);
		foreach( System.Collections.Generic.KeyValuePair<long, SAccountActivity> kv in v)
		{
			// Keys are longs and are written separately from the accountID inside each value.
			os.WriteLong(kv.Key);
			SAccountActivity.Write(os, kv.Value);
		}
		return;
	}
	public static void Read(Packet ins, out mapSAccountActivity v)
	{
		v = new mapSAccountActivity();
		int size0 = ins.ReadInt();
		for( int i_map0 = 0; i_map0 < size0; i_map0++)
		{
			long k0;
			k0 = ins.ReadLong();
			SAccountActivity t0;
			SAccountActivity.Read(ins, out t0);
			v.Add(k0, t0);
		}
	}
}
public class SEventIDs
{
	public int pveEventID;
	public int bossEventID;
	public int pvpEventID;
	public SEventIDs() { pveEventID = 0;bossEventID=0; pvpEventID = 0;}
	/// <summary>
	/// The three IDs are always written in the order pve, boss, pvp, and Read assigns them in that
	/// same order.
	/// </summary>
	public static void Write( Packet os, SEventIDs v)
	{
		os.WriteInt(v.pveEventID);
		os.WriteInt(v.bossEventID);
		os.WriteInt(v.pvpEventID);
		return;
	}
	public static void Read(Packet ins, out SEventIDs v)
	{
		v = new SEventIDs();
		v.pveEventID = ins.ReadInt();
		v.bossEventID = ins.ReadInt();
		v.pvpEventID = ins.ReadInt();
	}
}
public class EEquipmentType
{
	public const int eEquipmentType_Invalid = 0;
	public const int eEquipmentType_Weapon = 1;
	public const int eEquipmentType_Necklace = 2;
	public const int eEquipmentType_Armor = 3;
	public const int eEquipmentType_Ring = 4;
	private int _value;
	/// <summary>
	/// The default of 0 equals eEquipmentType_Invalid.
	/// </summary>
	public EEquipmentType () { _value = 0; }
	public EEquipmentType (int v) { _value=v; }
	public static void Write( Packet ins, EEquipmentType v) { ins.WriteInt(v._value); return; }
	public static void Read( Packet os, out EEquipmentType v) { v = new EEquipmentType(); v._value = os.ReadInt(); return; }
	public int Get() { return _value; }
	public void  Set(int v) { _value = v; }
	public string GetString() { return _value.ToString(); }
}
public class SEquipmentPrototype
{
	public int ID;
    public int Element;
    public int Rarity;
    public ECardType Type;
    public int Level;
    public float HP;
    public float ATK;
    public float DEF;
	public vectorInt SkillIDVec;
	public mapIntInt MaterialIDMap;
    public int NextLevel;
    public int IsSucceed;
    public int NeedMoney;
	public EEquipmentType EquipType;
	public ECardStarType StarType;
	public string EquipName = string.Empty;
	public string Bundlename = string.Empty;
	/// <summary>
	/// Only ID is set here. The enum-wrapper and collection fields stay null until they are
	/// assigned or read.
	/// </summary>
	public SEquipmentPrototype() { ID = 0;}
	public static void Write( Packet os, SEquipmentPrototype v)
	{
		os.WriteInt(v.ID);
		// EquipName and Bundlename are written right after ID, not in declaration order. Read
		// follows this wire order, so moving a field declaration does not change the format, but
		// moving a line here does.
		os.WriteString(v.EquipName);
		os.WriteString(v.Bundlename);
		os.WriteInt(v.Element);
		os.WriteInt(v.Rarity);
		ECardType.Write(os, v.Type);
		os.WriteInt(v.Level);
		// Stats are written as floats, not ints, so the reader must use ReadFloat at these three
		// positions.
		os.WriteFloat(v.HP);
		os.WriteFloat(v.ATK);
		os.WriteFloat(v.DEF);
		// The skill list and the material map are nested count-prefixed collections written
		// between the stats and NextLevel.
		vectorInt.Write(os, v.SkillIDVec);
		mapIntInt.Write(os, v.MaterialIDMap);
		os.WriteInt(v.NextLevel);
		os.WriteInt(v.IsSucceed);
		os.WriteInt(v.NeedMoney);
		// The two enum wrappers close the record, and each is written as a single int.
		EEquipmentType.Write(os, v.EquipType);
		ECardStarType.Write(os, v.StarType);
		return;
	}
	public static void Read(Packet ins, out SEquipmentPrototype v)
	{
		v = new SEquipmentPrototype();
		v.ID = ins.ReadInt();
		v.EquipName = ins.ReadString();
		v.Bundlename = ins.ReadString();
		v.Element = ins.ReadInt();
		v.Rarity = ins.ReadInt();
		ECardType.Read(ins, out v.Type);
		v.Level = ins.ReadInt();
		v.HP = ins.ReadFloat();
		v.ATK = ins.ReadFloat();
		v.DEF = ins.ReadFloat();
		vectorInt.Read(ins, out v.SkillIDVec);
		mapIntInt.Read(ins, out v.MaterialIDMap);
		v.NextLevel = ins.ReadInt();
		v.IsSucceed = ins.ReadInt();
		v.NeedMoney = ins.ReadInt();
		EEquipmentType.Read(ins, out v.EquipType);
		ECardStarType.Read(ins, out v.StarType);
	}
}
public class ELeaderboardType
{
	public const int eLeaderboardType_Top = 0;
	public const int eLeaderboardType_Near = 1;
    private int _value;
    /// <summary>
    /// The default of 0 equals eLeaderboardType_Top.
    /// </summary>
    public ELeaderboardType() { _value = 0; }
	public ELeaderboardType(int v) { _value = v; }
	public static void Write(Packet ins, ELeaderboardType v) { ins.WriteInt(v._value); return; }
	public static void Read(Packet os, out ELeaderboardType v) { v = new ELeaderboardType(); v._value = os.ReadInt(); return; }
	public int Get() { return _value; }
	public void Set(int v) { _value = v; }
	public string GetString() { return _value.ToString(); }
}
public class SDayPveData
{
	public int attackCount;
	public int buyCount;
	/// <summary>
	/// Both counters start at zero, and Write always emits both of them.
	/// </summary>
	public SDayPveData() { attackCount = 0;buyCount=0; }
	public static void Write( Packet os, SDayPveData v)
	{
		os.WriteInt(v.attackCount);
		os.WriteInt(v.buyCount);
		return;
	}
	public static void Read(Packet ins, out SDayPveData v)
	{
		v = new SDayPveData();
		v.attackCount = ins.ReadInt();
		v.buyCount = ins.ReadInt();
	}
}
public class DayPveDataMap : System.Collections.Generic.Dictionary<int, SDayPveData>
{
	public DayPveDataMap() { }
	public static void Write( Packet os, DayPveDataMap v)
	{
		os.WriteInt(v.Count);
		foreach( System.Collections.Generic.KeyValuePair<int, SDayPveData> kv in v)
		{
			os.WriteInt(kv.Key);
			SDayPveData.Write(os, kv.Value);
		}
		return;
	}
	public static void Read(Packet ins, out DayPveDataMap v)
	{
		v = new DayPveDataMap();
		int size0 = ins.ReadInt();
		for( int i_map0 = 0; i_map0 < size0; i_map0++)
		{
			int k0;
			k0 = ins.ReadInt();
			SDayPveData t0;
			SDayPveData.Read(ins, out t0);
			// As with the other maps, a repeated key in the stream makes Add throw.
			v.Add(k0, t0);
		}
	}
}
public class SPveMapCount
{
	public int resetTime;
	public DayPveDataMap dayPveMap;
	/// <summary>
	/// dayPveMap is not created here, so it stays null until it is assigned or read.
	/// </summary>
	public SPveMapCount() { resetTime = 0; }
	public static void Write( Packet os, SPveMapCount v)
	{
		// The reset value is written as a 32-bit int, unlike the long time fields in other
		// records.
		os.WriteInt(v.resetTime);
		DayPveDataMap.Write(os, v.dayPveMap);
		return;
	}
	public static void Read(Packet ins, out SPveMapCount v)
	{
		v = new SPveMapCount();
		v.resetTime = ins.ReadInt();
		DayPveDataMap.Read(ins, out v.dayPveMap);
	}
}
public class SLostShopInfo
{
	public int ID;
	public int Type;
	public int ItemID;
	public int Count;
	public int Honor;
    public int Unlock;
	/// <summary>
	/// Only ID is set explicitly; the other ints default to zero.
	/// </summary>
	public SLostShopInfo() { ID = 0; }
	/// <summary>
	/// Writes six ints in the order ID, Type, ItemID, Count, Honor, Unlock.
	/// </summary>
	public static void Write( Packet os, SLostShopInfo v)
	{
		os.WriteInt(v.ID);
		os.WriteInt(v.Type);
		os.WriteInt(v.ItemID);
		os.WriteInt(v.Count);
		os.WriteInt(v.Honor);
        os.WriteInt(v.Unlock);
        return;
	}
	public static void Read(Packet ins, out SLostShopInfo v)
	{
		v = new SLostShopInfo();
		v.ID = ins.ReadInt();
		v.Type = ins.ReadInt();
		v.ItemID = ins.ReadInt();
		v.Count = ins.ReadInt();
		v.Honor = ins.ReadInt();
        v.Unlock = ins.ReadInt();
    }
}
public class SLostShopForSave
{
	/// <summary>
	/// The ID is unsigned 64-bit and is written with WriteUint64, not WriteLong.
	/// </summary>
	public ulong ID;
	public vectorInt lostShopList;
	/// <summary>
	/// lostShopList stays null until it is assigned or read.
	/// </summary>
	public SLostShopForSave() { }
	public static void Write( Packet os, SLostShopForSave v)
	{
		os.WriteUint64(v.ID);
		vectorInt.Write(os, v.lostShopList);
		return;
	}
	public static void Read(Packet ins, out SLostShopForSave v)
	{
		v = new SLostShopForSave();
		v.ID = ins.ReadUint64();
		vectorInt.Read(ins, out v.lostShopList);
	}
}
public class SRefreshLostShop
{
	public int Times;
	public int Gold;
	/// <summary>
	/// With an empty constructor, Times and Gold start at zero.
	/// </summary>
	public SRefreshLostShop() { }
	public static void Write( Packet os, SRefreshLostShop v)
	{
		os.WriteInt(v.Times);
		os.WriteInt(v.Gold);
		return;
	}
	public static void Read(Packet ins, out SRefreshLostShop v)
	{
		v = new SRefreshLostShop();
		v.Times = ins.ReadInt();
		v.Gold = ins.ReadInt();
	}
}
public class EItemFlag
{
	public const int eItemFlag_Die = 1;
	private int _value;
	/// <summary>
	/// The default of 0 matches none of the named constants; eItemFlag_Die is 1.
	/// </summary>
	public EItemFlag () { _value = 0; }
	public EItemFlag (int v) { _value=v; }
	public static void Write( Packet ins, EItemFlag v) { ins.WriteInt(v._value); return; }
	public static void Read( Packet os, out EItemFlag v) { v = new EItemFlag(); v._value = os.ReadInt(); return; }
	public int Get() { return _value; }
	public void  Set(int v) { _value = v; }
	public string GetString() { return _value.ToString(); }
}
public class SLostIslandData
{
	public int curMapLevel;
	public int resetNum;
	public ItemInfoMap itemInfoMap;
	/// <summary>
	/// itemInfoMap is not created here and stays null until it is assigned or read.
	/// </summary>
	public SLostIslandData() { curMapLevel = 0; resetNum = 0; }
	public static void Write( Packet os, SLostIslandData v)
	{
		os.WriteInt(v.curMapLevel);
		os.WriteInt(v.resetNum);
		// The item map is nested after the two ints and uses ItemInfoMap's own layout.
		ItemInfoMap.Write(os, v.itemInfoMap);
		return;
	}
	public static void Read(Packet ins, out SLostIslandData v)
	{
		v = new SLostIslandData();
		v.curMapLevel = ins.ReadInt();
		v.resetNum = ins.ReadInt();
		ItemInfoMap.Read(ins, out v.itemInfoMap);
	}
}
public class SVIPShopInfo
{
	public int ID;
	public int Type;
	public int ItemID;
	public int Count;
    public int Gold;
    public int VipLevelLimit;
    public int Unlock;
	public SVIPShopInfo() { ID = 0; }
	/// <summary>
	/// Writes seven ints: ID, Type, ItemID, Count, Gold, VipLevelLimit, Unlock. This differs from
	/// SLostShopInfo by Gold in Honor's place and the extra VipLevelLimit, so the two records are
	/// not interchangeable on the wire.
	/// </summary>
	public static void Write( Packet os, SVIPShopInfo v)
	{
		os.WriteInt(v.ID);
		os.WriteInt(v.Type);
		os.WriteInt(v.ItemID);
		os.WriteInt(v.Count);
        os.WriteInt(v.Gold);
        os.WriteInt(v.VipLevelLimit);
        os.WriteInt(v.Unlock);

        return;
	}
	public static void Read(Packet ins, out SVIPShopInfo v)
	{
		v = new SVIPShopInfo();
		v.ID = ins.ReadInt();
		v.Type = ins.ReadInt();
		v.ItemID = ins.ReadInt();
		v.Count = ins.ReadInt();
        v.Gold = ins.ReadInt();
        v.VipLevelLimit = ins.ReadInt();
        v.Unlock = ins.ReadInt();
	}
}
public class SVIPShopForSave
{
	public ulong ID;
	public vectorInt VIPShopList;
	public SVIPShopForSave() { }
	public static void Write( Packet os, SVIPShopForSave v)
	{
		// Unsigned 64-bit ID followed by a count-prefixed int list, the same shape as
		// SLostShopForSave.
		os.WriteUint64(v.ID);
		vectorInt.Write(os, v.VIPShopList);
		return;
	}
	public static void Read(Packet ins, out SVIPShopForSave v)
	{
		v = new SVIPShopForSave();
		v.ID = ins.ReadUint64();
		vectorInt.Read(ins, out v.VIPShopList);
	}
}
public class SRefreshVIPShop
{
	public int Times;
	public int Gold;
	public SRefreshVIPShop() { }
	public static void Write( Packet os, SRefreshVIPShop v)
	{
		// Two ints, Times then Gold, the same layout as SRefreshLostShop.
		os.WriteInt(v.Times);
		os.WriteInt(v.Gold);
		return;
	}
	public static void Read(Packet ins, out SRefreshVIPShop v)
	{
		v = new SRefreshVIPShop();
		v.Times = ins.ReadInt();
		v.Gold = ins.ReadInt();
	}
}
public class SLostShopData
{
	public vectorInt lostShopList;
    public int lostShopState;
    public int lostShopUnlock;
    public ulong lostShopRefreshTime;
	public int lostShopRefreshNum;
    public vectorInt lostShopType;

    /// <summary>
    /// State and refresh values start at zero and lostShopUnlock starts at 4. Read overwrites all
    /// of them from the stream. Both lists stay null until they are assigned or read.
    /// </summary>
    public SLostShopData() { 
        lostShopState = 0;
        lostShopUnlock = 4;
        lostShopRefreshTime = 0;
        lostShopRefreshNum = 0;
    }
	public static void Write( Packet os, SLostShopData v)
	{
		// The shop list leads the record, before any scalar field, and lostShopType closes it.
		vectorInt.Write(os, v.lostShopList);
		os.WriteInt(v.lostShopState);
        os.WriteInt(v.lostShopUnlock);
        // The refresh time is unsigned 64-bit and is read back with ReadUint64 at the same
        // position.
        os.WriteUint64(v.lostShopRefreshTime);

        os.WriteInt(v.lostShopRefreshNum);
		vectorInt.Write(os, v.lostShopType);
		return;
	}
	public static void Read(Packet ins, out SLostShopData v)
	{
		v = new SLostShopData();
		vectorInt.Read(ins, out v.lostShopList);
		v.lostShopState = ins.ReadInt();
        v.lostShopUnlock = ins.ReadInt();
        v.lostShopRefreshTime = ins.ReadUint64();

		v.lostShopRefreshNum = ins.ReadInt();
		vectorInt.Read(ins, out v.lostShopType);
	}
}
public class SVipShopData
{
	public vectorInt vipShopList;
	public int vipShopState;
    public int vipShopUnlock;
    public ulong vipShopRefreshTime;
	public int vipShopRefreshNum;
    public vectorInt vipShopType;
	/// <summary>
	/// The defaults match SLostShopData: zero for state, refresh time and refresh count, and 4 for
	/// unlock. Both lists stay null.
	/// </summary>
	public SVipShopData() { 
        vipShopState = 0;
        vipShopUnlock = 4;
        vipShopRefreshTime = 0;
		vipShopRefreshNum = 0;
	}
	/// <summary>
	/// The layout is identical to SLostShopData.Write: int list, int, int, unsigned 64-bit, int,
	/// int list. Both shop states therefore share one wire shape.
	/// </summary>
	public static void Write( Packet os, SVipShopData v)
	{
		vectorInt.Write(os, v.vipShopList);
		os.WriteInt(v.vipShopState);
        os.WriteInt(v.vipShopUnlock);
        os.WriteUint64(v.vipShopRefreshTime);

        os.WriteInt(v.vipShopRefreshNum);
		vectorInt.Write(os, v.vipShopType);
    }
	public static void Read(Packet ins, out SVipShopData v)
	{
		v = new SVipShopData();
		// Read in the same order as Write, starting with the shop list and ending with
		// vipShopType.
		vectorInt.Read(ins, out v.vipShopList);
		v.vipShopState = ins.ReadInt();
        v.vipShopUnlock = ins.ReadInt();
        v.vipShopRefreshTime = ins.ReadUint64();

		v.vipShopRefreshNum = ins.ReadInt();
		vectorInt.Read(ins, out v.vipShopType);
	}
}
