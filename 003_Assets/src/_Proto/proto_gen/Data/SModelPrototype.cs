/*
 * Carries a model's ID, name and two float timings, written and read in declaration order. The
 * constructor only zeroes ID, and the name starts empty until Read replaces it.
 */
using System;
using System.Security.Cryptography;
using UnityEngine;

public class SModelPrototype {
	public Int32	ID;
	public string Name = string.Empty;
	public float	ATkTime;
	public float	MovementAnimSpeed;



	public SModelPrototype() {
		ID = 0;
	}

	public static void Write(Packet os, SModelPrototype v){
		os.WriteInt(v.ID);
		os.WriteString(v.Name);
		os.WriteFloat(v.ATkTime);
		os.WriteFloat(v.MovementAnimSpeed);
	}

	public static void Read(Packet ins, out SModelPrototype v){
		v = new SModelPrototype();
		v.ID=ins.ReadInt();
		v.Name=ins.ReadString();
		v.ATkTime=ins.ReadFloat();
		v.MovementAnimSpeed=ins.ReadFloat();
	}
}
/* eof */
