/*
 * Holds the month card expiry and last check time, both 32-bit ints serialized in that order. The
 * constructor zeroes both, and Read overwrites them.
 */
using System;
using System.Security.Cryptography;
using UnityEngine;

//月卡信息
public class SMonthCardInfo {
	public Int32	monthCardTimeout;	//月卡有效时间, 主要设计让vip的时间可以延后
	public Int32	lastCheckTime;	//上一次检测的时间




	public SMonthCardInfo() {
		monthCardTimeout = 0;
		lastCheckTime = 0;
	}

	public static void Write(Packet os, SMonthCardInfo v){
		os.WriteInt(v.monthCardTimeout);
		os.WriteInt(v.lastCheckTime);
	}

	public static void Read(Packet ins, out SMonthCardInfo v){
		v = new SMonthCardInfo();
		v.monthCardTimeout=ins.ReadInt();
		v.lastCheckTime=ins.ReadInt();
	}
}
/* eof */
