/*
 * Holds the two currency balances as unsigned 32-bit counts and moves them through a Packet as
 * coin, then gold.
 */
using System;
using System.Security.Cryptography;
using UnityEngine;

public class SMoneyInfo {
	public UInt32	coin;	//银钱
	public UInt32	gold;	//金钱




	public SMoneyInfo() {
		coin = 0;
		gold = 0;
	}

	public static void Write(Packet os, SMoneyInfo v){
		os.WriteUint(v.coin);
		os.WriteUint(v.gold);
	}

	public static void Read(Packet ins, out SMoneyInfo v){
		v = new SMoneyInfo();
		v.coin=ins.ReadUint();
		v.gold=ins.ReadUint();
	}
}
/* eof */
