/*
 * Holds one skill's prototype record and copies it to and from a Packet field by field in
 * declaration order. Strings, ints, floats and two int vectors are interleaved, and Read mirrors
 * Write exactly, so both methods must change together. Any field added, removed or moved in one
 * method shifts every later read.
 */
using System;
using System.Security.Cryptography;
using UnityEngine;

public class SSkillPrototype {
	public Int32	ID;
	public string Name = string.Empty;
	public string PicID = string.Empty;
	public Int32	Color;
	public Int32	Level;
	public string Des = string.Empty;
	public Int32	UseType;
	public Int32	SkillType;
	public Int32	SubType;
	public Int32	SkillAttribute;
	public float	Para1;
	public float	Para2;
	public float	Time;
	public float	Delay;
	public float	Duration;
	public float	Cooldown;
	public Int32	UserType;
	public vectorInt Mat;
	public vectorInt MatCount;
	public Int32	upgradeTime;
	public Int32	upgradeCost;
	public Int32	debuff;
	public Int32	CooldownType;



	public SSkillPrototype() {
		ID = 0;
	}

	/// <summary>
	/// Three strings sit among the leading ints and six floats follow. Changing a field's type, for
	/// example from int to float, shifts the meaning of every value after it.
	/// </summary>
	public static void Write(Packet os, SSkillPrototype v){
		os.WriteInt(v.ID);
		os.WriteString(v.Name);
		os.WriteString(v.PicID);
		os.WriteInt(v.Color);
		os.WriteInt(v.Level);
		os.WriteString(v.Des);
		os.WriteInt(v.UseType);
		os.WriteInt(v.SkillType);
		os.WriteInt(v.SubType);
		os.WriteInt(v.SkillAttribute);
		os.WriteFloat(v.Para1);
		os.WriteFloat(v.Para2);
		os.WriteFloat(v.Time);
		os.WriteFloat(v.Delay);
		os.WriteFloat(v.Duration);
		os.WriteFloat(v.Cooldown);
		os.WriteInt(v.UserType);
		vectorInt.Write(os,v.Mat);
		vectorInt.Write(os,v.MatCount);
		os.WriteInt(v.upgradeTime);
		os.WriteInt(v.upgradeCost);
		os.WriteInt(v.debuff);
		os.WriteInt(v.CooldownType);
	}

	/// <summary>
	/// Every field is overwritten here, so the constructor's zero ID and the empty strings survive
	/// only on objects built directly in code.
	/// </summary>
	public static void Read(Packet ins, out SSkillPrototype v){
		v = new SSkillPrototype();
		v.ID=ins.ReadInt();
		v.Name=ins.ReadString();
		v.PicID=ins.ReadString();
		v.Color=ins.ReadInt();
		v.Level=ins.ReadInt();
		v.Des=ins.ReadString();
		v.UseType=ins.ReadInt();
		v.SkillType=ins.ReadInt();
		v.SubType=ins.ReadInt();
		v.SkillAttribute=ins.ReadInt();
		v.Para1=ins.ReadFloat();
		v.Para2=ins.ReadFloat();
		v.Time=ins.ReadFloat();
		v.Delay=ins.ReadFloat();
		v.Duration=ins.ReadFloat();
		v.Cooldown=ins.ReadFloat();
		v.UserType=ins.ReadInt();
		vectorInt.Read(ins, out v.Mat);
		vectorInt.Read(ins, out v.MatCount);
		v.upgradeTime=ins.ReadInt();
		v.upgradeCost=ins.ReadInt();
		v.debuff=ins.ReadInt();
		v.CooldownType=ins.ReadInt();
	}
}
/* eof */
