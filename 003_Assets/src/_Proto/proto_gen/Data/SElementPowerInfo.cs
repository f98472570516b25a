/*
 * Counts the four element crystals and moves them through a Packet as four ints in the order fire,
 * water, wind, earth. This order differs from EElementType's numbering, which puts water first.
 */
using System;
using System.Security.Cryptography;
using UnityEngine;

public class SElementPowerInfo {
	public Int32	elementFire;	//火之结晶个数
	public Int32	elementWater;	//水之结晶个数
	public Int32	elementWind;	//风之结晶个数
	public Int32	elementEarth;	//地之结晶个数




	public SElementPowerInfo() {
		elementFire = 0;
		elementWater = 0;
		elementWind = 0;
		elementEarth = 0;
	}

	public static void Write(Packet os, SElementPowerInfo v){
		os.WriteInt(v.elementFire);
		os.WriteInt(v.elementWater);
		os.WriteInt(v.elementWind);
		os.WriteInt(v.elementEarth);
	}

	public static void Read(Packet ins, out SElementPowerInfo v){
		v = new SElementPowerInfo();
		v.elementFire=ins.ReadInt();
		v.elementWater=ins.ReadInt();
		v.elementWind=ins.ReadInt();
		v.elementEarth=ins.ReadInt();
	}
}
/* eof */
