/*
 * Carries a monster's prototype record and serializes it to a Packet in declaration order: ID,
 * card ID, name, level, then the skill list. Read mirrors Write, so reordering either side breaks
 * decoding.
 */
using System;
using System.Security.Cryptography;
using UnityEngine;

public class SMonsterPrototype {
	public Int32	ID;
	public Int32	CardID;
	public string Name = string.Empty;
	public Int32	Level;
	public vectorInt SkillID;



	public SMonsterPrototype() {
		ID = 0;
	}

	public static void Write(Packet os, SMonsterPrototype v){
		os.WriteInt(v.ID);
		os.WriteInt(v.CardID);
		os.WriteString(v.Name);
		os.WriteInt(v.Level);
		vectorInt.Write(os,v.SkillID);
	}

	public static void Read(Packet ins, out SMonsterPrototype v){
		v = new SMonsterPrototype();
		v.ID=ins.ReadInt();
		v.CardID=ins.ReadInt();
		v.Name=ins.ReadString();
		v.Level=ins.ReadInt();
		vectorInt.Read(ins, out v.SkillID);
	}
}
/* eof */
