/*
 * Wraps a card kind, numbered 0 to 6, as a mutable int written to and read from a Packet as one
 * int. The default constructor yields 0, the Close value.
 */
using System;
using System.Security.Cryptography;
using UnityEngine;

public class ECardType {
	public const Int32	eCard_Close  =	0;
	public const Int32	eCard_Cure  =	1;
	public const Int32	eCard_Long  =	2;
	public const Int32	eCard_Exp  =	3;
	public const Int32	eCard_JokerFirst  =	4;
	public const Int32	eCard_JokerSecond  =	5;
	public const Int32	eCard_JokerThird  =	6;





	int	_value;

	public  ECardType()
           {_value=(0);}

	public  ECardType(int v) {
		_value = v;
	}

	public static void Write(Packet ins, ECardType v){
	       ins.WriteInt(v._value);
	}

	public static void Read(Packet os, out ECardType v){
	       v = new ECardType();
	       v._value = os.ReadInt();
	}

	public int Get(){
	       return _value;
	}
	public void Set(int v){
               _value = v;
	}
	/// <summary>
	/// Gives the digits; for example, 4 yields "4".
	/// </summary>
	public string GetString()
	{
		return _value.ToString();
	}
}
/* eof */
