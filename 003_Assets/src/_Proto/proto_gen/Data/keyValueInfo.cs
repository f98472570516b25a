/*
 * Tracks a claim count and the last claim time, serialized as a 32-bit int, then a 64-bit long.
 * Both start at zero.
 */
using System;
using System.Security.Cryptography;
using UnityEngine;

public class keyValueInfo {
	public Int32	getnum;	//领取次数
	public Int64	lastGetTime;	//上一次领取时间




	public keyValueInfo() {
		getnum = 0;
		lastGetTime = 0;
	}

	public static void Write(Packet os, keyValueInfo v){
		os.WriteInt(v.getnum);
		os.WriteLong(v.lastGetTime);
	}

	public static void Read(Packet ins, out keyValueInfo v){
		v = new keyValueInfo();
		v.getnum=ins.ReadInt();
		v.lastGetTime=ins.ReadLong();
	}
}
/* eof */
