/*
 * Defines the guild, achievement-criteria and collection records exchanged with the server, each
 * with a static Write that puts its fields into a Packet and a Read that builds a new instance
 * from one. Read takes fields in exactly the order Write puts them, and nothing on the wire names
 * a field, so reordering, adding or retyping a field on one side only shifts every later value.
 * Enum fields go through their own Write and Read, and the list and map types call their element
 * type's methods once per entry.
 */
using System.Collections.Generic;

// Protocol data types (generated style, see protocols.cs): vectors are a count then the items, maps a count then key/value pairs.
public class GuildProperty
{
	public long GuildId;
	public string GuildName;
	public int GuildBadge;
	public int GuildLevel;
	public uint GuildLiveness;
	public string GuildDescription;
	public int GuildLastPveMapId;
	/// <summary>
	/// Field order here is the wire layout: long id, string name, two ints, uint liveness, string
	/// description, int last PvE map id.
	/// </summary>
	public static void Write( Packet os, GuildProperty v)
	{
		os.WriteLong(v.GuildId);
		os.WriteString(v.GuildName);
		os.WriteInt(v.GuildBadge);
		os.WriteInt(v.GuildLevel);
		os.WriteUint(v.GuildLiveness);
		os.WriteString(v.GuildDescription);
		os.WriteInt(v.GuildLastPveMapId);
	}
	/// <summary>
	/// Must mirror Write step for step; it always allocates a fresh object, so the out parameter
	/// never reuses the caller's instance.
	/// </summary>
	public static void Read(Packet ins, out GuildProperty v)
	{
		v = new GuildProperty();
		v.GuildId = ins.ReadLong();
		v.GuildName = ins.ReadString();
		v.GuildBadge = ins.ReadInt();
		v.GuildLevel = ins.ReadInt();
		v.GuildLiveness = ins.ReadUint();
		v.GuildDescription = ins.ReadString();
		v.GuildLastPveMapId = ins.ReadInt();
	}
}
public class GuildInfo
{
	public long GuildId;
	public string GuildName;
	public int GuildBadge;
	public int GuildLevel;
	public int GuildMumberCount;
	public string GuildDescription;
	/// <summary>
	/// Differs from GuildProperty after the level: an int member count where that has a uint
	/// liveness, and no trailing map id, so reading one as the other misaligns the rest of the
	/// packet.
	/// </summary>
	public static void Write( Packet os, GuildInfo v)
	{
		os.WriteLong(v.GuildId);
		os.WriteString(v.GuildName);
		os.WriteInt(v.GuildBadge);
		os.WriteInt(v.GuildLevel);
		os.WriteInt(v.GuildMumberCount);
		os.WriteString(v.GuildDescription);
	}
	public static void Read(Packet ins, out GuildInfo v)
	{
		v = new GuildInfo();
		v.GuildId = ins.ReadLong();
		v.GuildName = ins.ReadString();
		v.GuildBadge = ins.ReadInt();
		v.GuildLevel = ins.ReadInt();
		v.GuildMumberCount = ins.ReadInt();
		v.GuildDescription = ins.ReadString();
	}
}
public class GuildMemberInfo
{
	public long MemberId;
	public string MemberName;
	public uint MemberLevel;
	public EGuildJobType MemberJob;
	public uint MemberDedicate;
	public static void Write( Packet os, GuildMemberInfo v)
	{
		os.WriteLong(v.MemberId);
		os.WriteString(v.MemberName);
		os.WriteUint(v.MemberLevel);
		// The job enum is written by its own Write, so its size on the wire is set by
		// EGuildJobType, not here.
		EGuildJobType.Write(os, v.MemberJob);
		os.WriteUint(v.MemberDedicate);
	}
	public static void Read(Packet ins, out GuildMemberInfo v)
	{
		v = new GuildMemberInfo();
		v.MemberId = ins.ReadLong();
		v.MemberName = ins.ReadString();
		v.MemberLevel = ins.ReadUint();
		// Read can fill the field through out directly because MemberJob is a field, not a
		// property.
		EGuildJobType.Read(ins, out v.MemberJob);
		v.MemberDedicate = ins.ReadUint();
	}
}
public class GuildApplicantInfo
{
	public long PlayerId;
	public string PlayerName;
	public int PlayerLv;
	public static void Write( Packet os, GuildApplicantInfo v)
	{
		os.WriteLong(v.PlayerId);
		os.WriteString(v.PlayerName);
		os.WriteInt(v.PlayerLv);
	}
	public static void Read(Packet ins, out GuildApplicantInfo v)
	{
		v = new GuildApplicantInfo();
		v.PlayerId = ins.ReadLong();
		v.PlayerName = ins.ReadString();
		v.PlayerLv = ins.ReadInt();
	}
}
public class GuildAuctionItem
{
	public long Id;
	public int ItemId;
	public int Price;
	public long EndTime;
	public static void Write( Packet os, GuildAuctionItem v)
	{
		os.WriteLong(v.Id);
		os.WriteInt(v.ItemId);
		os.WriteInt(v.Price);
		os.WriteLong(v.EndTime);
	}
	public static void Read(Packet ins, out GuildAuctionItem v)
	{
		v = new GuildAuctionItem();
		v.Id = ins.ReadLong();
		v.ItemId = ins.ReadInt();
		v.Price = ins.ReadInt();
		v.EndTime = ins.ReadLong();
	}
}
public class GuildDonationInfo
{
	public int BagId;
	public int SlotPostion;
	public static void Write( Packet os, GuildDonationInfo v)
	{
		os.WriteInt(v.BagId);
		os.WriteInt(v.SlotPostion);
	}
	public static void Read(Packet ins, out GuildDonationInfo v)
	{
		v = new GuildDonationInfo();
		v.BagId = ins.ReadInt();
		v.SlotPostion = ins.ReadInt();
	}
}
public class GuildDynamicInfo
{
	public long Time;
	/// <summary>
	/// JsonData travels as a plain string; nothing here parses it.
	/// </summary>
	public string JsonData;
	public static void Write( Packet os, GuildDynamicInfo v)
	{
		os.WriteLong(v.Time);
		os.WriteString(v.JsonData);
	}
	public static void Read(Packet ins, out GuildDynamicInfo v)
	{
		v = new GuildDynamicInfo();
		v.Time = ins.ReadLong();
		v.JsonData = ins.ReadString();
	}
}
public class GuildPveProgress
{
	public int MapId;
	public long Progress;
	public int AttackCount;
	public static void Write( Packet os, GuildPveProgress v)
	{
		os.WriteInt(v.MapId);
		os.WriteLong(v.Progress);
		os.WriteInt(v.AttackCount);
	}
	public static void Read(Packet ins, out GuildPveProgress v)
	{
		v = new GuildPveProgress();
		v.MapId = ins.ReadInt();
		v.Progress = ins.ReadLong();
		v.AttackCount = ins.ReadInt();
	}
}
public class GuildPveRankings
{
	public string Name;
	public long Damage;
	public static void Write( Packet os, GuildPveRankings v)
	{
		os.WriteString(v.Name);
		os.WriteLong(v.Damage);
	}
	public static void Read(Packet ins, out GuildPveRankings v)
	{
		v = new GuildPveRankings();
		v.Name = ins.ReadString();
		v.Damage = ins.ReadLong();
	}
}
public class CriteriaProgress
{
	/// <summary>
	/// AchievementManager.OnProgress applies counter to every achievement whose criterion entry
	/// equals criteriaID.
	/// </summary>
	public int criteriaID;
	public int counter;
	public static void Write( Packet os, CriteriaProgress v)
	{
		os.WriteInt(v.criteriaID);
		os.WriteInt(v.counter);
	}
	public static void Read(Packet ins, out CriteriaProgress v)
	{
		v = new CriteriaProgress();
		v.criteriaID = ins.ReadInt();
		v.counter = ins.ReadInt();
	}
}
/// <summary>
/// Inheriting List supplies the Count, Add and enumeration that Write and Read use.
/// </summary>
public class vectorGuildInfos : List<GuildInfo>
{
	public static void Write( Packet os, vectorGuildInfos v)
	{
		// The count goes first so Read knows how many elements follow; an empty list writes only a
		// zero count.
		os.WriteInt(v.Count);
		foreach (GuildInfo t0 in v)
			GuildInfo.Write(os, t0);
	}
	public static void Read(Packet ins, out vectorGuildInfos v)
	{
		v = new vectorGuildInfos();
		// size0 comes straight from the packet; a zero or negative count leaves the list empty
		// because the loop body never runs.
		int size0 = ins.ReadInt();
		for (int i = 0; i < size0; i++)
		{
			GuildInfo t0;
			// Each element is read in full before the next, so elements sit back to back with no
			// separators.
			GuildInfo.Read(ins, out t0);
			v.Add(t0);
		}
	}
}
public class vectorGuildMemberInfos : List<GuildMemberInfo>
{
	public static void Write( Packet os, vectorGuildMemberInfos v)
	{
		os.WriteInt(v.Count);
		foreach (GuildMemberInfo t0 in v)
			GuildMemberInfo.Write(os, t0);
	}
	public static void Read(Packet ins, out vectorGuildMemberInfos v)
	{
		v = new vectorGuildMemberInfos();
		int size0 = ins.ReadInt();
		for (int i = 0; i < size0; i++)
		{
			GuildMemberInfo t0;
			GuildMemberInfo.Read(ins, out t0);
			v.Add(t0);
		}
	}
}
public class vectorGuildApplicantInfos : List<GuildApplicantInfo>
{
	public static void Write( Packet os, vectorGuildApplicantInfos v)
	{
		os.WriteInt(v.Count);
		foreach (GuildApplicantInfo t0 in v)
			GuildApplicantInfo.Write(os, t0);
	}
	public static void Read(Packet ins, out vectorGuildApplicantInfos v)
	{
		v = new vectorGuildApplicantInfos();
		int size0 = ins.ReadInt();
		for (int i = 0; i < size0; i++)
		{
			GuildApplicantInfo t0;
			GuildApplicantInfo.Read(ins, out t0);
			v.Add(t0);
		}
	}
}
public class vectorGuildAuctionItems : List<GuildAuctionItem>
{
	public static void Write( Packet os, vectorGuildAuctionItems v)
	{
		os.WriteInt(v.Count);
		foreach (GuildAuctionItem t0 in v)
			GuildAuctionItem.Write(os, t0);
	}
	public static void Read(Packet ins, out vectorGuildAuctionItems v)
	{
		v = new vectorGuildAuctionItems();
		int size0 = ins.ReadInt();
		for (int i = 0; i < size0; i++)
		{
			GuildAuctionItem t0;
			GuildAuctionItem.Read(ins, out t0);
			v.Add(t0);
		}
	}
}
public class vectorGuildDonationInfos : List<GuildDonationInfo>
{
	public static void Write( Packet os, vectorGuildDonationInfos v)
	{
		os.WriteInt(v.Count);
		foreach (GuildDonationInfo t0 in v)
			GuildDonationInfo.Write(os, t0);
	}
	public static void Read(Packet ins, out vectorGuildDonationInfos v)
	{
		v = new vectorGuildDonationInfos();
		int size0 = ins.ReadInt();
		for (int i = 0; i < size0; i++)
		{
			GuildDonationInfo t0;
			GuildDonationInfo.Read(ins, out t0);
			v.Add(t0);
		}
	}
}
public class vectorGuildDynamicInfos : List<GuildDynamicInfo>
{
	public static void Write( Packet os, vectorGuildDynamicInfos v)
	{
		os.WriteInt(v.Count);
		foreach (GuildDynamicInfo t0 in v)
			GuildDynamicInfo.Write(os, t0);
	}
	public static void Read(Packet ins, out vectorGuildDynamicInfos v)
	{
		v = new vectorGuildDynamicInfos();
		int size0 = ins.ReadInt();
		for (int i = 0; i < size0; i++)
		{
			GuildDynamicInfo t0;
			GuildDynamicInfo.Read(ins, out t0);
			v.Add(t0);
		}
	}
}
public class vectorGuildPveProgress : List<GuildPveProgress>
{
	public static void Write( Packet os, vectorGuildPveProgress v)
	{
		os.WriteInt(v.Count);
		foreach (GuildPveProgress t0 in v)
			GuildPveProgress.Write(os, t0);
	}
	public static void Read(Packet ins, out vectorGuildPveProgress v)
	{
		// Same count-then-elements pattern as the other lists; only the element type changes.
		v = new vectorGuildPveProgress();
		int size0 = ins.ReadInt();
		for (int i = 0; i < size0; i++)
		{
			GuildPveProgress t0;
			GuildPveProgress.Read(ins, out t0);
			v.Add(t0);
		}
	}
}
public class vectorGuildPveRankings : List<GuildPveRankings>
{
	public static void Write( Packet os, vectorGuildPveRankings v)
	{
		os.WriteInt(v.Count);
		foreach (GuildPveRankings t0 in v)
			GuildPveRankings.Write(os, t0);
	}
	public static void Read(Packet ins, out vectorGuildPveRankings v)
	{
		// Rankings come back in packet order, since List keeps insertion order and nothing here
		// sorts them.
		v = new vectorGuildPveRankings();
		int size0 = ins.ReadInt();
		for (int i = 0; i < size0; i++)
		{
			GuildPveRankings t0;
			GuildPveRankings.Read(ins, out t0);
			v.Add(t0);
		}
	}
}
public class vectorInt : List<int>
{
	public static void Write( Packet os, vectorInt v)
	{
		// Primitive elements are written inline with WriteInt instead of through a per-type Write.
		os.WriteInt(v.Count);
		foreach (int t0 in v)
			os.WriteInt(t0);
	}
	public static void Read(Packet ins, out vectorInt v)
	{
		v = new vectorInt();
		int size0 = ins.ReadInt();
		for (int i = 0; i < size0; i++)
		{
			int t0;
			t0 = ins.ReadInt();
			v.Add(t0);
		}
	}
}
public class vectorUint64 : List<ulong>
{
	public static void Write( Packet os, vectorUint64 v)
	{
		// The count stays an int even though the elements are 64-bit unsigned values.
		os.WriteInt(v.Count);
		foreach (ulong t0 in v)
			os.WriteUint64(t0);
	}
	public static void Read(Packet ins, out vectorUint64 v)
	{
		v = new vectorUint64();
		int size0 = ins.ReadInt();
		for (int i = 0; i < size0; i++)
		{
			ulong t0;
			t0 = ins.ReadUint64();
			v.Add(t0);
		}
	}
}
public class mapIntInt : Dictionary<int, int>
{
	public static void Write( Packet os, mapIntInt v)
	{
		// Each entry is key then value; Dictionary enumeration order is unspecified, so equal maps
		// can produce different byte orders but Read yields the same contents.
		os.WriteInt(v.Count);
		foreach (KeyValuePair<int, int> kv in v)
		{
			os.WriteInt(kv.Key);
			os.WriteInt(kv.Value);
		}
	}
	public static void Read(Packet ins, out mapIntInt v)
	{
		v = new mapIntInt();
		int size0 = ins.ReadInt();
		for (int i = 0; i < size0; i++)
		{
			int k0;
			int t0;
			k0 = ins.ReadInt();
			t0 = ins.ReadInt();
			// Add throws ArgumentException if the packet repeats a key, so a duplicate aborts the
			// whole read.
			v.Add(k0, t0);
		}
	}
}
public class mapInt64Int64 : Dictionary<long, long>
{
	public static void Write( Packet os, mapInt64Int64 v)
	{
		os.WriteInt(v.Count);
		foreach (KeyValuePair<long, long> kv in v)
		{
			// Keys and values are both written as longs, so each entry takes two long slots.
			os.WriteLong(kv.Key);
			os.WriteLong(kv.Value);
		}
	}
	public static void Read(Packet ins, out mapInt64Int64 v)
	{
		v = new mapInt64Int64();
		int size0 = ins.ReadInt();
		for (int i = 0; i < size0; i++)
		{
			long k0;
			long t0;
			k0 = ins.ReadLong();
			t0 = ins.ReadLong();
			// As in mapIntInt, a repeated key makes Add throw and ends the read.
			v.Add(k0, t0);
		}
	}
}
