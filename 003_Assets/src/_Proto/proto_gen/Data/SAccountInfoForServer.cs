/*
 * Holds the server-side account record and serializes all seventeen fields to a Packet in
 * declaration order, mixing strings, 32-bit ints and two 64-bit longs. Read mirrors Write exactly.
 */
using System;
using System.Security.Cryptography;
using UnityEngine;

public class SAccountInfoForServer {
	public string account = string.Empty;	//用户名
	public string password = string.Empty;	//密　　码
	public string realName = string.Empty;	//真实姓名
	public Int64	ID;
	public Int32	gender;	//性别:1:男/2:女
	public Int32	type;	//账户类型:0:普通玩家/1:管理员
	public Int32	usertype;	//0:正常  1:内部账号 2:gm账号
	/// <summary>
	/// This creation time is text, unlike the numeric createTime in SAccountDetailInfo.
	/// </summary>
	public string createTime = string.Empty;	//注册时间
	public Int32	status;	//账户状态:0:在线玩家/1:离线玩家/2:锁定玩家/3:删除账户
	public Int64	statusChangeTime;	//账户状态切换时间
	public Int32	totalOnlineTime;	//账户总在线时间
	public Int32	todayOnlineTime;	//账户今天在线时间,暂时废弃
	public string lastLoginIP = string.Empty;	//上次登录的IP地址,暂时只支持ip,不支持name
	/// <summary>
	/// Stored as a 32-bit int while statusChangeTime is 64-bit, so the two times are not
	/// interchangeable on the wire.
	/// </summary>
	public Int32	lastLoginTime;	//上次登录时间,当前时间-此事件>半小时,则清空今日在线时间
	public Int32	collectLoginDays;	//今天登录天数
	public string currentIP = string.Empty;	//准备登录的IP地址,暂时只支持ip,不支持name
	public Int32	firstlogin;	//账户状态:0:第一次登录，1:非第一次登录





	/// <summary>
	/// Sets fixed non-empty text for account, password and realName, and zero for several numbers.
	/// createTime and both IP strings stay empty, while statusChangeTime, the online-time counters
	/// and firstlogin keep the language default of zero.
	/// </summary>
	public SAccountInfoForServer() {
		account = "account";
		password = "123456";
		realName = "realName";
		ID = 0;
		gender = 0;
		type = 0;
		usertype = 0;
		status = 0;
		lastLoginTime = 0;
		collectLoginDays = 0;
	}

	public static void Write(Packet os, SAccountInfoForServer v){
		os.WriteString(v.account);
		os.WriteString(v.password);
		os.WriteString(v.realName);
		os.WriteLong(v.ID);
		os.WriteInt(v.gender);
		os.WriteInt(v.type);
		os.WriteInt(v.usertype);
		os.WriteString(v.createTime);
		os.WriteInt(v.status);
		os.WriteLong(v.statusChangeTime);
		os.WriteInt(v.totalOnlineTime);
		os.WriteInt(v.todayOnlineTime);
		os.WriteString(v.lastLoginIP);
		os.WriteInt(v.lastLoginTime);
		os.WriteInt(v.collectLoginDays);
		os.WriteString(v.currentIP);
		os.WriteInt(v.firstlogin);
	}

	/// <summary>
	/// Every field is replaced from the stream, so nothing set by the constructor survives a Read.
	/// </summary>
	public static void Read(Packet ins, out SAccountInfoForServer v){
		v = new SAccountInfoForServer();
		v.account=ins.ReadString();
		v.password=ins.ReadString();
		v.realName=ins.ReadString();
		v.ID=ins.ReadLong();
		v.gender=ins.ReadInt();
		v.type=ins.ReadInt();
		v.usertype=ins.ReadInt();
		v.createTime=ins.ReadString();
		v.status=ins.ReadInt();
		v.statusChangeTime=ins.ReadLong();
		v.totalOnlineTime=ins.ReadInt();
		v.todayOnlineTime=ins.ReadInt();
		v.lastLoginIP=ins.ReadString();
		v.lastLoginTime=ins.ReadInt();
		v.collectLoginDays=ins.ReadInt();
		v.currentIP=ins.ReadString();
		v.firstlogin=ins.ReadInt();
	}
}
/* eof */
