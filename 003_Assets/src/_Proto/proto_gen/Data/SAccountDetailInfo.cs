/*
 * Holds a player's full profile and copies it to and from a Packet. Write and Read walk the same
 * field sequence, which differs from the declaration order, and hand the element crystal counts to
 * SElementPowerInfo in the middle of the stream. Read starts from the constructor's defaults but
 * overwrites every field, so those defaults matter only for objects assembled in code.
 */
using System;
using System.Security.Cryptography;
using UnityEngine;

public class SAccountDetailInfo {
	public Int64	ID;
	public UInt32	exp;	//经验
	public UInt32	nextexp;	//升级所需经验
	public UInt32	level;	//等级
	public UInt32	tutorial;	//当前教学
	public string nickname = string.Empty;	//玩家昵称
	public Int32	mission;	//普通副本进度
	public Int32	hardMission;	//困难副本进度
	public Int32	maxSkillNum;	//最大技能个数
	public Int32	curSkillNum;	//当前技能个数
	public UInt32	energy;	//体力
	public UInt64	lastupdateEnergy;	//上一次为体力时间
	public Int32	popularity;	//人气值
	public Int32	crystal;	//水晶
	public UInt64	createTime;	//角色创建时间
	public string friendcode = string.Empty;	//绑定代码
	public string friendreferrer = string.Empty;	//推荐人代码
	public Int32	pvpexp;	//竞技场经验值
	public Int32	pvenum;	//竞技场战斗次数
	public Int32	pvpcontinuewin;	//竞技场最大胜利次数
	public Int32	pvpbeattackedtime;	//竞技场防御最大胜利次数
	public Int32	pvpResettime;	//竞技场重置次数
	public Int32	pvpLeftNum;	//竞技场可挑战次数
	public Int32	useScrollNum;	//随机使用的技能卷轴数
	public Int32	pvpMoney;	//竞技场胜场获取积分
	public Int32	energyStone;	//剩余购买体力的次数
	public Int32	tournamentscore;	//锦标赛积分
	public Int32	eventPoint;	//活动点数
	public Int32	eventMapID;	//活动地图id
	public Int32	bossScore;	//world boss贡献
	/// <summary>
	/// The constructor leaves this null. Write passes it to SElementPowerInfo.Write, which reads
	/// its fields, so it must be assigned before writing; Read always fills it.
	/// </summary>
	public SElementPowerInfo elementPower;	//已拥有的各属性结晶
	public Int64	pvplastWintime;	//pvp上次胜利时间
	public UInt32	firstflag;	//首次活动需要检测的标志位
	public UInt32	usedfriendcodecount;	//已经被使用好友代码的次数
	public UInt32	coderewardlvl;	//领取到了第几级别右副本奖励
	public Int32	bossEnergy;	//boss尝试
	public UInt32	bossEnergyTime;	//boss体力恢复时间
	public Int32	bossRandNum;	//抽取分享奖励次数
	public Int32	honor;	//战功
	public Int32	getHopeNum;	//当日获得希望上线
	public bool isFirstCharged = false;	//true-已经首次充值过
	public bool isGotten = false;	//是否抽取分享奖励




	/// <summary>
	/// The only nonzero starting values are level 1, tutorial 1, skill cap 3 and energy 1. Every
	/// other number and flag starts at zero or false, and the strings start empty through their
	/// initializers.
	/// </summary>
	public SAccountDetailInfo() {
		ID = 0;
		exp = 0;
		nextexp = 0;
		level = 1;
		tutorial = 1;
		mission = 0;
		hardMission = 0;
		maxSkillNum = 3;
		curSkillNum = 0;
		energy = 1;
		lastupdateEnergy = 0;
		popularity = 0;
		crystal = 0;
		createTime = 0;
		pvpexp = 0;
		pvenum = 0;
		pvpcontinuewin = 0;
		pvpbeattackedtime = 0;
		pvpResettime = 0;
		pvpLeftNum = 0;
		useScrollNum = 0;
		pvpMoney = 0;
		energyStone = 0;
		tournamentscore = 0;
		eventPoint = 0;
		eventMapID = 0;
		bossScore = 0;
		pvplastWintime = 0;
		firstflag = 0;
		usedfriendcodecount = 0;
		coderewardlvl = 0;
		bossEnergy = 0;
		bossEnergyTime = 0;
		bossRandNum = 0;
		honor = 0;
		getHopeNum = 0;
		isFirstCharged = false;
		isGotten = false;
	}

	/// <summary>
	/// The wire order is not the declaration order: nickname follows ID, and elementPower,
	/// friendcode and friendreferrer come after firstflag. Any new field must be added at the same
	/// spot in both Write and Read.
	/// </summary>
	public static void Write(Packet os, SAccountDetailInfo v){
		// ID and pvplastWintime go out as signed 64-bit values, lastupdateEnergy and createTime as
		// unsigned 64-bit, and the UInt32 fields through WriteUint. Each reader call must
		// therefore use the matching width.
		os.WriteLong(v.ID);
		os.WriteString(v.nickname);
		os.WriteUint(v.exp);
		os.WriteUint(v.nextexp);
		os.WriteUint(v.level);
		os.WriteUint(v.tutorial);
		os.WriteInt(v.mission);
		os.WriteInt(v.hardMission);
		os.WriteInt(v.maxSkillNum);
		os.WriteInt(v.curSkillNum);
		os.WriteUint(v.energy);
		os.WriteUint64(v.lastupdateEnergy);
		os.WriteInt(v.popularity);
		os.WriteInt(v.crystal);
		os.WriteUint64(v.createTime);
		os.WriteInt(v.pvpexp);
		os.WriteInt(v.pvenum);
		os.WriteInt(v.pvpcontinuewin);
		os.WriteInt(v.pvpbeattackedtime);
		os.WriteInt(v.pvpResettime);
		os.WriteInt(v.pvpLeftNum);
		os.WriteInt(v.useScrollNum);
		os.WriteInt(v.pvpMoney);
		os.WriteInt(v.energyStone);
		os.WriteInt(v.tournamentscore);
		os.WriteInt(v.eventPoint);
		os.WriteInt(v.eventMapID);
		os.WriteInt(v.bossScore);
		os.WriteLong(v.pvplastWintime);
		os.WriteUint(v.firstflag);
		SElementPowerInfo.Write(os,v.elementPower);
		os.WriteString(v.friendcode);
		os.WriteString(v.friendreferrer);
		os.WriteUint(v.usedfriendcodecount);
		os.WriteUint(v.coderewardlvl);
		os.WriteInt(v.bossEnergy);
		os.WriteUint(v.bossEnergyTime);
		os.WriteInt(v.bossRandNum);
		os.WriteInt(v.honor);
		os.WriteInt(v.getHopeNum);
		// The two bools close the record, so they are the last values Read consumes for this type.
		os.WriteBool(v.isFirstCharged);
		os.WriteBool(v.isGotten);
	}

	/// <summary>
	/// Builds a new instance rather than filling an existing one, so each call hands the caller a
	/// fresh object.
	/// </summary>
	public static void Read(Packet ins, out SAccountDetailInfo v){
		v = new SAccountDetailInfo();
		v.ID=ins.ReadLong();
		v.nickname=ins.ReadString();
		v.exp=ins.ReadUint();
		v.nextexp=ins.ReadUint();
		v.level=ins.ReadUint();
		v.tutorial=ins.ReadUint();
		v.mission=ins.ReadInt();
		v.hardMission=ins.ReadInt();
		v.maxSkillNum=ins.ReadInt();
		v.curSkillNum=ins.ReadInt();
		v.energy=ins.ReadUint();
		v.lastupdateEnergy=ins.ReadUint64();
		v.popularity=ins.ReadInt();
		v.crystal=ins.ReadInt();
		v.createTime=ins.ReadUint64();
		v.pvpexp=ins.ReadInt();
		v.pvenum=ins.ReadInt();
		v.pvpcontinuewin=ins.ReadInt();
		v.pvpbeattackedtime=ins.ReadInt();
		v.pvpResettime=ins.ReadInt();
		v.pvpLeftNum=ins.ReadInt();
		v.useScrollNum=ins.ReadInt();
		v.pvpMoney=ins.ReadInt();
		v.energyStone=ins.ReadInt();
		v.tournamentscore=ins.ReadInt();
		v.eventPoint=ins.ReadInt();
		v.eventMapID=ins.ReadInt();
		v.bossScore=ins.ReadInt();
		v.pvplastWintime=ins.ReadLong();
		v.firstflag=ins.ReadUint();
		SElementPowerInfo.Read(ins, out v.elementPower);
		v.friendcode=ins.ReadString();
		v.friendreferrer=ins.ReadString();
		v.usedfriendcodecount=ins.ReadUint();
		v.coderewardlvl=ins.ReadUint();
		v.bossEnergy=ins.ReadInt();
		v.bossEnergyTime=ins.ReadUint();
		v.bossRandNum=ins.ReadInt();
		v.honor=ins.ReadInt();
		v.getHopeNum=ins.ReadInt();
		v.isFirstCharged=ins.ReadBool();
		v.isGotten=ins.ReadBool();
	}
}
/* eof */
