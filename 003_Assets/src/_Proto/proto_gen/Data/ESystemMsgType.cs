/*
 * Wraps a system message kind, numbered 0 to 12 without gaps, as a mutable int that passes through
 * a Packet as one int. The default constructor gives None.
 */
using System;
using System.Security.Cryptography;
using UnityEngine;

public class ESystemMsgType {
	public const Int32	eSysMsg_None  =	0;
	public const Int32	eSysMsg_SummonRareCard  =	1;		//召唤稀有卡牌
	public const Int32	eSysMsg_CardLevelUP  =	2;		//卡牌升级
	public const Int32	eSysMsg_TenVictor_Arena = 3;			//现存十大竞技场胜利者
	public const Int32	eSysMsg_Championship_Arena = 4;		//数据库竞技场胜利者
	/// <summary>
	/// Values 4 and 5 are distinct codes even though their notes read alike, so code must compare
	/// the number, not the description.
	/// </summary>
	public const Int32	eSysMsg_Championship_Activity = 5;		//数据库竞技场胜利者
	public const Int32	eSysMsg_MissionBegin_Mission = 6;		//活动开始
	public const Int32	eSysMsg_MissionEndTime_Mission = 7;			//活动结束时间
	public const Int32	eSysMsg_MissionEndPercentage_Mission = 8;			//活动结束进度排行前十
	public const Int32	eSysMsg_getCard_RaidBoss = 9;			//Boss击杀获得卡牌通告
	public const Int32	eSysMsg_worldboss_begin = 10;	//全服公告：世界boss开始
	public const Int32	eSysMsg_worldboss_will_dead = 11;		//全服公告：世界boss即将死亡
	public const Int32	eSysMsg_worldboss_end = 12;		//全服公告：世界boss结束




	int	_value;

	public  ESystemMsgType()
           {_value=(0);}

	public  ESystemMsgType(int v) {
		_value = v;
	}

	public static void Write(Packet ins, ESystemMsgType v){
	       ins.WriteInt(v._value);
	}

	public static void Read(Packet os, out ESystemMsgType v){
	       v = new ESystemMsgType();
	       v._value = os.ReadInt();
	}

	public int Get(){
	       return _value;
	}
	public void Set(int v){
               _value = v;
	}
	/// <summary>
	/// Returns digits only; for example, 10 gives "10".
	/// </summary>
	public string GetString()
	{
		return _value.ToString();
	}
}
/* eof */
