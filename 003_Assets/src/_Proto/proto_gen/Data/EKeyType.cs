/*
 * Wraps a key kind, None or SendHope, as a mutable int that goes through a Packet as one int. Set
 * and Read store any number without checking it.
 */
using System;
using System.Security.Cryptography;
using UnityEngine;

public class EKeyType {
	public const Int32	eKeyType_None  =	0;
	public const Int32	eKeyType_SendHope  =	1;		//1 希望





	int	_value;

	public  EKeyType()
           {_value=(0);}

	public  EKeyType(int v) {
		_value = v;
	}

	public static void Write(Packet ins, EKeyType v){
	       ins.WriteInt(v._value);
	}

	public static void Read(Packet os, out EKeyType v){
	       v = new EKeyType();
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
