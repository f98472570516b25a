/*
 * Wraps a card star kind as a mutable int sent through a Packet as one int. Nothing checks the
 * value, so Set or Read accept numbers that match no constant, such as 3.
 */
using System;
using System.Security.Cryptography;
using UnityEngine;

public class ECardStarType {
	public const Int32	eCardStarType_none  =	0;
	public const Int32	eCardStarType_event  =	1;
	public const Int32	eCardStarType_boss  =	2;
	public const Int32	eCardStarType_pvp  =	4;






	int	_value;

	public  ECardStarType()
           {_value=(0);}

	public  ECardStarType(int v) {
		_value = v;
	}

	public static void Write(Packet ins, ECardStarType v){
	       ins.WriteInt(v._value);
	}

	public static void Read(Packet os, out ECardStarType v){
	       v = new ECardStarType();
	       v._value = os.ReadInt();
	}

	public int Get(){
	       return _value;
	}
	public void Set(int v){
               _value = v;
	}
	public string GetString()
	{
		return _value.ToString();
	}
}
/* eof */
