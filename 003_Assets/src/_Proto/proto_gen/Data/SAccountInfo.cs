/*
 * Carries the login account's identity and flags, serialized as a string, a 64-bit ID and three
 * ints in declaration order. The constructor sets a non-empty account literal and zeroes the rest,
 * and Read overwrites all of them.
 */
using System;
using System.Security.Cryptography;
using UnityEngine;

public class SAccountInfo {
	public string account = string.Empty;	//设备账号
	public Int64	ID;	//社交平台id
	public Int32	type;	//账号类型：0：字符；1：工号;2:其他
	public Int32	usertype;	//0:正常  1:内部账号 2:gm账号
	public Int32	firstlogin;	//账户状态:0:第一次登录，1:非第一次登录





	public SAccountInfo() {
		account = "account";
		ID = 0;
		type = 0;
		usertype = 0;
		firstlogin = 0;
	}

	public static void Write(Packet os, SAccountInfo v){
		os.WriteString(v.account);
		os.WriteLong(v.ID);
		os.WriteInt(v.type);
		os.WriteInt(v.usertype);
		os.WriteInt(v.firstlogin);
	}

	public static void Read(Packet ins, out SAccountInfo v){
		v = new SAccountInfo();
		v.account=ins.ReadString();
		v.ID=ins.ReadLong();
		v.type=ins.ReadInt();
		v.usertype=ins.ReadInt();
		v.firstlogin=ins.ReadInt();
	}
}
/* eof */
