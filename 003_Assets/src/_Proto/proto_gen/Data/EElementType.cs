/*
 * Wraps an element kind as a mutable int serialized as one int. The named values start at 1, so a
 * default-constructed instance holds 0, which matches no constant and prints as "0".
 */
using System;
using System.Security.Cryptography;
using UnityEngine;

public class EElementType {
	public const Int32	eElementType_Water  =	1;
	public const Int32	eElementType_Fire  =	2;
	public const Int32	eElementType_Wind  =	3;
	public const Int32	eElementType_Earth  =	4;





	int	_value;

	public  EElementType()
           {_value=(0);}

	public  EElementType(int v) {
		_value = v;
	}

	public static void Write(Packet ins, EElementType v){
	       ins.WriteInt(v._value);
	}

	public static void Read(Packet os, out EElementType v){
	       v = new EElementType();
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
