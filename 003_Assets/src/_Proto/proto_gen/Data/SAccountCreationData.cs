/*
 * Carries the account name and nickname for account creation, written and read as two strings in
 * that order. The constructor sets both to non-empty literals, which Read then replaces.
 */
using System.Security.Cryptography;
using UnityEngine;

public class SAccountCreationData {
	public string account = string.Empty;	//账号
	public string nickName = string.Empty;	//昵称





	public SAccountCreationData() {
		account = "account";
		nickName = "nickName";
	}

	public static void Write(Packet os, SAccountCreationData v){
		os.WriteString(v.account);
		os.WriteString(v.nickName);
	}

	public static void Read(Packet ins, out SAccountCreationData v){
		v = new SAccountCreationData();
		v.account=ins.ReadString();
		v.nickName=ins.ReadString();
	}
}
/* eof */
