/*
 * Wraps a currency kind as a mutable int moved through a Packet as one int. Min (0) and Max (3)
 * sit just outside the two currencies, Coin at 1 and Gold at 2.
 */
using System;
using System.Security.Cryptography;
using UnityEngine;

public class EMoneyType {
	public const Int32	eMoneyType_Min  =	0;
	public const Int32	eMoneyType_Coin = 1;			//银钱
	public const Int32	eMoneyType_Gold = 2;			//金钱
	public const Int32	eMoneyType_Max = 3;			//最大值





	int	_value;

	public  EMoneyType()
           {_value=(0);}

	public  EMoneyType(int v) {
		_value = v;
	}

	public static void Write(Packet ins, EMoneyType v){
	       ins.WriteInt(v._value);
	}

	public static void Read(Packet os, out EMoneyType v){
	       v = new EMoneyType();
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
