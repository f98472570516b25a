/*
 * Wraps a system mail kind as a mutable int that is written to and read from a Packet as one int.
 * The constants run from 0 to 39 with 8 and 9 left unassigned, and the default constructor gives
 * None. Nothing validates the number, so Read accepts any int.
 */
using System;
using System.Security.Cryptography;
using UnityEngine;

public class ESystemMailType {
	//可以为 0 表示没有任何类型
	public const Int32	eSysMail_None  =	0;
	public const Int32	eSysMail_AddFriend  =	1;		//添加好有通知
	public const Int32	eSysMail_RefuseFriend  =	2;		//我拒绝对方请求通知
	public const Int32	eSysMail_DeleteFriend  =	3;		//详细
	public const Int32	eSysMail_UseFriendCard  =	4;		//使用好友卡提示
	public const Int32	eSysMail_FinalKillBoss = 5;			//Boss击杀	
	public const Int32	eSysMail_KillBossReward = 6;		//Boss击杀奖励
	public const Int32	eSysMail_KillBossReward_Top = 7;		//Boss击杀奖励
	/// <summary>
	/// Numbering jumps from 7 to 10 here. Neither 8 nor 9 has a constant, so a mail arriving with
	/// either value matches none of these names.
	/// </summary>
	public const Int32	eSysMail_CreateRaidBoss = 10;			//通知全服Boss出现后通知
	public const Int32	eSysMail_Tournament = 11;			//竞技场奖励
	public const Int32	eSysMail_Event = 12;				//活动奖励
	public const Int32	eSysMail_EventPointReward = 13;		//活动点数奖励
	public const Int32	eSysMail_Redeem = 14 ;					//兑换码奖励
	public const Int32	eSysMail_Achievement = 15 ;				//tips:main:platform:archievement
	public const Int32	eSysMail_FirstRecharge = 16 ;			//首次充值
	public const Int32	eSysMail_TotalRecharge = 17 ;			//累计充值
	public const Int32	eSysMail_Vip = 18 ;						//Vip奖励
	public const Int32	eSysMail_TournamentPointReward = 19 ;	//竞技场点数奖励
	public const Int32	eSysMail_FriendCodeLvlReward = 20;		//好友cod朋友等级奖励
	public const Int32	eSysMail_FriendCodeCountlReward = 21;	//好友代码好友数奖励
	public const Int32	eSysMail_BrabevikReward = 22;			//brabevik
	public const Int32	eSysMail_MobageReward = 23;			//mobage奖励
	public const Int32	eSysMail_FriendInviteReward = 24;	//被邀请者+好友数量不超过40，奖励2颗固定的钻石+邀请人数*10颗钻石（每增加2个有20颗钻石，邀请人满20人后，每增加一个会在当前好友数量上每增加1个钻石，以此类推，每个人限制为520颗）
	public const Int32	eSysMail_FriendInviteSuccess = 25;		//邀请三等未充值玩家目标达成，奖励半颗晶石，达成三个目标后，获得一颗晶石
	public const Int32	eSysMail_MissionReward = 26;		//关卡进度奖励
	public const Int32	eSysMail_BossRevengeReward = 27;		//复仇者联盟奖励
	public const Int32	eSysMail_ActivityReward = 28;		//登陆活动
	public const Int32	eSysMail_WorldBossRankReward = 29;		//世界BOSS伤害排名奖励
	public const Int32	eSysMail_dayreward_serial		= 30;			//每日累登
	public const Int32	eSysMail_dayreward_accumulate	= 31;			//每日连登
	public const Int32	eSysMail_levelupReward = 32;                //升级奖励
	public const Int32	eSysMail_fastEndCard = 33;                //提早结束抽卡获取召唤师硬币提示
	public const Int32 eSysMail_SelfDefine = 34;					// 预留的自定义系统邮件

	public const Int32	eSysMail_MonthCard_gold = 35;		//月卡钻石返利
	public const Int32	eSysMail_MonthCard_hope = 36;		//月卡希望返利

    /// <summary>
    /// These three constants continue the numbering at 37 to 39, directly after the month card
    /// values 35 and 36.
    /// </summary>
    public const Int32 eSysMail_GuildAuctionBackDedicate = 37;// 返还公会贡献值
    public const Int32 eSysMail_GuildAuctionGiveItem = 38;    // 发放公会拍卖物品
    public const Int32 eSysMail_GuildPveCompleteRewords = 39; // 公会boss击杀奖励



	/// <summary>
	/// This is the instance's only state; Get, Set, Read and Write all work on it alone.
	/// </summary>
	int	_value;

	public  ESystemMailType()
           {_value=(0);}

	public  ESystemMailType(int v) {
		_value = v;
	}

	/// <summary>
	/// Writes exactly one int, so the reader must call Read at the same position to stay aligned
	/// with the fields that follow.
	/// </summary>
	public static void Write(Packet ins, ESystemMailType v){
	       ins.WriteInt(v._value);
	}

	public static void Read(Packet os, out ESystemMailType v){
	       v = new ESystemMailType();
	       v._value = os.ReadInt();
	}

	public int Get(){
	       return _value;
	}
	public void Set(int v){
               _value = v;
	}
	/// <summary>
	/// Returns the decimal digits, not the constant's name; for example, 26 becomes "26".
	/// </summary>
	public string GetString()
	{
		return _value.ToString();
	}
}
/* eof */
