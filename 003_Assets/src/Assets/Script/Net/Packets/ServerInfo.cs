/*
 * Defines how card, item, shop, collection and friend records are laid out when sent through
 * Packet. Each record class pairs a static Write with a static Read. Write appends the record's
 * fields to a Packet in a fixed order. Read creates a new instance and fills it by consuming the
 * same fields in the same order. List and map classes write a count and then their elements,
 * passing each element to its record's Write or Read, so records nest inside one another. Each
 * Write and Read pair must stay mirrored: a field added, removed or moved in one must change in
 * the other, or every later field in the packet is misread.
 */
using System;
using System.Collections;
using System.Collections.Generic;


/// <summary>
/// Static description of a card: stats, model and skin references, skills and the cards and stones
/// used to evolve it. It has no behaviour beyond being filled by Read or sent by Write.
/// </summary>
public class SCardPrototype
{
	public int ID;
	public int ModelID;
	public int SkinID;
	public int Element;
		public int Rarity;
	public ECardType Type;
	public int HP;
	public int ATK;
	public int DEF;
	public float Size;
	public float ATKDuration;
	public float MovementSpeed;
	public vectorInt SkillIDVec;
	public int EvolveType;
	public int EvolveID;
	public int EvolveNum;
		public int MonsterType;
	public int EvolveCard1;
	public int EvolveCard2;
	public int EvolveCard3;
	/// <summary>
	/// Strings start as empty rather than null, so a freshly built prototype can be written without
	/// first setting its name or bundle.
	/// </summary>
	public string CardName = string.Empty;
	public ECardStarType starType;
	public int primitiveID;
	public string BundleName = string.Empty;
	public int EvolveStone1;
	public int EvolveStone1Num;
	public int EvolveStone2;
	public int EvolveStone2Num;
	public int EvolveStone3;
	public int EvolveStone3Num;
	/// <summary>
	/// Sets only ID and primitiveID, which already default to 0 as fields. SkillIDVec stays null
	/// until Read fills it or a caller assigns it.
	/// </summary>
	public SCardPrototype()
	{
		ID = 0;
		primitiveID = 0;
	}
	/// <summary>
	/// The wire order is not the declaration order: CardName and BundleName follow ID directly, and
	/// Rarity precedes the type. The sequence below is what Read depends on, not the layout of the
	/// fields above.
	/// </summary>
	public static void Write(Packet os, SCardPrototype v)
	{
		os.WriteInt(v.ID);
		os.WriteString(v.CardName);
		os.WriteString(v.BundleName);
		os.WriteInt(v.ModelID);
		os.WriteInt(v.SkinID);
		os.WriteInt(v.Element);
				os.WriteInt(v.Rarity);
		// Enum-like fields are encoded by their own Write methods rather than as plain ints here,
		// so their wire form is whatever those methods produce.
		ECardType.Write(os, v.Type);
		os.WriteInt(v.HP);
		os.WriteInt(v.ATK);
		os.WriteInt(v.DEF);
		os.WriteFloat(v.Size);
		os.WriteFloat(v.ATKDuration);
		os.WriteFloat(v.MovementSpeed);
		vectorInt.Write(os, v.SkillIDVec);
		os.WriteInt(v.EvolveType);
		os.WriteInt(v.EvolveID);
		os.WriteInt(v.EvolveNum);
				os.WriteInt(v.MonsterType);
		os.WriteInt(v.EvolveCard1);
		os.WriteInt(v.EvolveCard2);
		os.WriteInt(v.EvolveCard3);
		ECardStarType.Write(os, v.starType);
		os.WriteInt(v.primitiveID);
		os.WriteInt(v.EvolveStone1);
		os.WriteInt(v.EvolveStone1Num);
		os.WriteInt(v.EvolveStone2);
		os.WriteInt(v.EvolveStone2Num);
		os.WriteInt(v.EvolveStone3);
		os.WriteInt(v.EvolveStone3Num);
	}
	/// <summary>
	/// Always replaces v with a new object, so nothing from a previous instance carries over. Each
	/// assignment consumes the next value in the packet, matching Write step by step.
	/// </summary>
	public static void Read(Packet ins, out SCardPrototype v)
	{
		v = new SCardPrototype();
		v.ID = ins.ReadInt();
		v.CardName = ins.ReadString();
		v.BundleName = ins.ReadString();
		v.ModelID = ins.ReadInt();
		v.SkinID = ins.ReadInt();
		v.Element = ins.ReadInt();
				v.Rarity = ins.ReadInt();
		// Passing a field of the new object as out lets the nested Read create and store the value
		// in place.
		ECardType.Read(ins, out v.Type);
		v.HP = ins.ReadInt();
		v.ATK = ins.ReadInt();
		v.DEF = ins.ReadInt();
		v.Size = ins.ReadFloat();
		v.ATKDuration = ins.ReadFloat();
		v.MovementSpeed = ins.ReadFloat();
		vectorInt.Read(ins, out v.SkillIDVec);
		v.EvolveType = ins.ReadInt();
		v.EvolveID = ins.ReadInt();
		v.EvolveNum = ins.ReadInt();
				v.MonsterType = ins.ReadInt();
		v.EvolveCard1 = ins.ReadInt();
		v.EvolveCard2 = ins.ReadInt();
		v.EvolveCard3 = ins.ReadInt();
		ECardStarType.Read(ins, out v.starType);
		v.primitiveID = ins.ReadInt();
		v.EvolveStone1 = ins.ReadInt();
		v.EvolveStone1Num = ins.ReadInt();
		v.EvolveStone2 = ins.ReadInt();
		v.EvolveStone2Num = ins.ReadInt();
		v.EvolveStone3 = ins.ReadInt();
		v.EvolveStone3Num = ins.ReadInt();
	}
};
/// <summary>
/// Int-backed wrapper whose constants name item categories. Only _value is stored and sent, so a
/// value outside the constants survives a round trip unchanged.
/// </summary>
public class SItemType
{
	public const int SITEMTYPE_NULL = 0;
	public const int SITEMTYPE_Card = 1;
	public const int SITEMTYPE_DevilFruit = 2;
	public const int SITEMTYPE_Energy = 3;
	public const int SITEMTYPE_CardTicket = 4;
	public const int SITEMTYPE_BossChest = 5;
	public const int SITEMTYPE_Shop = 6;
	public const int SITEMTYPE_BossEnergy = 7;
	public const int SITEMTYPE_PvPTicket = 8;
		public const int SITEMTYPE_Gold = 9;
	public const int SITEMTYPE_ReviveTicket = 10;
	public const int SITEMTYPE_Material = 11;
	public const int SITEMTYPE_Equipment = 12;
	public const int SITEMTYPE_Split = 13;
	public const int SITEMTYPE_MagicStone = 14;
	public const int SITEMTYPE_FastEndCard = 15;
	public const int SITEMTYPE_Money = 16;
	public const int SITEMTYPE_SplitMaterial = 17;
	public const int SITEMTYPE_SplitCard = 18;
	/// <summary>
	/// One past the last category (18). This bounds the range rather than naming a category.
	/// </summary>
	public const int SITEMTYPE_MAX = 19;
	private int _value;
	public SItemType()
	{
		_value = 0;
	}
	public SItemType(int v)
	{
		_value = v;
	}
	public static void Write(Packet ins, SItemType v)
	{
		ins.WriteInt(v._value);
	}
	public static void Read(Packet os, out SItemType v)
	{
		v = new SItemType();
		v._value = os.ReadInt();
	}
	public int Get()
	{
		return _value;
	}
	/// <summary>
	/// No range check: any int, including negative ones or values of SITEMTYPE_MAX and above, is
	/// accepted.
	/// </summary>
	public void Set(int v)
	{
		_value = v;
	}
	/// <summary>
	/// Returns the number, not a name: a wrapper holding SITEMTYPE_Gold yields "9".
	/// </summary>
	public string GetString()
	{
		return _value.ToString();
	}
};
/// <summary>
/// Static description of an item: display text, price, trade and level rules, stacking, type and
/// merge IDs.
/// </summary>
public class SItemPrototype
{
	public int ID;
	public int rarity;
	public string Name = string.Empty;
	public string PicID = string.Empty;
	public string Des = string.Empty;
	public string Tips = string.Empty;
	public int CoinSell;
	public bool CanTransaction;
	public int Accumulation;
	public int LevelRequirement;
	public int PvPLevelRequirement;
	public int Type;
	public int EquipPoint;
	public int MaxCount;
	public float FloatParam;
	public int IntParam;
	public vectorInt MergeIDVec;
	public int Contribution;

	public SItemPrototype()
	{
		ID = 0;
		rarity = 0;
		IntParam = 0;
	}
	/// <summary>
	/// Tips is declared next to Des but is written near the end, after MergeIDVec. Read must keep
	/// that position.
	/// </summary>
	public static void Write(Packet os, SItemPrototype v)
	{
		os.WriteInt(v.ID);
		os.WriteString(v.Name);
		os.WriteString(v.PicID);
		os.WriteInt(v.rarity);
		os.WriteString(v.Des);
		os.WriteInt(v.CoinSell);
		// The only bool in the record, sent through WriteBool, so its encoded size is whatever
		// Packet uses for bools.
		os.WriteBool(v.CanTransaction);
				os.WriteInt(v.Accumulation);
		os.WriteInt(v.LevelRequirement);
		os.WriteInt(v.PvPLevelRequirement);
		os.WriteInt(v.Type);
		os.WriteInt(v.EquipPoint);
		os.WriteInt(v.MaxCount);
		os.WriteFloat(v.FloatParam);
		os.WriteInt(v.IntParam);
		vectorInt.Write(os, v.MergeIDVec);
		os.WriteString(v.Tips);
		os.WriteInt(v.Contribution);
	}
	/// <summary>
	/// Mirrors Write field for field. Defaults set by the constructor are overwritten by whatever
	/// the packet holds.
	/// </summary>
	public static void Read(Packet ins, out SItemPrototype v)
	{
		v = new SItemPrototype();
		v.ID = ins.ReadInt();
		v.Name = ins.ReadString();
		v.PicID = ins.ReadString();
		v.rarity = ins.ReadInt();
		v.Des = ins.ReadString();
		v.CoinSell = ins.ReadInt();
		v.CanTransaction = ins.ReadBool();
				v.Accumulation = ins.ReadInt();
		v.LevelRequirement = ins.ReadInt();
		v.PvPLevelRequirement = ins.ReadInt();
		v.Type = ins.ReadInt();
		v.EquipPoint = ins.ReadInt();
		v.MaxCount = ins.ReadInt();
		v.FloatParam = ins.ReadFloat();
		v.IntParam = ins.ReadInt();
		vectorInt.Read(ins, out v.MergeIDVec);
		v.Tips = ins.ReadString();
		v.Contribution = ins.ReadInt();
	}
};
/// <summary>
/// Three-part item identity: two ushort parts and an int serial, sent in that order. The
/// constructor zeroes all three.
/// </summary>
public class ItemGuid
{
	public ushort worldID;
	public ushort gameID;
	public int serialID;
	public ItemGuid()
	{
		worldID = 0;
		gameID = 0;
		serialID = 0;
	}
	public static void Write(Packet os, ItemGuid v)
	{
		os.WriteUshort(v.worldID);
		os.WriteUshort(v.gameID);
		os.WriteInt(v.serialID);
	}
	public static void Read(Packet ins, out ItemGuid v)
	{
		v = new ItemGuid();
		v.worldID = ins.ReadUshort();
		v.gameID = ins.ReadUshort();
		v.serialID = ins.ReadInt();
	}
};
/// <summary>
/// Int-backed wrapper naming attribute kinds from 0 to 15, with SITEMATTR_MAX = 16 as the bound.
/// Like SItemType, Set and Read accept any int without checking it.
/// </summary>
public class SItemAttribTypeEnum
{
	public const int SITEMATTR_NULL = 0;
	public const int SITEMATTR_HP = 1;
	public const int SITEMATTR_ATK = 2;
	public const int SITEMATTR_DEF = 3;
	public const int SITEMATTR_EXP = 4;
	public const int SITEMATTR_MAXEXP = 5;
	public const int SITEMATTR_MAXLEVEL = 6;
	public const int SITEMATTR_PVPCOOLDOWNTIME = 7;
	public const int SITEMATTR_BaseHP = 8;
	public const int SITEMATTR_BaseATK = 9;
	public const int SITEMATTR_BaseDEF = 10;
	public const int SITEMATTR_HPRate = 11;
	public const int SITEMATTR_ATKRate = 12;
	public const int SITEMATTR_DEFRate = 13;
	public const int SITEMATTR_LostIslandTime = 14;
	public const int SITEMATTR_AdvanceLevel = 15;
	public const int SITEMATTR_MAX = 16;
	private int _value;
	public SItemAttribTypeEnum()
	{
		_value = 0;
	}
	public SItemAttribTypeEnum(int v)
	{
		_value = v;
	}
	public static void Write(Packet ins, SItemAttribTypeEnum v)
	{
		ins.WriteInt(v._value);
	}
	public static void Read(Packet os, out SItemAttribTypeEnum v)
	{
		v = new SItemAttribTypeEnum();
		v._value = os.ReadInt();
	}
	public int Get()
	{
		return _value;
	}
	public void Set(int v)
	{
		_value = v;
	}
	public string GetString()
	{
		return _value.ToString();
	}
};
/// <summary>
/// A single attribute as an id and value pair.
/// </summary>
public class SItemAttributeInfo
{
	/// <summary>
	/// Stored and sent as a byte, so only ids from 0 to 255 can be represented.
	/// </summary>
	public byte attrID;
	public uint attrVal;
	public SItemAttributeInfo()
	{
		attrID = 0;
		attrVal = 0;
	}
	public static void Write(Packet os, SItemAttributeInfo v)
	{
		os.WriteByte(v.attrID);
		os.WriteUint(v.attrVal);
	}
	public static void Read(Packet ins, out SItemAttributeInfo v)
	{
		v = new SItemAttributeInfo();
		v.attrID = ins.ReadByte();
		v.attrVal = ins.ReadUint();
	}
};
/// <summary>
/// Untyped ArrayList whose elements are expected to be SItemAttributeInfo. Add does not enforce
/// this.
/// </summary>
public class vectorSItemAttributeInfos : ArrayList
{
	public static void Write(Packet os, vectorSItemAttributeInfos v)
	{
		// The count goes first so Read knows how many elements follow. An empty list writes just
		// 0.
		os.WriteInt(v.Count);
		// The typed foreach casts every element, so an element of another type throws
		// InvalidCastException during Write. A null v throws when Count is read.
		foreach (SItemAttributeInfo val in v)
		{
			SItemAttributeInfo.Write(os, val);
		}
	}
	public static void Read(Packet ins, out vectorSItemAttributeInfos v)
	{
		v = new vectorSItemAttributeInfos();
		// The loop runs s times. A count of 0 or a negative count yields an empty list and reads
		// nothing further.
		int s = ins.ReadInt();
		for (int i = 0; i < s; ++i)
		{
			SItemAttributeInfo val;
			SItemAttributeInfo.Read(ins, out val);
			v.Add(val);
		}
	}
};
public class SItemSkillInfo
{
	public int skillID;
	public long cooldownTime;
	public SItemSkillInfo()
	{
		skillID = 0;
		cooldownTime = 0;
	}
	public static void Write(Packet os, SItemSkillInfo v)
	{
		os.WriteInt(v.skillID);
		os.WriteLong(v.cooldownTime);
	}
	public static void Read(Packet ins, out SItemSkillInfo v)
	{
		v = new SItemSkillInfo();
		v.skillID = ins.ReadInt();
		v.cooldownTime = ins.ReadLong();
	}
};
/// <summary>
/// Map keyed by int holding per-skill info. Each entry is written as its key followed by the
/// skill's id and long cooldown.
/// </summary>
public class ItemSkillInfoMap : Dictionary<int, SItemSkillInfo>
{
	public static void Write(Packet os, ItemSkillInfoMap v)
	{
		// Entries follow the dictionary's enumeration order. Read rebuilds the map by key, so that
		// order has no effect on the result.
		os.WriteInt(v.Count);
		foreach (KeyValuePair<int, SItemSkillInfo> pair in v)
		{
			os.WriteInt(pair.Key);
			SItemSkillInfo.Write(os, pair.Value);
		}
	}
	public static void Read(Packet ins, out ItemSkillInfoMap v)
	{
		v = new ItemSkillInfoMap();
		int s = ins.ReadInt();
		for (int i = 0; i < s; ++i)
		{
			int key = ins.ReadInt();
			SItemSkillInfo val;
			SItemSkillInfo.Read(ins, out val);
			// Dictionary.Add throws ArgumentException if the packet repeats a key, so a stream
			// with duplicate keys fails partway through reading.
			v.Add(key, val);
		}
	}
};
/// <summary>
/// An equipment slot entry. It defaults to level 1, but Read overwrites both fields.
/// </summary>
public class SCardEquipInfo
{
	public int equipID;
	public int equipLevel;
	public SCardEquipInfo()
	{
		equipID = 0;
		equipLevel = 1;
	}
	public static void Write(Packet os, SCardEquipInfo v)
	{
		os.WriteInt(v.equipID);
		os.WriteInt(v.equipLevel);
	}
	public static void Read(Packet ins, out SCardEquipInfo v)
	{
		v = new SCardEquipInfo();
		v.equipID = ins.ReadInt();
		v.equipLevel = ins.ReadInt();
	}
};
public class CardEquipMap : Dictionary<int, SCardEquipInfo>
{
	public static void Write(Packet os, CardEquipMap v)
	{
		os.WriteInt(v.Count);
		foreach (KeyValuePair<int, SCardEquipInfo> pair in v)
		{
			os.WriteInt(pair.Key);
			SCardEquipInfo.Write(os, pair.Value);
		}
	}
	public static void Read(Packet ins, out CardEquipMap v)
	{
		v = new CardEquipMap();
		int s = ins.ReadInt();
		for (int i = 0; i < s; ++i)
		{
			int key = ins.ReadInt();
			SCardEquipInfo val;
			SCardEquipInfo.Read(ins, out val);
			v.Add(key, val);
		}
	}
};
/// <summary>
/// Per-instance state of an owned item: guid, level, slot, stack count, flags, expiry, attributes,
/// skills and equipment. The wire form is a fixed field sequence followed by four nested
/// collections.
/// </summary>
public class SItemInfo
{
	public int ID;
	public ItemGuid guid;
	public int level;
	public int slot;
	public int count;
	public uint flag;
	public long validTime;
	public vectorSItemAttributeInfos property;
	public mapIntInt curSkillMap;
	public ItemSkillInfoMap skillInfoMap;
	public CardEquipMap equipmentMap;

	/// <summary>
	/// Sets level and count to 1 for objects built locally. guid and the collections stay null, so
	/// they must be assigned before Write, since the nested Writes use them.
	/// </summary>
	public SItemInfo()
	{
		ID = 0;
		level = 1;
		slot = 0;
		count = 1;
		flag = 0;
	}
	public static void Write(Packet os, SItemInfo v)
	{
		os.WriteInt(v.ID);
		ItemGuid.Write(os, v.guid);
		os.WriteInt(v.level);
		os.WriteInt(v.slot);
		os.WriteInt(v.count);
		os.WriteUint(v.flag);
		os.WriteLong(v.validTime);
		vectorSItemAttributeInfos.Write(os, v.property);
		mapIntInt.Write(os, v.curSkillMap);
		ItemSkillInfoMap.Write(os, v.skillInfoMap);
		// equipmentMap is the final field. Everything before it has the same layout as
		// SItemInfo_Old.
		CardEquipMap.Write(os, v.equipmentMap);
	}
	public static void Read(Packet ins, out SItemInfo v)
	{
		v = new SItemInfo();
		v.ID = ins.ReadInt();
		ItemGuid.Read(ins, out v.guid);
		v.level = ins.ReadInt();
		v.slot = ins.ReadInt();
		v.count = ins.ReadInt();
		v.flag = ins.ReadUint();
		v.validTime = ins.ReadLong();
		vectorSItemAttributeInfos.Read(ins, out v.property);
		mapIntInt.Read(ins, out v.curSkillMap);
		ItemSkillInfoMap.Read(ins, out v.skillInfoMap);
		CardEquipMap.Read(ins, out v.equipmentMap);
	}
};
/// <summary>
/// Same record as SItemInfo without equipmentMap. Its encoding matches SItemInfo up to skillInfoMap
/// and then stops, so a reader must use the class whose layout the sender used.
/// </summary>
public class SItemInfo_Old
{
	public int ID;
	public ItemGuid guid;
	public int level;
	public int slot;
	public int count;
	public uint flag;
	public long validTime;
	public vectorSItemAttributeInfos property;
	public mapIntInt curSkillMap;
	public ItemSkillInfoMap skillInfoMap;

	public SItemInfo_Old()
	{
		ID = 0;
		level = 1;
		slot = 0;
		count = 1;
		flag = 0;
	}
	public static void Write(Packet os, SItemInfo_Old v)
	{
		os.WriteInt(v.ID);
		ItemGuid.Write(os, v.guid);
		os.WriteInt(v.level);
		os.WriteInt(v.slot);
		os.WriteInt(v.count);
		os.WriteUint(v.flag);
		os.WriteLong(v.validTime);
		vectorSItemAttributeInfos.Write(os, v.property);
		mapIntInt.Write(os, v.curSkillMap);
		ItemSkillInfoMap.Write(os, v.skillInfoMap);
	}
	public static void Read(Packet ins, out SItemInfo_Old v)
	{
		v = new SItemInfo_Old();
		v.ID = ins.ReadInt();
		ItemGuid.Read(ins, out v.guid);
		v.level = ins.ReadInt();
		v.slot = ins.ReadInt();
		v.count = ins.ReadInt();
		v.flag = ins.ReadUint();
		v.validTime = ins.ReadLong();
		vectorSItemAttributeInfos.Read(ins, out v.property);
		mapIntInt.Read(ins, out v.curSkillMap);
		ItemSkillInfoMap.Read(ins, out v.skillInfoMap);
	}
};
/// <summary>
/// ArrayList of SItemInfo, encoded as a count followed by each item. Elements of another type throw
/// InvalidCastException in Write.
/// </summary>
public class vectorItemInfos : ArrayList
{
	public static void Write(Packet os, vectorItemInfos v)
	{
		os.WriteInt(v.Count);
		foreach (SItemInfo val in v)
		{
			SItemInfo.Write(os, val);
		}
	}
	public static void Read(Packet ins, out vectorItemInfos v)
	{
		v = new vectorItemInfos();
		int s = ins.ReadInt();
		for (int i = 0; i < s; ++i)
		{
			SItemInfo val;
			SItemInfo.Read(ins, out val);
			v.Add(val);
		}
	}
};
/// <summary>
/// ArrayList of SItemInfo_Old with the same count-then-elements encoding. It must not be mixed with
/// vectorItemInfos, because the element layouts differ.
/// </summary>
public class vectorItemInfos_old : ArrayList
{
	public static void Write(Packet os, vectorItemInfos_old v)
	{
		os.WriteInt(v.Count);
		foreach (SItemInfo_Old val in v)
		{
			SItemInfo_Old.Write(os, val);
		}
	}
	public static void Read(Packet ins, out vectorItemInfos_old v)
	{
		v = new vectorItemInfos_old();
		int s = ins.ReadInt();
		for (int i = 0; i < s; ++i)
		{
			SItemInfo_Old val;
			SItemInfo_Old.Read(ins, out val);
			v.Add(val);
		}
	}
};
/// <summary>
/// Two-level container: each int key maps to a whole list of items. Example: {3: [a, b]} writes 1
/// (entry count), 3 (key), 2 (list count), then all of a's fields and all of b's fields.
/// </summary>
public class ItemInfoMap : Dictionary<int, vectorItemInfos>
{
	public static void Write(Packet os, ItemInfoMap v)
	{
		os.WriteInt(v.Count);
		foreach (KeyValuePair<int, vectorItemInfos> pair in v)
		{
			os.WriteInt(pair.Key);
			vectorItemInfos.Write(os, pair.Value);
		}
	}
	public static void Read(Packet ins, out ItemInfoMap v)
	{
		v = new ItemInfoMap();
		int s = ins.ReadInt();
		for (int i = 0; i < s; ++i)
		{
			int key = ins.ReadInt();
			vectorItemInfos val;
			vectorItemInfos.Read(ins, out val);
			v.Add(key, val);
		}
	}
};
/// <summary>
/// Card state sent without the item-instance parts: there is no guid, slot, count, expiry or
/// skillInfoMap. The field order is cardID, level, flag, then attributes, skills and equipment.
/// </summary>
public class SAgentInfo
{
	public int cardID;
	public int level;
	public uint flag;
	public vectorSItemAttributeInfos property;
	public mapIntInt curSkillMap;
	public CardEquipMap equipmentMap;
	public SAgentInfo()
	{
		cardID = 0;
		level = 0;
		flag = 0;
	}
	public static void Write(Packet os, SAgentInfo v)
	{
		os.WriteInt(v.cardID);
		os.WriteInt(v.level);
		os.WriteUint(v.flag);
		vectorSItemAttributeInfos.Write(os, v.property);
		mapIntInt.Write(os, v.curSkillMap);
		CardEquipMap.Write(os, v.equipmentMap);
	}
	public static void Read(Packet ins, out SAgentInfo v)
	{
		v = new SAgentInfo();
		v.cardID = ins.ReadInt();
		v.level = ins.ReadInt();
		v.flag = ins.ReadUint();
		vectorSItemAttributeInfos.Read(ins, out v.property);
		mapIntInt.Read(ins, out v.curSkillMap);
		CardEquipMap.Read(ins, out v.equipmentMap);
	}
};
public class vectorAgentInfos : ArrayList
{
	public static void Write(Packet os, vectorAgentInfos v)
	{
		os.WriteInt(v.Count);
		foreach (SAgentInfo val in v)
		{
			SAgentInfo.Write(os, val);
		}
	}
	public static void Read(Packet ins, out vectorAgentInfos v)
	{
		v = new vectorAgentInfos();
		int s = ins.ReadInt();
		for (int i = 0; i < s; ++i)
		{
			SAgentInfo val;
			SAgentInfo.Read(ins, out val);
			v.Add(val);
		}
	}
};
/// <summary>
/// One shop entry: price and currency, visibility, shop category, purchase limits, discount, expiry
/// and a map of card limits.
/// </summary>
public class SShopItemInfo
{
	public int ID;
	public int perfrab;
	public uint level;
	public int moneyType;
	public int price;
	public bool isVisible;
	public int shopType;
	public int subShopType;
	public int leftBuyCount;
	public int leftBuyTime;
	public int isDiscount;
	public long validTime;
	public mapIntInt limitCardMap;
	public int sameid;
	/// <summary>
	/// These defaults apply only to locally built entries. validTime and sameid stay 0 and
	/// limitCardMap stays null. Read replaces every field.
	/// </summary>
	public SShopItemInfo()
	{
		ID = 0;
		perfrab = 0;
		level = 1;
		moneyType = 1;
		price = 10;
		isVisible = true;
		shopType = 1;
		subShopType = 0;
		leftBuyCount = -1;
		leftBuyTime = -1;
		isDiscount = 0;
	}
	public static void Write(Packet os, SShopItemInfo v)
	{
		os.WriteInt(v.ID);
		os.WriteInt(v.perfrab);
		os.WriteUint(v.level);
		os.WriteInt(v.moneyType);
		os.WriteInt(v.price);
		os.WriteBool(v.isVisible);
		os.WriteInt(v.shopType);
		os.WriteInt(v.subShopType);
		os.WriteInt(v.leftBuyCount);
		os.WriteInt(v.leftBuyTime);
		os.WriteInt(v.isDiscount);
		os.WriteLong(v.validTime);
		mapIntInt.Write(os, v.limitCardMap);
		// sameid is written after limitCardMap, so it is the last value of each entry.
		os.WriteInt(v.sameid);
	}
	public static void Read(Packet ins, out SShopItemInfo v)
	{
		v = new SShopItemInfo();
		v.ID = ins.ReadInt();
		v.perfrab = ins.ReadInt();
		v.level = ins.ReadUint();
		v.moneyType = ins.ReadInt();
		v.price = ins.ReadInt();
		v.isVisible = ins.ReadBool();
		v.shopType = ins.ReadInt();
		v.subShopType = ins.ReadInt();
		v.leftBuyCount = ins.ReadInt();
		v.leftBuyTime = ins.ReadInt();
		v.isDiscount = ins.ReadInt();
		v.validTime = ins.ReadLong();
		mapIntInt.Read(ins, out v.limitCardMap);
		v.sameid = ins.ReadInt();
	}
};
/// <summary>
/// ArrayList of SShopItemInfo with a count prefix. Elements of another type throw
/// InvalidCastException during Write.
/// </summary>
public class vectorShopItemInfos : ArrayList
{
	public static void Write(Packet os, vectorShopItemInfos v)
	{
		os.WriteInt(v.Count);
		foreach (SShopItemInfo val in v)
		{
			SShopItemInfo.Write(os, val);
		}
	}
	public static void Read(Packet ins, out vectorShopItemInfos v)
	{
		v = new vectorShopItemInfos();
		int s = ins.ReadInt();
		for (int i = 0; i < s; ++i)
		{
			SShopItemInfo val;
			SShopItemInfo.Read(ins, out val);
			v.Add(val);
		}
	}
};
/// <summary>
/// The key is written separately from the entry's own ID field, and Read does not check that they
/// match.
/// </summary>
public class IDShopItemInfoMap : Dictionary<int, SShopItemInfo>
{
	public static void Write(Packet os, IDShopItemInfoMap v)
	{
		os.WriteInt(v.Count);
		foreach (KeyValuePair<int, SShopItemInfo> pair in v)
		{
			os.WriteInt(pair.Key);
			SShopItemInfo.Write(os, pair.Value);
		}
	}
	public static void Read(Packet ins, out IDShopItemInfoMap v)
	{
		v = new IDShopItemInfoMap();
		int s = ins.ReadInt();
		for (int i = 0; i < s; ++i)
		{
			int key = ins.ReadInt();
			SShopItemInfo val;
			SShopItemInfo.Read(ins, out val);
			v.Add(key, val);
		}
	}
};
/// <summary>
/// Wraps a single int list. Its encoding is exactly that list's encoding.
/// </summary>
public class SOnceShopItemInfo
{
	public vectorInt itemlist;
	public SOnceShopItemInfo()
	{
	}
	public static void Write(Packet os, SOnceShopItemInfo v)
	{
		vectorInt.Write(os, v.itemlist);
	}
	public static void Read(Packet ins, out SOnceShopItemInfo v)
	{
		v = new SOnceShopItemInfo();
		vectorInt.Read(ins, out v.itemlist);
	}
};
/// <summary>
/// Pairs a set ID with a reward bool, written in that order.
/// </summary>
public class SCardSetCollectInfo
{
	public int ID;
	public bool reward;
	public SCardSetCollectInfo()
	{
		ID = 0;
	}
	public static void Write(Packet os, SCardSetCollectInfo v)
	{
		os.WriteInt(v.ID);
		os.WriteBool(v.reward);
	}
	public static void Read(Packet ins, out SCardSetCollectInfo v)
	{
		v = new SCardSetCollectInfo();
		v.ID = ins.ReadInt();
		v.reward = ins.ReadBool();
	}
};
public class CardSetCollectInfoMap : Dictionary<int, SCardSetCollectInfo>
{
	public static void Write(Packet os, CardSetCollectInfoMap v)
	{
		os.WriteInt(v.Count);
		foreach (KeyValuePair<int, SCardSetCollectInfo> pair in v)
		{
			os.WriteInt(pair.Key);
			SCardSetCollectInfo.Write(os, pair.Value);
		}
	}
	public static void Read(Packet ins, out CardSetCollectInfoMap v)
	{
		v = new CardSetCollectInfoMap();
		int s = ins.ReadInt();
		for (int i = 0; i < s; ++i)
		{
			int key = ins.ReadInt();
			SCardSetCollectInfo val;
			SCardSetCollectInfo.Read(ins, out val);
			v.Add(key, val);
		}
	}
};
public class SCardCollectInfo
{
	public int ID;
	public SCardCollectInfo()
	{
		ID = 0;
	}
	public static void Write(Packet os, SCardCollectInfo v)
	{
		os.WriteInt(v.ID);
	}
	public static void Read(Packet ins, out SCardCollectInfo v)
	{
		v = new SCardCollectInfo();
		v.ID = ins.ReadInt();
	}
};
/// <summary>
/// Keyed map of single-ID entries. Each entry costs two ints on the wire: its key and its ID.
/// </summary>
public class CardCollectInfoMap : Dictionary<int, SCardCollectInfo>
{
	public static void Write(Packet os, CardCollectInfoMap v)
	{
		os.WriteInt(v.Count);
		foreach (KeyValuePair<int, SCardCollectInfo> pair in v)
		{
			os.WriteInt(pair.Key);
			SCardCollectInfo.Write(os, pair.Value);
		}
	}
	public static void Read(Packet ins, out CardCollectInfoMap v)
	{
		v = new CardCollectInfoMap();
		int s = ins.ReadInt();
		for (int i = 0; i < s; ++i)
		{
			int key = ins.ReadInt();
			SCardCollectInfo val;
			SCardCollectInfo.Read(ins, out val);
			v.Add(key, val);
		}
	}
};
/// <summary>
/// Friend record: nickname, account, level, online state, server, sent and received values with
/// their times, last login, card use time and one card. Strings start empty, but cardInfo starts
/// null.
/// </summary>
public class SFriendInfo_old
{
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
	/// <summary>
	/// Nests the SItemInfo_Old layout, so the friend record carries no equipment map.
	/// </summary>
	public SFriendCardInfo_Old cardInfo;
	public SFriendInfo_old()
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
	public static void Write(Packet os, SFriendInfo_old v)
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
		SFriendCardInfo_Old.Write(os, v.cardInfo);
	}
	public static void Read(Packet ins, out SFriendInfo_old v)
	{
		v = new SFriendInfo_old();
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
		SFriendCardInfo_Old.Read(ins, out v.cardInfo);
	}
};
/// <summary>
/// Wraps one SItemInfo, adding nothing to its encoding. cardinfo must be set before Write.
/// </summary>
public class SFriendCardInfo
{
	public SItemInfo cardinfo;
	public SFriendCardInfo()
	{
	}
	public static void Write(Packet os, SFriendCardInfo v)
	{
		SItemInfo.Write(os, v.cardinfo);
	}
	public static void Read(Packet ins, out SFriendCardInfo v)
	{
		v = new SFriendCardInfo();
		SItemInfo.Read(ins, out v.cardinfo);
	}
};
/// <summary>
/// Same wrapper around SItemInfo_Old. It is the type SFriendInfo_old reads and writes for its card.
/// </summary>
public class SFriendCardInfo_Old
{
	public SItemInfo_Old cardinfo;
	public SFriendCardInfo_Old()
	{
	}
	public static void Write(Packet os, SFriendCardInfo_Old v)
	{
		SItemInfo_Old.Write(os, v.cardinfo);
	}
	public static void Read(Packet ins, out SFriendCardInfo_Old v)
	{
		v = new SFriendCardInfo_Old();
		SItemInfo_Old.Read(ins, out v.cardinfo);
	}
};
