/*
 * Holds one battle record and copies it to and from a Packet. Read must consume the exact sequence
 * Write emits: two ints, two int vectors, a bool, another vector and an int.
 */
using System;
using System.Security.Cryptography;
using UnityEngine;

public class SBattlesData {
	public Int32	ID;
	public Int32	CombatID;
	public vectorInt MonsterID;
	public vectorInt MonsterCount;
	public bool Begin = false;
	public vectorInt NextData;
	public Int32	Flag;



	public SBattlesData() {
		ID = 0;
	}

	public static void Write(Packet os, SBattlesData v){
		os.WriteInt(v.ID);
		os.WriteInt(v.CombatID);
		vectorInt.Write(os,v.MonsterID);
		vectorInt.Write(os,v.MonsterCount);
		os.WriteBool(v.Begin);
		vectorInt.Write(os,v.NextData);
		os.WriteInt(v.Flag);
	}

	/// <summary>
	/// Read always replaces the constructor's zero ID with the value from the stream.
	/// </summary>
	public static void Read(Packet ins, out SBattlesData v){
		v = new SBattlesData();
		v.ID=ins.ReadInt();
		v.CombatID=ins.ReadInt();
		vectorInt.Read(ins, out v.MonsterID);
		vectorInt.Read(ins, out v.MonsterCount);
		v.Begin=ins.ReadBool();
		vectorInt.Read(ins, out v.NextData);
		v.Flag=ins.ReadInt();
	}
}
/* eof */
