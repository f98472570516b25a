/*
 * Wraps a boss attack kind as a mutable int that travels through a Packet as a single int. The
 * constants put Invalid at 0 and Max at 4, around One, Two and Three.
 */
using System;
using System.Security.Cryptography;
using UnityEngine;

public class EBossAttackType {
	public const Int32	eBossAttackType_Invalid  =	0;
	public const Int32	eBossAttackType_One  =	1;
	public const Int32	eBossAttackType_Two  =	2;
	public const Int32	eBossAttackType_Three  =	3;
	public const Int32	eBossAttackType_Max  =	4;





	int	_value;

	public  EBossAttackType()
           {_value=(0);}

	public  EBossAttackType(int v) {
		_value = v;
	}

	public static void Write(Packet ins, EBossAttackType v){
	       ins.WriteInt(v._value);
	}

	public static void Read(Packet os, out EBossAttackType v){
	       v = new EBossAttackType();
	       v._value = os.ReadInt();
	}

	public int Get(){
	       return _value;
	}
	public void Set(int v){
               _value = v;
	}
	/// <summary>
	/// Returns the number, not a constant name; for example, 2 gives "2".
	/// </summary>
	public string GetString()
	{
		return _value.ToString();
	}
}
/* eof */
