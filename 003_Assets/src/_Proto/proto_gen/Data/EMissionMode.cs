/*
 * Wraps the mission mode as a mutable int serialized as one int. The default constructor gives 0,
 * the simple mode, and Set stores any value without checking.
 */
using System;
using System.Security.Cryptography;
using UnityEngine;

public class EMissionMode {
	public const Int32	eSimpleMode  =	0;
	public const Int32	eHardMode  =	1;





	int	_value;

	public  EMissionMode()
           {_value=(0);}

	public  EMissionMode(int v) {
		_value = v;
	}

	public static void Write(Packet ins, EMissionMode v){
	       ins.WriteInt(v._value);
	}

	public static void Read(Packet os, out EMissionMode v){
	       v = new EMissionMode();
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
