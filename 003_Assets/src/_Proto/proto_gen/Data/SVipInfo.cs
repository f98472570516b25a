/*
 * Holds a player's VIP state as eight ints serialized in declaration order. The constructor zeroes
 * each one, and Read builds a new instance and overwrites each from the stream.
 */
using System;
using System.Security.Cryptography;
using UnityEngine;

//vip信息，暂时只有等级
public class SVipInfo {
	public Int32	vipLevel;	//vip等级
	public Int32	vipExp;	//vip经验
	public Int32	vipGold;	//vip状态: 0:不是vip用户, 1:曾经是vip用户
	public Int32	vipMaxLevel;	//vip的最高等级
	public Int32	vipTimeout;	//vip有效时间, 主要设计让vip的时间可以延后
	public Int32	weekTime;	//以周为单位
	public Int32	lastCheckTime;	//上一次检测的时间
	public Int32	summonCount;	//VIP特权之抽卡




	public SVipInfo() {
		vipLevel = 0;
		vipExp = 0;
		vipGold = 0;
		vipMaxLevel = 0;
		vipTimeout = 0;
		weekTime = 0;
		lastCheckTime = 0;
		summonCount = 0;
	}

	/// <summary>
	/// Eight WriteInt calls make up this record, so a reader must consume the same eight ints in
	/// the same order.
	/// </summary>
	public static void Write(Packet os, SVipInfo v){
		os.WriteInt(v.vipLevel);
		os.WriteInt(v.vipExp);
		os.WriteInt(v.vipGold);
		os.WriteInt(v.vipMaxLevel);
		os.WriteInt(v.vipTimeout);
		os.WriteInt(v.weekTime);
		os.WriteInt(v.lastCheckTime);
		os.WriteInt(v.summonCount);
	}

	public static void Read(Packet ins, out SVipInfo v){
		v = new SVipInfo();
		v.vipLevel=ins.ReadInt();
		v.vipExp=ins.ReadInt();
		v.vipGold=ins.ReadInt();
		v.vipMaxLevel=ins.ReadInt();
		v.vipTimeout=ins.ReadInt();
		v.weekTime=ins.ReadInt();
		v.lastCheckTime=ins.ReadInt();
		v.summonCount=ins.ReadInt();
	}
}
/* eof */
