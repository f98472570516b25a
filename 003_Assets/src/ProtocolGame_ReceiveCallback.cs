/*
 * Decodes incoming game-protocol packets and hands their fields to a callback receiver. Parse
 * reads a leading Int32 message id and switches on it to pick one private __parse__ helper. That
 * helper reads the rest of the payload in a fixed order, using Packet's primitive readers or a
 * type's static Read(ins, out value), and passes the values in that same order to the matching On_
 * method of ProtocolGame_ICallbackReceiver. The class keeps no state between calls; only the
 * packet's read position moves, so the id must be consumed before any helper runs. Parse returns
 * true when the id matched a case and false otherwise.
 */
using System;

/// <summary>
/// Sealed, with only static members and no fields, so no instance is needed to decode a packet. The
/// receiver is passed in on every call rather than stored, which lets different receivers share the
/// same decoder.
/// </summary>
public sealed class ProtocolGame_ReceiveCallback
{
	/// <summary>
	/// Payload is an EServerErrorType followed by a string. The enum's own Read consumes its bytes
	/// first, so the string read begins right after it; swapping the two statements would misalign
	/// both values for this message.
	/// </summary>
	private static void __parse__On_RequestTokenResult(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		EServerErrorType param0;
		EServerErrorType.Read(ins, out param0);
		System.String param1 = ins.ReadString();

		receiver.On_RequestTokenResult(param0, param1);
	}

	/// <summary>
	/// Reads a Boolean and then a whole SAccountInfo through that type's Read, and forwards both
	/// unchanged. Neither value is checked here, so a false flag or any decoded account data
	/// reaches On_UserLoginOK exactly as sent.
	/// </summary>
	private static void __parse__On_UserLoginOK(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		System.Boolean param0 = ins.ReadBool();
		SAccountInfo param1;
		SAccountInfo.Read(ins, out param1);

		receiver.On_UserLoginOK(param0, param1);
	}

	/// <summary>
	/// Error code first, then a signed 64-bit value. The Int64 is forwarded as read, so negative
	/// values pass to On_UserLoginFailed untouched.
	/// </summary>
	private static void __parse__On_UserLoginFailed(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		EServerErrorType param0;
		EServerErrorType.Read(ins, out param0);
		System.Int64 param1 = ins.ReadLong();

		receiver.On_UserLoginFailed(param0, param1);
	}

	/// <summary>
	/// Payload is just the error code. After EServerErrorType.Read the packet is not read further
	/// before the receiver is called.
	/// </summary>
	private static void __parse__On_UserCreateAccountResult(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		EServerErrorType param0;
		EServerErrorType.Read(ins, out param0);

		receiver.On_UserCreateAccountResult(param0);
	}

	/// <summary>
	/// Single signed Int32, forwarded with no range check, so zero or negative values reach
	/// On_RechargeGold as sent.
	/// </summary>
	private static void __parse__On_RechargeGold(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		System.Int32 param0 = ins.ReadInt();

		receiver.On_RechargeGold(param0);
	}

	/// <summary>
	/// Single string payload, forwarded to On_RenameNicknameOK without any check on its contents or
	/// length.
	/// </summary>
	private static void __parse__On_RenameNicknameOK(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		System.String param0 = ins.ReadString();

		receiver.On_RenameNicknameOK(param0);
	}

	/// <summary>
	/// Failure counterpart of the rename success message: it carries only an error code and no
	/// string, so the two must stay under separate ids.
	/// </summary>
	private static void __parse__On_RenameNicknameFailed(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		EServerErrorType param0;
		EServerErrorType.Read(ins, out param0);

		receiver.On_RenameNicknameFailed(param0);
	}

	/// <summary>
	/// Same wire shape as the token result: error code, then a string. The receiver gets them in
	/// that order as its two arguments.
	/// </summary>
	private static void __parse__On_InviteFriendCodeResult(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		EServerErrorType param0;
		EServerErrorType.Read(ins, out param0);
		System.String param1 = ins.ReadString();

		receiver.On_InviteFriendCodeResult(param0, param1);
	}

	/// <summary>
	/// The whole payload is one SAccountDetailInfo. Its layout lives entirely in that type's Read,
	/// so a change to the structure affects only that method, not this helper.
	/// </summary>
	private static void __parse__On_UpdateAccountDetailsInfo(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		SAccountDetailInfo param0;
		SAccountDetailInfo.Read(ins, out param0);

		receiver.On_UpdateAccountDetailsInfo(param0);
	}

	/// <summary>
	/// Reads an unsigned 32-bit value; it arrives in On_SetPlayerTutorialResult as UInt32, so it
	/// cannot be negative by type.
	/// </summary>
	private static void __parse__On_SetPlayerTutorialResult(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		System.UInt32 param0 = ins.ReadUint();

		receiver.On_SetPlayerTutorialResult(param0);
	}

	/// <summary>
	/// Two signed Int32 values read back to back; the first read becomes the first argument.
	/// Reversing the reads would swap their meaning at the receiver.
	/// </summary>
	private static void __parse__On_UpdateUserMission(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		System.Int32 param0 = ins.ReadInt();
		System.Int32 param1 = ins.ReadInt();

		receiver.On_UpdateUserMission(param0, param1);
	}

	/// <summary>
	/// Mixed widths: two UInt32 values and then a UInt64. The 64-bit reader must stay last, because
	/// the reads follow the byte order of the payload.
	/// </summary>
	private static void __parse__On_UpdateUserEnergy(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		System.UInt32 param0 = ins.ReadUint();
		System.UInt32 param1 = ins.ReadUint();
		System.UInt64 param2 = ins.ReadUint64();

		receiver.On_UpdateUserEnergy(param0, param1, param2);
	}

	/// <summary>
	/// One UInt32 value. It is passed on as a raw number; no bit or flag handling happens in this
	/// decoder.
	/// </summary>
	private static void __parse__On_UpdateUserFirstFlag(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		System.UInt32 param0 = ins.ReadUint();

		receiver.On_UpdateUserFirstFlag(param0);
	}

	/// <summary>
	/// Three UInt32 values read in order and passed in the same order to On_UpdateExp.
	/// </summary>
	private static void __parse__On_UpdateExp(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		System.UInt32 param0 = ins.ReadUint();
		System.UInt32 param1 = ins.ReadUint();
		System.UInt32 param2 = ins.ReadUint();

		receiver.On_UpdateExp(param0, param1, param2);
	}

	/// <summary>
	/// Single unsigned 32-bit score value forwarded as read.
	/// </summary>
	private static void __parse__On_UpdateBossRevengeScore(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		System.UInt32 param0 = ins.ReadUint();

		receiver.On_UpdateBossRevengeScore(param0);
	}

	/// <summary>
	/// An Int32 then an Int64. The signed 32-bit read comes first; reading the long first would
	/// take bytes that belong to the int.
	/// </summary>
	private static void __parse__On_UpdatePvpContinueWin(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		System.Int32 param0 = ins.ReadInt();
		System.Int64 param1 = ins.ReadLong();

		receiver.On_UpdatePvpContinueWin(param0, param1);
	}

	/// <summary>
	/// Two Int32 values, forwarded in the order read.
	/// </summary>
	private static void __parse__On_UpdatePvpLeftNum(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		System.Int32 param0 = ins.ReadInt();
		System.Int32 param1 = ins.ReadInt();

		receiver.On_UpdatePvpLeftNum(param0, param1);
	}

	/// <summary>
	/// Here the Int32 comes before the error code, unlike most result messages where the error
	/// leads. The order follows this message's wire layout, so it must not be changed to match the
	/// others.
	/// </summary>
	private static void __parse__On_BuyPvpNumResult(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		System.Int32 param0 = ins.ReadInt();
		EServerErrorType param1;
		EServerErrorType.Read(ins, out param1);

		receiver.On_BuyPvpNumResult(param0, param1);
	}

	/// <summary>
	/// Single signed Int32 forwarded without a range check.
	/// </summary>
	private static void __parse__On_UpdateTournamentScore(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		System.Int32 param0 = ins.ReadInt();

		receiver.On_UpdateTournamentScore(param0);
	}

	/// <summary>
	/// Single signed Int32; no validation happens before On_UpdateEventPoint is called.
	/// </summary>
	private static void __parse__On_UpdateEventPoint(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		System.Int32 param0 = ins.ReadInt();

		receiver.On_UpdateEventPoint(param0);
	}

	/// <summary>
	/// Single signed Int32 forwarded to On_UpdateEventMapID as read.
	/// </summary>
	private static void __parse__On_UpdateEventMapID(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		System.Int32 param0 = ins.ReadInt();

		receiver.On_UpdateEventMapID(param0);
	}

	/// <summary>
	/// A Boolean first and the error code second; both reach the receiver in that order.
	/// </summary>
	private static void __parse__On_UserNeedRecoverFightResult(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		System.Boolean param0 = ins.ReadBool();
		EServerErrorType param1;
		EServerErrorType.Read(ins, out param1);

		receiver.On_UserNeedRecoverFightResult(param0, param1);
	}

	/// <summary>
	/// The payload is one SElementPowerInfo decoded entirely by its own Read.
	/// </summary>
	private static void __parse__On_UpdateElementPowerInfo(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		SElementPowerInfo param0;
		SElementPowerInfo.Read(ins, out param0);

		receiver.On_UpdateElementPowerInfo(param0);
	}

	/// <summary>
	/// Single Boolean payload, forwarded as read.
	/// </summary>
	private static void __parse__On_UserNotifyInBattle(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		System.Boolean param0 = ins.ReadBool();

		receiver.On_UserNotifyInBattle(param0);
	}

	/// <summary>
	/// Two UInt32 values, read and forwarded in order.
	/// </summary>
	private static void __parse__On_UpdateAccountFriendCodeInfo(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		System.UInt32 param0 = ins.ReadUint();
		System.UInt32 param1 = ins.ReadUint();

		receiver.On_UpdateAccountFriendCodeInfo(param0, param1);
	}

	/// <summary>
	/// Decodes one SMoneyInfo through its Read and forwards it; no field of it is inspected here.
	/// </summary>
	private static void __parse__On_UpdateMoneyInfo(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		SMoneyInfo param0;
		SMoneyInfo.Read(ins, out param0);

		receiver.On_UpdateMoneyInfo(param0);
	}

	/// <summary>
	/// Single UInt32 value forwarded to On_UpdatePvpMoney.
	/// </summary>
	private static void __parse__On_UpdatePvpMoney(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		System.UInt32 param0 = ins.ReadUint();

		receiver.On_UpdatePvpMoney(param0);
	}

	/// <summary>
	/// One SVipInfo decoded by its own Read and passed on unchanged.
	/// </summary>
	private static void __parse__On_UpdateVIPInfo(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		SVipInfo param0;
		SVipInfo.Read(ins, out param0);

		receiver.On_UpdateVIPInfo(param0);
	}

	/// <summary>
	/// Single signed Int32 forwarded without checks.
	/// </summary>
	private static void __parse__On_UpdateEnergyStone(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		System.Int32 param0 = ins.ReadInt();

		receiver.On_UpdateEnergyStone(param0);
	}

	/// <summary>
	/// An Int32 followed by a vectorRewardItems collection. The collection is read last, so its
	/// Read may consume however many bytes its own encoding needs without affecting any later field
	/// of this message.
	/// </summary>
	private static void __parse__On_CreateMissionGameOK(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		System.Int32 param0 = ins.ReadInt();
		vectorRewardItems param3;
		vectorRewardItems.Read(ins, out param3);

		receiver.On_CreateMissionGameOK(param0, param3);
	}

	/// <summary>
	/// Error-only failure message; the success variant carries an Int32 and a reward list, so the
	/// two must stay under separate ids.
	/// </summary>
	private static void __parse__On_CreateMissionGameFailed(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		EServerErrorType param0;
		EServerErrorType.Read(ins, out param0);

		receiver.On_CreateMissionGameFailed(param0);
	}

	/// <summary>
	/// Payload is only the error code, passed to On_LeaveGameResult.
	/// </summary>
	private static void __parse__On_LeaveGameResult(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		EServerErrorType param0;
		EServerErrorType.Read(ins, out param0);

		receiver.On_LeaveGameResult(param0);
	}

	/// <summary>
	/// A vectorInt comes first, then an Int32 and an ESmallGameType. The vector's Read must consume
	/// all of its encoded elements before ReadInt runs; otherwise the Int32 would be taken from
	/// inside the vector data and the enum after it would be wrong too.
	/// </summary>
	private static void __parse__On_CreateSmallGameOK(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		vectorInt param0;
		vectorInt.Read(ins, out param0);
		System.Int32 param1 = ins.ReadInt();
		ESmallGameType param2;
		ESmallGameType.Read(ins, out param2);

		receiver.On_CreateSmallGameOK(param0, param1, param2);
	}

	/// <summary>
	/// Error-only failure reply, forwarded to On_CreateSmallGameFailed.
	/// </summary>
	private static void __parse__On_CreateSmallGameFailed(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		EServerErrorType param0;
		EServerErrorType.Read(ins, out param0);

		receiver.On_CreateSmallGameFailed(param0);
	}

	/// <summary>
	/// Single error code; nothing else is read.
	/// </summary>
	private static void __parse__On_StartSmallGameResult(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		EServerErrorType param0;
		EServerErrorType.Read(ins, out param0);

		receiver.On_StartSmallGameResult(param0);
	}

	/// <summary>
	/// Two signed Int32 values read in order; On_EndSmallGame receives them in the same positions.
	/// </summary>
	private static void __parse__On_EndSmallGame(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		System.Int32 param0 = ins.ReadInt();
		System.Int32 param1 = ins.ReadInt();

		receiver.On_EndSmallGame(param0, param1);
	}

	/// <summary>
	/// Error-only reply.
	/// </summary>
	private static void __parse__On_QuitSmallGameResult(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		EServerErrorType param0;
		EServerErrorType.Read(ins, out param0);

		receiver.On_QuitSmallGameResult(param0);
	}

	/// <summary>
	/// Error-only reply for PvP game creation.
	/// </summary>
	private static void __parse__On_CreatePvPGameResult(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		EServerErrorType param0;
		EServerErrorType.Read(ins, out param0);

		receiver.On_CreatePvPGameResult(param0);
	}

	/// <summary>
	/// Error-only reply; the start and quit PvP messages share this shape and differ only by id.
	/// </summary>
	private static void __parse__On_StartPvPGameResult(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		EServerErrorType param0;
		EServerErrorType.Read(ins, out param0);

		receiver.On_StartPvPGameResult(param0);
	}

	/// <summary>
	/// Error-only reply; it is decoded exactly like the start message and told apart only by its
	/// id.
	/// </summary>
	private static void __parse__On_QuitPvPGameResult(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		EServerErrorType param0;
		EServerErrorType.Read(ins, out param0);

		receiver.On_QuitPvPGameResult(param0);
	}

	/// <summary>
	/// One SPvPOpponentInfo decoded by its own Read. The revenge success message decodes the same
	/// type the same way.
	/// </summary>
	private static void __parse__On_RequestPvPOpponentOK(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		SPvPOpponentInfo param0;
		SPvPOpponentInfo.Read(ins, out param0);

		receiver.On_RequestPvPOpponentOK(param0);
	}

	/// <summary>
	/// Error-only failure reply.
	/// </summary>
	private static void __parse__On_RequestPvPOpponentFailed(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		EServerErrorType param0;
		EServerErrorType.Read(ins, out param0);

		receiver.On_RequestPvPOpponentFailed(param0);
	}

	/// <summary>
	/// Two collections back to back: a vectorPvPAttackCard and then a vectorSPvPFriendCard. The
	/// second Read starts wherever the first one stops, so the first must consume its full
	/// encoding.
	/// </summary>
	private static void __parse__On_SetPvPAttackCardOK(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		vectorPvPAttackCard param0;
		vectorPvPAttackCard.Read(ins, out param0);
		vectorSPvPFriendCard param1;
		vectorSPvPFriendCard.Read(ins, out param1);

		receiver.On_SetPvPAttackCardOK(param0, param1);
	}

	/// <summary>
	/// Error-only failure reply for setting attack cards.
	/// </summary>
	private static void __parse__On_SetPvPAttackCardFailed(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		EServerErrorType param0;
		EServerErrorType.Read(ins, out param0);

		receiver.On_SetPvPAttackCardFailed(param0);
	}

	/// <summary>
	/// A vectorItemInfos list is read before the error code, so the list is present on the wire
	/// whatever the error value is. Both go to On_CreateIslandGameResult.
	/// </summary>
	private static void __parse__On_CreateIslandGameResult(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		vectorItemInfos param0;
		vectorItemInfos.Read(ins, out param0);
		EServerErrorType param1;
		EServerErrorType.Read(ins, out param1);

		receiver.On_CreateIslandGameResult(param0, param1);
	}

	/// <summary>
	/// Error-only reply.
	/// </summary>
	private static void __parse__On_StartIslandGameResult(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		EServerErrorType param0;
		EServerErrorType.Read(ins, out param0);

		receiver.On_StartIslandGameResult(param0);
	}

	/// <summary>
	/// Error-only reply.
	/// </summary>
	private static void __parse__On_QuitIslandGameResult(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		EServerErrorType param0;
		EServerErrorType.Read(ins, out param0);

		receiver.On_QuitIslandGameResult(param0);
	}

	/// <summary>
	/// Uses the same vectorPvPAttackCard type as the PvP version but without the friend-card list;
	/// only one collection is read.
	/// </summary>
	private static void __parse__On_SetIslandAttackCardOK(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		vectorPvPAttackCard param0;
		vectorPvPAttackCard.Read(ins, out param0);

		receiver.On_SetIslandAttackCardOK(param0);
	}

	/// <summary>
	/// Error-only failure reply.
	/// </summary>
	private static void __parse__On_SetIslandAttackCardFailed(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		EServerErrorType param0;
		EServerErrorType.Read(ins, out param0);

		receiver.On_SetIslandAttackCardFailed(param0);
	}

	/// <summary>
	/// Error-only reply.
	/// </summary>
	private static void __parse__On_ResetLostIslandResult(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		EServerErrorType param0;
		EServerErrorType.Read(ins, out param0);

		receiver.On_ResetLostIslandResult(param0);
	}

	/// <summary>
	/// Single Int64, forwarded to On_DelAttackBattlefieldReport. The same 64-bit type is used in
	/// the update-state and read-result messages further down.
	/// </summary>
	private static void __parse__On_DelAttackBattlefieldReport(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		System.Int64 param0 = ins.ReadLong();

		receiver.On_DelAttackBattlefieldReport(param0);
	}

	/// <summary>
	/// One SBattlefieldReport. The defence update message decodes the same type; only the message
	/// id decides which receiver method gets it.
	/// </summary>
	private static void __parse__On_UpdateAttackBattlefieldReport(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		SBattlefieldReport param0;
		SBattlefieldReport.Read(ins, out param0);

		receiver.On_UpdateAttackBattlefieldReport(param0);
	}

	/// <summary>
	/// Whole list form: one vectorBattlefieldReports collection, decoded by its own Read.
	/// </summary>
	private static void __parse__On_UpdateAttackBattlefieldReportList(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		vectorBattlefieldReports param0;
		vectorBattlefieldReports.Read(ins, out param0);

		receiver.On_UpdateAttackBattlefieldReportList(param0);
	}

	/// <summary>
	/// Single Int64, shaped like the attack-side delete message.
	/// </summary>
	private static void __parse__On_DelDefenceBattlefieldReport(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		System.Int64 param0 = ins.ReadLong();

		receiver.On_DelDefenceBattlefieldReport(param0);
	}

	/// <summary>
	/// Same decoding as the attack-side single update, routed to the defence callback.
	/// </summary>
	private static void __parse__On_UpdateDefenceBattlefieldReport(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		SBattlefieldReport param0;
		SBattlefieldReport.Read(ins, out param0);

		receiver.On_UpdateDefenceBattlefieldReport(param0);
	}

	/// <summary>
	/// Same collection type as the attack-side list.
	/// </summary>
	private static void __parse__On_UpdateDefenceBattlefieldReportList(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		vectorBattlefieldReports param0;
		vectorBattlefieldReports.Read(ins, out param0);

		receiver.On_UpdateDefenceBattlefieldReportList(param0);
	}

	/// <summary>
	/// Int64 then Int32; the 64-bit value is read first.
	/// </summary>
	private static void __parse__On_UpdateDefenceBattlefieldReportState(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		System.Int64 param0 = ins.ReadLong();
		System.Int32 param1 = ins.ReadInt();

		receiver.On_UpdateDefenceBattlefieldReportState(param0, param1);
	}

	/// <summary>
	/// Single Int32 forwarded to On_RequestPvPRankResult.
	/// </summary>
	private static void __parse__On_RequestPvPRankResult(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		System.Int32 param0 = ins.ReadInt();

		receiver.On_RequestPvPRankResult(param0);
	}

	/// <summary>
	/// Single Int32 forwarded to On_RequestEventRankResult.
	/// </summary>
	private static void __parse__On_RequestEventRankResult(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		System.Int32 param0 = ins.ReadInt();

		receiver.On_RequestEventRankResult(param0);
	}

	/// <summary>
	/// Single Int32 forwarded to On_RequestBossRankResult.
	/// </summary>
	private static void __parse__On_RequestBossRankResult(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		System.Int32 param0 = ins.ReadInt();

		receiver.On_RequestBossRankResult(param0);
	}

	/// <summary>
	/// Unlike the other rank results, this one carries an Int64 before the Int32, so the two reads
	/// must stay in this order.
	/// </summary>
	private static void __parse__On_RequestWorldBossRankResult(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		System.Int64 param0 = ins.ReadLong();
		System.Int32 param1 = ins.ReadInt();

		receiver.On_RequestWorldBossRankResult(param0, param1);
	}

	/// <summary>
	/// Three reads: error code, Int64, Boolean. The receiver gets them in that order.
	/// </summary>
	private static void __parse__On_ReadBattlefieldReportResult(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		EServerErrorType param0;
		EServerErrorType.Read(ins, out param0);
		System.Int64 param1 = ins.ReadLong();
		System.Boolean param2 = ins.ReadBool();

		receiver.On_ReadBattlefieldReportResult(param0, param1, param2);
	}

	/// <summary>
	/// Decodes SPvPOpponentInfo exactly as the request success message does.
	/// </summary>
	private static void __parse__On_RevengePvPOpponentOK(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		SPvPOpponentInfo param0;
		SPvPOpponentInfo.Read(ins, out param0);

		receiver.On_RevengePvPOpponentOK(param0);
	}

	/// <summary>
	/// Error-only failure reply.
	/// </summary>
	private static void __parse__On_RevengePvPOpponentFailed(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		EServerErrorType param0;
		EServerErrorType.Read(ins, out param0);

		receiver.On_RevengePvPOpponentFailed(param0);
	}

	/// <summary>
	/// One SBattlefieldReplyInfo decoded by its own Read.
	/// </summary>
	private static void __parse__On_RequestBattlefieldReplyInfoOK(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		SBattlefieldReplyInfo param0;
		SBattlefieldReplyInfo.Read(ins, out param0);

		receiver.On_RequestBattlefieldReplyInfoOK(param0);
	}

	/// <summary>
	/// Error-only failure reply.
	/// </summary>
	private static void __parse__On_RequestBattlefieldReplyInfoFailed(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		EServerErrorType param0;
		EServerErrorType.Read(ins, out param0);

		receiver.On_RequestBattlefieldReplyInfoFailed(param0);
	}

	/// <summary>
	/// The full bag payload is one SBagGroup; all of its layout lives in SBagGroup.Read.
	/// </summary>
	private static void __parse__On_SendBagInfo(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		SBagGroup param0;
		SBagGroup.Read(ins, out param0);

		receiver.On_SendBagInfo(param0);
	}

	/// <summary>
	/// Single signed Int32 forwarded without a range check.
	/// </summary>
	private static void __parse__On_UpdateMonthCardLeftDay(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		System.Int32 param0 = ins.ReadInt();

		receiver.On_UpdateMonthCardLeftDay(param0);
	}

	/// <summary>
	/// Error-only reply.
	/// </summary>
	private static void __parse__On_BuyItemResult(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		EServerErrorType param0;
		EServerErrorType.Read(ins, out param0);

		receiver.On_BuyItemResult(param0);
	}

	/// <summary>
	/// Two signed Int32 values in order.
	/// </summary>
	private static void __parse__On_UpdateLostIslandLevel(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		System.Int32 param0 = ins.ReadInt();
		System.Int32 param1 = ins.ReadInt();

		receiver.On_UpdateLostIslandLevel(param0, param1);
	}

	/// <summary>
	/// A Byte and then a UInt32. This byte-then-uint pair recurs in the item notify messages below;
	/// each helper reads it on its own.
	/// </summary>
	private static void __parse__On_UpdateBagCapacity(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		System.Byte param0 = ins.ReadByte();
		System.UInt32 param1 = ins.ReadUint();

		receiver.On_UpdateBagCapacity(param0, param1);
	}

	/// <summary>
	/// Error code followed by a vectorInt. The list is read whatever the error value is, because
	/// the wire layout always includes it here.
	/// </summary>
	private static void __parse__On_SaleItemFailed(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		EServerErrorType param0;
		EServerErrorType.Read(ins, out param0);
		vectorInt param1;
		vectorInt.Read(ins, out param1);

		receiver.On_SaleItemFailed(param0, param1);
	}

	/// <summary>
	/// No payload: nothing is read after the id, and On_SaleItemSucceed is called with no
	/// arguments.
	/// </summary>
	private static void __parse__On_SaleItemSucceed(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{

		receiver.On_SaleItemSucceed();
	}

	/// <summary>
	/// Three reads: an Int32, an SBuyItemInfo, then a vectorInt. The structure's Read must finish
	/// before the vector starts.
	/// </summary>
	private static void __parse__On_BuyItemSuccAck(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		System.Int32 param0 = ins.ReadInt();
		SBuyItemInfo param1;
		SBuyItemInfo.Read(ins, out param1);
		vectorInt param2;
		vectorInt.Read(ins, out param2);

		receiver.On_BuyItemSuccAck(param0, param1, param2);
	}

	/// <summary>
	/// Error-only failure reply.
	/// </summary>
	private static void __parse__On_SwapItemFailed(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		EServerErrorType param0;
		EServerErrorType.Read(ins, out param0);

		receiver.On_SwapItemFailed(param0);
	}

	/// <summary>
	/// Error-only reply.
	/// </summary>
	private static void __parse__On_UseDevilFruitResult(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		EServerErrorType param0;
		EServerErrorType.Read(ins, out param0);

		receiver.On_UseDevilFruitResult(param0);
	}

	/// <summary>
	/// Int32 first, error code second, the reverse of most result messages.
	/// </summary>
	private static void __parse__On_UseItemResult(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		System.Int32 param0 = ins.ReadInt();
		EServerErrorType param1;
		EServerErrorType.Read(ins, out param1);

		receiver.On_UseItemResult(param0, param1);
	}

	/// <summary>
	/// Two Byte-then-UInt32 pairs read in sequence. The first pair becomes arguments one and two,
	/// the second pair arguments three and four.
	/// </summary>
	private static void __parse__On_NotifyItemSwap(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		System.Byte param0 = ins.ReadByte();
		System.UInt32 param1 = ins.ReadUint();
		System.Byte param2 = ins.ReadByte();
		System.UInt32 param3 = ins.ReadUint();

		receiver.On_NotifyItemSwap(param0, param1, param2, param3);
	}

	/// <summary>
	/// A Byte, then a whole SItemInfo from its own Read.
	/// </summary>
	private static void __parse__On_NotifyItemUpdate(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		System.Byte param0 = ins.ReadByte();
		SItemInfo param1;
		SItemInfo.Read(ins, out param1);

		receiver.On_NotifyItemUpdate(param0, param1);
	}

	/// <summary>
	/// A Byte then a UInt32, the same pair shape as in the bag capacity message.
	/// </summary>
	private static void __parse__On_NotifyItemDestroy(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		System.Byte param0 = ins.ReadByte();
		System.UInt32 param1 = ins.ReadUint();

		receiver.On_NotifyItemDestroy(param0, param1);
	}

	/// <summary>
	/// Error code then Int32.
	/// </summary>
	private static void __parse__On_LevelUpCardResult(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		EServerErrorType param0;
		EServerErrorType.Read(ins, out param0);
		System.Int32 param1 = ins.ReadInt();

		receiver.On_LevelUpCardResult(param0, param1);
	}

	/// <summary>
	/// Error code then Int32, the same shape as the card level-up result.
	/// </summary>
	private static void __parse__On_ExchangeSuperRareCardResult(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		EServerErrorType param0;
		EServerErrorType.Read(ins, out param0);
		System.Int32 param1 = ins.ReadInt();

		receiver.On_ExchangeSuperRareCardResult(param0, param1);
	}

	/// <summary>
	/// Five reads in a fixed order: error, Byte, UInt32, UInt32, Int32. Each read advances the
	/// packet, so inserting or dropping one shifts every later value.
	/// </summary>
	private static void __parse__On_EquipCardSkillResult(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		EServerErrorType param0;
		EServerErrorType.Read(ins, out param0);
		System.Byte param1 = ins.ReadByte();
		System.UInt32 param2 = ins.ReadUint();
		System.UInt32 param3 = ins.ReadUint();
		System.Int32 param4 = ins.ReadInt();

		receiver.On_EquipCardSkillResult(param0, param1, param2, param3, param4);
	}

	/// <summary>
	/// Error, Byte, UInt32, Int32, Int64. Only the last field is 64-bit; a change in any earlier
	/// width would misplace it.
	/// </summary>
	private static void __parse__On_LevelUpSkillResult(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		EServerErrorType param0;
		EServerErrorType.Read(ins, out param0);
		System.Byte param1 = ins.ReadByte();
		System.UInt32 param2 = ins.ReadUint();
		System.Int32 param3 = ins.ReadInt();
		System.Int64 param4 = ins.ReadLong();

		receiver.On_LevelUpSkillResult(param0, param1, param2, param3, param4);
	}

	/// <summary>
	/// Byte, UInt32, Int32 read in order and forwarded to On_SkillCooldownNotiry.
	/// </summary>
	private static void __parse__On_SkillCooldownNotiry(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		System.Byte param0 = ins.ReadByte();
		System.UInt32 param1 = ins.ReadUint();
		System.Int32 param2 = ins.ReadInt();

		receiver.On_SkillCooldownNotiry(param0, param1, param2);
	}

	/// <summary>
	/// Six fields: error, Byte, UInt32, Int32, an ESkillSpeedUpType from its own Read, and a final
	/// Int64. The enum is decoded fifth and the long last, matching the receiver's argument order.
	/// </summary>
	private static void __parse__On_SpeedUpSkillCooldownResult(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		EServerErrorType param0;
		EServerErrorType.Read(ins, out param0);
		System.Byte param1 = ins.ReadByte();
		System.UInt32 param2 = ins.ReadUint();
		System.Int32 param3 = ins.ReadInt();
		ESkillSpeedUpType param4;
		ESkillSpeedUpType.Read(ins, out param4);
		System.Int64 param6 = ins.ReadLong();

		receiver.On_SpeedUpSkillCooldownResult(param0, param1, param2, param3, param4, param6);
	}

	/// <summary>
	/// Single signed Int32.
	/// </summary>
	private static void __parse__On_UpdateSkillTrainNum(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		System.Int32 param0 = ins.ReadInt();

		receiver.On_UpdateSkillTrainNum(param0);
	}

	/// <summary>
	/// Single signed Int32.
	/// </summary>
	private static void __parse__On_UpdateSkillCooldownNum(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		System.Int32 param0 = ins.ReadInt();

		receiver.On_UpdateSkillCooldownNum(param0);
	}

	/// <summary>
	/// One CardSetCollectInfoMap, decoded by its own Read.
	/// </summary>
	private static void __parse__On_UpdateCardSetCollectInfoMap(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		CardSetCollectInfoMap param0;
		CardSetCollectInfoMap.Read(ins, out param0);

		receiver.On_UpdateCardSetCollectInfoMap(param0);
	}

	/// <summary>
	/// Single-entry form: one SCardSetCollectInfo, not the map.
	/// </summary>
	private static void __parse__On_UpdateCardSetCollectInfo(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		SCardSetCollectInfo param0;
		SCardSetCollectInfo.Read(ins, out param0);

		receiver.On_UpdateCardSetCollectInfo(param0);
	}

	/// <summary>
	/// One CardCollectInfoMap, decoded by its own Read.
	/// </summary>
	private static void __parse__On_UpdateCardCollectInfoMap(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		CardCollectInfoMap param0;
		CardCollectInfoMap.Read(ins, out param0);

		receiver.On_UpdateCardCollectInfoMap(param0);
	}

	/// <summary>
	/// Single-entry form: one SCardCollectInfo.
	/// </summary>
	private static void __parse__On_UpdateCardCollectInfo(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		SCardCollectInfo param0;
		SCardCollectInfo.Read(ins, out param0);

		receiver.On_UpdateCardCollectInfo(param0);
	}

	/// <summary>
	/// Int32 then error code.
	/// </summary>
	private static void __parse__On_GetCardSetRewardResult(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		System.Int32 param0 = ins.ReadInt();
		EServerErrorType param1;
		EServerErrorType.Read(ins, out param1);

		receiver.On_GetCardSetRewardResult(param0, param1);
	}

	/// <summary>
	/// Error-only reply.
	/// </summary>
	private static void __parse__On_EvolveCardResult(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		EServerErrorType param0;
		EServerErrorType.Read(ins, out param0);

		receiver.On_EvolveCardResult(param0);
	}

	/// <summary>
	/// Error-only reply.
	/// </summary>
	private static void __parse__On_AdvanceCardResult(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		EServerErrorType param0;
		EServerErrorType.Read(ins, out param0);

		receiver.On_AdvanceCardResult(param0);
	}

	/// <summary>
	/// Error-only reply.
	/// </summary>
	private static void __parse__On_WakeCardResult(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		EServerErrorType param0;
		EServerErrorType.Read(ins, out param0);

		receiver.On_WakeCardResult(param0);
	}

	/// <summary>
	/// Single signed Int32 forwarded to On_updatePopularity.
	/// </summary>
	private static void __parse__On_updatePopularity(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		System.Int32 param0 = ins.ReadInt();

		receiver.On_updatePopularity(param0);
	}

	/// <summary>
	/// Single signed Int32 forwarded to On_updateCrystal.
	/// </summary>
	private static void __parse__On_updateCrystal(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		System.Int32 param0 = ins.ReadInt();

		receiver.On_updateCrystal(param0);
	}

	/// <summary>
	/// Error-only reply.
	/// </summary>
	private static void __parse__On_SpeedUpCardPvPCooldownResult(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		EServerErrorType param0;
		EServerErrorType.Read(ins, out param0);

		receiver.On_SpeedUpCardPvPCooldownResult(param0);
	}

	/// <summary>
	/// Error, Byte, UInt32, an EEquipmentPart from its own Read, then Int32. The enum sits between
	/// the two integer groups, so its Read must consume exactly its own bytes for the final Int32
	/// to line up.
	/// </summary>
	private static void __parse__On_PutOnEquipResult(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		EServerErrorType param0;
		EServerErrorType.Read(ins, out param0);
		System.Byte param1 = ins.ReadByte();
		System.UInt32 param2 = ins.ReadUint();
		EEquipmentPart param3;
		EEquipmentPart.Read(ins, out param3);
		System.Int32 param4 = ins.ReadInt();

		receiver.On_PutOnEquipResult(param0, param1, param2, param3, param4);
	}

	/// <summary>
	/// An EChatType, then two strings read one after the other. The first string read becomes the
	/// second argument and the second string the third.
	/// </summary>
	private static void __parse__On_ChatResponse(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		EChatType param0;
		EChatType.Read(ins, out param0);
		System.String param1 = ins.ReadString();
		System.String param2 = ins.ReadString();

		receiver.On_ChatResponse(param0, param1, param2);
	}

	/// <summary>
	/// Error-only failure reply.
	/// </summary>
	private static void __parse__On_ChatFailed(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		EServerErrorType param0;
		EServerErrorType.Read(ins, out param0);

		receiver.On_ChatFailed(param0);
	}

	/// <summary>
	/// One SRelationInfo decoded by its own Read.
	/// </summary>
	private static void __parse__On_GetRelationDataResult(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		SRelationInfo param0;
		SRelationInfo.Read(ins, out param0);

		receiver.On_GetRelationDataResult(param0);
	}

	/// <summary>
	/// One mapFriendInfos collection decoded by its own Read.
	/// </summary>
	private static void __parse__On_SendFriendList(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		mapFriendInfos param0;
		mapFriendInfos.Read(ins, out param0);

		receiver.On_SendFriendList(param0);
	}

	/// <summary>
	/// Decodes mapFriendApplyInfos; the be-apply list and the random friend list below decode the
	/// same type, so only the message id decides which callback gets it.
	/// </summary>
	private static void __parse__On_SendFriendApllyList(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		mapFriendApplyInfos param0;
		mapFriendApplyInfos.Read(ins, out param0);

		receiver.On_SendFriendApllyList(param0);
	}

	/// <summary>
	/// Same decoding as the apply list, routed to a different callback.
	/// </summary>
	private static void __parse__On_SendFriendBeApplyList(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		mapFriendApplyInfos param0;
		mapFriendApplyInfos.Read(ins, out param0);

		receiver.On_SendFriendBeApplyList(param0);
	}

	/// <summary>
	/// An SFriendApplyInfo structure comes before the error code.
	/// </summary>
	private static void __parse__On_ApplyFriendResult(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		SFriendApplyInfo param0;
		SFriendApplyInfo.Read(ins, out param0);
		EServerErrorType param1;
		EServerErrorType.Read(ins, out param1);

		receiver.On_ApplyFriendResult(param0, param1);
	}

	/// <summary>
	/// Error code first, then an SFriendInfo, the opposite order from the apply result above.
	/// </summary>
	private static void __parse__On_AcceptFriendResult(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		EServerErrorType param0;
		EServerErrorType.Read(ins, out param0);
		SFriendInfo param1;
		SFriendInfo.Read(ins, out param1);

		receiver.On_AcceptFriendResult(param0, param1);
	}

	/// <summary>
	/// A string before the error code.
	/// </summary>
	private static void __parse__On_RefuseFriendResult(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		System.String param0 = ins.ReadString();
		EServerErrorType param1;
		EServerErrorType.Read(ins, out param1);

		receiver.On_RefuseFriendResult(param0, param1);
	}

	/// <summary>
	/// String, Int32, Int64, then the error code last.
	/// </summary>
	private static void __parse__On_GiveEnergyResult(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		System.String param0 = ins.ReadString();
		System.Int32 param1 = ins.ReadInt();
		System.Int64 param2 = ins.ReadLong();
		EServerErrorType param3;
		EServerErrorType.Read(ins, out param3);

		receiver.On_GiveEnergyResult(param0, param1, param2, param3);
	}

	/// <summary>
	/// String then error code.
	/// </summary>
	private static void __parse__On_GetEnergyResult(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		System.String param0 = ins.ReadString();
		EServerErrorType param1;
		EServerErrorType.Read(ins, out param1);

		receiver.On_GetEnergyResult(param0, param1);
	}

	/// <summary>
	/// String then error code.
	/// </summary>
	private static void __parse__On_DeleteFriendResult(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		System.String param0 = ins.ReadString();
		EServerErrorType param1;
		EServerErrorType.Read(ins, out param1);

		receiver.On_DeleteFriendResult(param0, param1);
	}

	/// <summary>
	/// Single string payload.
	/// </summary>
	private static void __parse__On_DeleteFriendNotify(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		System.String param0 = ins.ReadString();

		receiver.On_DeleteFriendNotify(param0);
	}

	/// <summary>
	/// One SFriendInfo, decoded with the same Read used by the accept result.
	/// </summary>
	private static void __parse__On_AddFriendNotify(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		SFriendInfo param0;
		SFriendInfo.Read(ins, out param0);

		receiver.On_AddFriendNotify(param0);
	}

	/// <summary>
	/// Single string payload, forwarded to On_DeleteFriendAppyNotify.
	/// </summary>
	private static void __parse__On_DeleteFriendAppyNotify(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		System.String param0 = ins.ReadString();

		receiver.On_DeleteFriendAppyNotify(param0);
	}

	/// <summary>
	/// One SFriendApplyInfo.
	/// </summary>
	private static void __parse__On_NewFriendApplyNotify(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		SFriendApplyInfo param0;
		SFriendApplyInfo.Read(ins, out param0);

		receiver.On_NewFriendApplyNotify(param0);
	}

	/// <summary>
	/// A string then an Int32.
	/// </summary>
	private static void __parse__On_GiveEnergyNotify(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		System.String param0 = ins.ReadString();
		System.Int32 param1 = ins.ReadInt();

		receiver.On_GiveEnergyNotify(param0, param1);
	}

	/// <summary>
	/// A string then a Boolean.
	/// </summary>
	private static void __parse__On_FriendOnlineNotify(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		System.String param0 = ins.ReadString();
		System.Boolean param1 = ins.ReadBool();

		receiver.On_FriendOnlineNotify(param0, param1);
	}

	/// <summary>
	/// Single signed Int32.
	/// </summary>
	private static void __parse__On_UpdateFriendMaxNum(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		System.Int32 param0 = ins.ReadInt();

		receiver.On_UpdateFriendMaxNum(param0);
	}

	/// <summary>
	/// Same mapFriendApplyInfos type as the apply lists.
	/// </summary>
	private static void __parse__On_GetRandFriendListResult(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		mapFriendApplyInfos param0;
		mapFriendApplyInfos.Read(ins, out param0);

		receiver.On_GetRandFriendListResult(param0);
	}

	/// <summary>
	/// No payload; the receiver is called with no arguments and the packet is not read past the id.
	/// </summary>
	private static void __parse__On_ClearOneDayDataNotify(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{

		receiver.On_ClearOneDayDataNotify();
	}

	/// <summary>
	/// One SFriendApplyInfo, decoded as in the new-apply notify.
	/// </summary>
	private static void __parse__On_NewCandidateFriend(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		SFriendApplyInfo param0;
		SFriendApplyInfo.Read(ins, out param0);

		receiver.On_NewCandidateFriend(param0);
	}

	/// <summary>
	/// SFriendApplyInfo then error code, the same layout as the apply friend result.
	/// </summary>
	private static void __parse__On_GetCharInfoByNicknameResult(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		SFriendApplyInfo param0;
		SFriendApplyInfo.Read(ins, out param0);
		EServerErrorType param1;
		EServerErrorType.Read(ins, out param1);

		receiver.On_GetCharInfoByNicknameResult(param0, param1);
	}

	/// <summary>
	/// A string then an Int64.
	/// </summary>
	private static void __parse__On_UpdateFriendCardUsedTime(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		System.String param0 = ins.ReadString();
		System.Int64 param1 = ins.ReadLong();

		receiver.On_UpdateFriendCardUsedTime(param0, param1);
	}

	/// <summary>
	/// Two strings read in order; the first read is the first argument.
	/// </summary>
	private static void __parse__On_UpdateFriendNickname(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		System.String param0 = ins.ReadString();
		System.String param1 = ins.ReadString();

		receiver.On_UpdateFriendNickname(param0, param1);
	}

	/// <summary>
	/// The error code sits in the middle here: string, error, then Int64.
	/// </summary>
	private static void __parse__On_SkipFriendCardCooldownResult(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		System.String param0 = ins.ReadString();
		EServerErrorType param1;
		EServerErrorType.Read(ins, out param1);
		System.Int64 param2 = ins.ReadLong();

		receiver.On_SkipFriendCardCooldownResult(param0, param1, param2);
	}

	/// <summary>
	/// Error code then an SMailInfo structure.
	/// </summary>
	private static void __parse__On_SendMailResult(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		EServerErrorType param0;
		EServerErrorType.Read(ins, out param0);
		SMailInfo param1;
		SMailInfo.Read(ins, out param1);

		receiver.On_SendMailResult(param0, param1);
	}

	/// <summary>
	/// Int64 then error code.
	/// </summary>
	private static void __parse__On_GetMailKarmaResult(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		System.Int64 param0 = ins.ReadLong();
		EServerErrorType param1;
		EServerErrorType.Read(ins, out param1);

		receiver.On_GetMailKarmaResult(param0, param1);
	}

	/// <summary>
	/// Int64 then error code, the same layout as the karma result.
	/// </summary>
	private static void __parse__On_GetMailCrystalResult(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		System.Int64 param0 = ins.ReadLong();
		EServerErrorType param1;
		EServerErrorType.Read(ins, out param1);

		receiver.On_GetMailCrystalResult(param0, param1);
	}

	/// <summary>
	/// One vectorMailInfos collection. The player mail result below decodes the same type.
	/// </summary>
	private static void __parse__On_RecvNewMail(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		vectorMailInfos param0;
		vectorMailInfos.Read(ins, out param0);

		receiver.On_RecvNewMail(param0);
	}

	/// <summary>
	/// Same collection type as the new-mail message, routed to another callback.
	/// </summary>
	private static void __parse__On_GetPlayerMailResult(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		vectorMailInfos param0;
		vectorMailInfos.Read(ins, out param0);

		receiver.On_GetPlayerMailResult(param0);
	}

	/// <summary>
	/// Error code then a vectorUint64 list.
	/// </summary>
	private static void __parse__On_DeleteMailResult(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		EServerErrorType param0;
		EServerErrorType.Read(ins, out param0);
		vectorUint64 param1;
		vectorUint64.Read(ins, out param1);

		receiver.On_DeleteMailResult(param0, param1);
	}

	/// <summary>
	/// Error, Int64, Int32.
	/// </summary>
	private static void __parse__On_GetMailItemResult(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		EServerErrorType param0;
		EServerErrorType.Read(ins, out param0);
		System.Int64 param1 = ins.ReadLong();
		System.Int32 param2 = ins.ReadInt();

		receiver.On_GetMailItemResult(param0, param1, param2);
	}

	/// <summary>
	/// Int64 then error code.
	/// </summary>
	private static void __parse__On_GetMailAllItemsResult(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		System.Int64 param0 = ins.ReadLong();
		EServerErrorType param1;
		EServerErrorType.Read(ins, out param1);

		receiver.On_GetMailAllItemsResult(param0, param1);
	}

	/// <summary>
	/// Int64 then error code.
	/// </summary>
	private static void __parse__On_GetMailAllResult(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		System.Int64 param0 = ins.ReadLong();
		EServerErrorType param1;
		EServerErrorType.Read(ins, out param1);

		receiver.On_GetMailAllResult(param0, param1);
	}

	/// <summary>
	/// Single Int64, forwarded as read; no conversion to a date or time type happens here.
	/// </summary>
	private static void __parse__On_ServerSystemTimeNotify(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		System.Int64 param0 = ins.ReadLong();

		receiver.On_ServerSystemTimeNotify(param0);
	}

	/// <summary>
	/// Two maps back to back: mapBossInfo, then mapInt64Int64. The first map's Read must consume
	/// all its entries before the second begins.
	/// </summary>
	private static void __parse__On_GetBossListResult(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		mapBossInfo param0;
		mapBossInfo.Read(ins, out param0);
		mapInt64Int64 param1;
		mapInt64Int64.Read(ins, out param1);

		receiver.On_GetBossListResult(param0, param1);
	}

	/// <summary>
	/// Two Int64 values in order.
	/// </summary>
	private static void __parse__On_UpdateBossAttackHP(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		System.Int64 param0 = ins.ReadLong();
		System.Int64 param1 = ins.ReadLong();

		receiver.On_UpdateBossAttackHP(param0, param1);
	}

	/// <summary>
	/// Int64, error code, then an EBossAttackType. The two enums are decoded by their own Read
	/// methods, and the error code must be read before the attack type.
	/// </summary>
	private static void __parse__On_KillBossResult(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		System.Int64 param0 = ins.ReadLong();
		EServerErrorType param1;
		EServerErrorType.Read(ins, out param1);
		EBossAttackType param2;
		EBossAttackType.Read(ins, out param2);

		receiver.On_KillBossResult(param0, param1, param2);
	}

	/// <summary>
	/// One SBossInfo.
	/// </summary>
	private static void __parse__On_NewBossNotify(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		SBossInfo param0;
		SBossInfo.Read(ins, out param0);

		receiver.On_NewBossNotify(param0);
	}

	/// <summary>
	/// Single Int64.
	/// </summary>
	private static void __parse__On_BossOverNotify(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		System.Int64 param0 = ins.ReadLong();

		receiver.On_BossOverNotify(param0);
	}

	/// <summary>
	/// Error-only reply.
	/// </summary>
	private static void __parse__On_CreateFriendBossResult(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		EServerErrorType param0;
		EServerErrorType.Read(ins, out param0);

		receiver.On_CreateFriendBossResult(param0);
	}

	/// <summary>
	/// Error-only reply.
	/// </summary>
	private static void __parse__On_CreateBossRevengeResult(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		EServerErrorType param0;
		EServerErrorType.Read(ins, out param0);

		receiver.On_CreateBossRevengeResult(param0);
	}

	/// <summary>
	/// A signed Int32 followed by an unsigned UInt32; the two reads use different signedness, so
	/// they are not interchangeable.
	/// </summary>
	private static void __parse__On_UpdateBossEnergy(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		System.Int32 param0 = ins.ReadInt();
		System.UInt32 param1 = ins.ReadUint();

		receiver.On_UpdateBossEnergy(param0, param1);
	}

	/// <summary>
	/// SDayReward is read twice in a row, then an Int32 and a vectorInt. The first structure read
	/// becomes the first argument; swapping the out variables would swap the two rewards at the
	/// receiver.
	/// </summary>
	private static void __parse__On_RequestDayRewardOK(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		SDayReward param0;
		SDayReward.Read(ins, out param0);
		SDayReward param1;
		SDayReward.Read(ins, out param1);
		System.Int32 param2 = ins.ReadInt();
		vectorInt param3;
		vectorInt.Read(ins, out param3);

		receiver.On_RequestDayRewardOK(param0, param1, param2, param3);
	}

	/// <summary>
	/// Error-only reply.
	/// </summary>
	private static void __parse__On_TakeAllDayRewarItemAck(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		EServerErrorType param0;
		EServerErrorType.Read(ins, out param0);

		receiver.On_TakeAllDayRewarItemAck(param0);
	}

	/// <summary>
	/// Error-only failure reply.
	/// </summary>
	private static void __parse__On_RequestDayRewardFailed(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		EServerErrorType param0;
		EServerErrorType.Read(ins, out param0);

		receiver.On_RequestDayRewardFailed(param0);
	}

	/// <summary>
	/// One mapIntInt collection.
	/// </summary>
	private static void __parse__On_dayRewardRandomItemOK(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		mapIntInt param0;
		mapIntInt.Read(ins, out param0);

		receiver.On_dayRewardRandomItemOK(param0);
	}

	/// <summary>
	/// Single signed Int32.
	/// </summary>
	private static void __parse__On_SelectDayRewardNTF(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		System.Int32 param0 = ins.ReadInt();

		receiver.On_SelectDayRewardNTF(param0);
	}

	/// <summary>
	/// Error-only reply.
	/// </summary>
	private static void __parse__On_GetLevelupRewardAck(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		EServerErrorType param0;
		EServerErrorType.Read(ins, out param0);

		receiver.On_GetLevelupRewardAck(param0);
	}

	/// <summary>
	/// Int32 then error code.
	/// </summary>
	private static void __parse__On_GetSendHopeEveryDayAck(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		System.Int32 param0 = ins.ReadInt();
		EServerErrorType param1;
		EServerErrorType.Read(ins, out param1);

		receiver.On_GetSendHopeEveryDayAck(param0, param1);
	}

	/// <summary>
	/// One mapCompletedAchievement collection.
	/// </summary>
	private static void __parse__On_SendmapCompletedAchievement(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		mapCompletedAchievement param0;
		mapCompletedAchievement.Read(ins, out param0);

		receiver.On_SendmapCompletedAchievement(param0);
	}

	/// <summary>
	/// Single signed Int32.
	/// </summary>
	private static void __parse__On_SendCompleteAchievement(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		System.Int32 param0 = ins.ReadInt();

		receiver.On_SendCompleteAchievement(param0);
	}

	/// <summary>
	/// One mapCriteriaProgress collection.
	/// </summary>
	private static void __parse__On_SendmapCriteriaProgress(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		mapCriteriaProgress param0;
		mapCriteriaProgress.Read(ins, out param0);

		receiver.On_SendmapCriteriaProgress(param0);
	}

	/// <summary>
	/// Single-entry form: one CriteriaProgress rather than the map.
	/// </summary>
	private static void __parse__On_UpdateCriteriaProgress(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		CriteriaProgress param0;
		CriteriaProgress.Read(ins, out param0);

		receiver.On_UpdateCriteriaProgress(param0);
	}

	/// <summary>
	/// A Boolean, then a vectorShopItemInfos list.
	/// </summary>
	private static void __parse__On_SendShopRareitemTrackInfo(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		System.Boolean param0 = ins.ReadBool();
		vectorShopItemInfos param1;
		vectorShopItemInfos.Read(ins, out param1);

		receiver.On_SendShopRareitemTrackInfo(param0, param1);
	}

	/// <summary>
	/// Int32 then error code.
	/// </summary>
	private static void __parse__On_BuyVIPResult(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		System.Int32 param0 = ins.ReadInt();
		EServerErrorType param1;
		EServerErrorType.Read(ins, out param1);

		receiver.On_BuyVIPResult(param0, param1);
	}

	/// <summary>
	/// Error-only reply.
	/// </summary>
	private static void __parse__On_BuyFreeVIPResult(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		EServerErrorType param0;
		EServerErrorType.Read(ins, out param0);

		receiver.On_BuyFreeVIPResult(param0);
	}

	/// <summary>
	/// Single Boolean.
	/// </summary>
	private static void __parse__On_IsVIPNotify(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		System.Boolean param0 = ins.ReadBool();

		receiver.On_IsVIPNotify(param0);
	}

	/// <summary>
	/// No payload: On_Pong takes no arguments and nothing is read after the id.
	/// </summary>
	private static void __parse__On_Pong(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{

		receiver.On_Pong();
	}

	/// <summary>
	/// Error code then an EExtendType, both decoded by their own Read methods.
	/// </summary>
	private static void __parse__On_ExtendResult(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		EServerErrorType param0;
		EServerErrorType.Read(ins, out param0);
		EExtendType param1;
		EExtendType.Read(ins, out param1);

		receiver.On_ExtendResult(param0, param1);
	}

	/// <summary>
	/// One mapExtendInfos collection.
	/// </summary>
	private static void __parse__On_SendExtendInfoList(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		mapExtendInfos param0;
		mapExtendInfos.Read(ins, out param0);

		receiver.On_SendExtendInfoList(param0);
	}

	/// <summary>
	/// Single-entry form: one SExtendInfo.
	/// </summary>
	private static void __parse__On_SendExtendInfo(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		SExtendInfo param0;
		SExtendInfo.Read(ins, out param0);

		receiver.On_SendExtendInfo(param0);
	}

	/// <summary>
	/// The leaderboard messages from here to the world boss ones all lead with an ELeaderboardType.
	/// Here it is followed by a vectorPvPLeaderBoardInfos list.
	/// </summary>
	private static void __parse__On_RequestPvPLeaderboardOK(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		ELeaderboardType param0;
		ELeaderboardType.Read(ins, out param0);
		vectorPvPLeaderBoardInfos param1;
		vectorPvPLeaderBoardInfos.Read(ins, out param1);

		receiver.On_RequestPvPLeaderboardOK(param0, param1);
	}

	/// <summary>
	/// ELeaderboardType then error code; the failure still names which board it refers to.
	/// </summary>
	private static void __parse__On_RequestPvPLeaderboardFailed(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		ELeaderboardType param0;
		ELeaderboardType.Read(ins, out param0);
		EServerErrorType param1;
		EServerErrorType.Read(ins, out param1);

		receiver.On_RequestPvPLeaderboardFailed(param0, param1);
	}

	/// <summary>
	/// Type and list as in the PvP board, followed by an Int64 and an Int32 that the PvP board does
	/// not carry.
	/// </summary>
	private static void __parse__On_RequestEventLeaderboardOK(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		ELeaderboardType param0;
		ELeaderboardType.Read(ins, out param0);
		vectorPvPLeaderBoardInfos param1;
		vectorPvPLeaderBoardInfos.Read(ins, out param1);
		System.Int64 param2 = ins.ReadLong();
		System.Int32 param3 = ins.ReadInt();

		receiver.On_RequestEventLeaderboardOK(param0, param1, param2, param3);
	}

	/// <summary>
	/// Same shape as the PvP board failure.
	/// </summary>
	private static void __parse__On_RequestEventLeaderboardFailed(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		ELeaderboardType param0;
		ELeaderboardType.Read(ins, out param0);
		EServerErrorType param1;
		EServerErrorType.Read(ins, out param1);

		receiver.On_RequestEventLeaderboardFailed(param0, param1);
	}

	/// <summary>
	/// SEventData, then a vectorEventPointReward list, then a Boolean.
	/// </summary>
	private static void __parse__On_UpdateCurrentEvent(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		SEventData param0;
		SEventData.Read(ins, out param0);
		vectorEventPointReward param1;
		vectorEventPointReward.Read(ins, out param1);
		System.Boolean param2 = ins.ReadBool();

		receiver.On_UpdateCurrentEvent(param0, param1, param2);
	}

	/// <summary>
	/// An STournamentData structure then a Boolean.
	/// </summary>
	private static void __parse__On_UpdateCurrentTournament(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		STournamentData param0;
		STournamentData.Read(ins, out param0);
		System.Boolean param1 = ins.ReadBool();

		receiver.On_UpdateCurrentTournament(param0, param1);
	}

	/// <summary>
	/// Same layout as the PvP board success: type, then list.
	/// </summary>
	private static void __parse__On_RequestBossLeaderboardOK(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		ELeaderboardType param0;
		ELeaderboardType.Read(ins, out param0);
		vectorPvPLeaderBoardInfos param1;
		vectorPvPLeaderBoardInfos.Read(ins, out param1);

		receiver.On_RequestBossLeaderboardOK(param0, param1);
	}

	/// <summary>
	/// Type then error code.
	/// </summary>
	private static void __parse__On_RequestBossLeaderboardFailed(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		ELeaderboardType param0;
		ELeaderboardType.Read(ins, out param0);
		EServerErrorType param1;
		EServerErrorType.Read(ins, out param1);

		receiver.On_RequestBossLeaderboardFailed(param0, param1);
	}

	/// <summary>
	/// Type, then an Int64, then the list. The Int64 comes before the collection here, unlike the
	/// event board where it follows the list.
	/// </summary>
	private static void __parse__On_RequestWorldBossLeaderboardOK(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		ELeaderboardType param0;
		ELeaderboardType.Read(ins, out param0);
		System.Int64 param1 = ins.ReadLong();
		vectorPvPLeaderBoardInfos param2;
		vectorPvPLeaderBoardInfos.Read(ins, out param2);

		receiver.On_RequestWorldBossLeaderboardOK(param0, param1, param2);
	}

	/// <summary>
	/// Type, Int64, then error code.
	/// </summary>
	private static void __parse__On_RequestWorldBossLeaderboardFailed(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		ELeaderboardType param0;
		ELeaderboardType.Read(ins, out param0);
		System.Int64 param1 = ins.ReadLong();
		EServerErrorType param2;
		EServerErrorType.Read(ins, out param2);

		receiver.On_RequestWorldBossLeaderboardFailed(param0, param1, param2);
	}

	/// <summary>
	/// Same SEventData as the event update, but with no reward list: just the structure and a
	/// Boolean.
	/// </summary>
	private static void __parse__On_UpdateCurrentBossEvent(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		SEventData param0;
		SEventData.Read(ins, out param0);
		System.Boolean param1 = ins.ReadBool();

		receiver.On_UpdateCurrentBossEvent(param0, param1);
	}

	/// <summary>
	/// One SDayOnlineRewardInfo.
	/// </summary>
	private static void __parse__On_UpdateDayOnlineRewardInfo(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		SDayOnlineRewardInfo param0;
		SDayOnlineRewardInfo.Read(ins, out param0);

		receiver.On_UpdateDayOnlineRewardInfo(param0);
	}

	/// <summary>
	/// Error code then Int32.
	/// </summary>
	private static void __parse__On_GetDayOnlineRewardResult(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		EServerErrorType param0;
		EServerErrorType.Read(ins, out param0);
		System.Int32 param1 = ins.ReadInt();

		receiver.On_GetDayOnlineRewardResult(param0, param1);
	}

	/// <summary>
	/// One mapMissionControl collection.
	/// </summary>
	private static void __parse__On_SendMissionControlMap(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		mapMissionControl param0;
		mapMissionControl.Read(ins, out param0);

		receiver.On_SendMissionControlMap(param0);
	}

	/// <summary>
	/// An SMissionControlInfo structure and then a Boolean.
	/// </summary>
	private static void __parse__On_UpdateMissionControl(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		SMissionControlInfo param0;
		SMissionControlInfo.Read(ins, out param0);
		System.Boolean param1 = ins.ReadBool();

		receiver.On_UpdateMissionControl(param0, param1);
	}

	/// <summary>
	/// One mapMissionTrack collection.
	/// </summary>
	private static void __parse__On_SendPlayerMissionInfo(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		mapMissionTrack param0;
		mapMissionTrack.Read(ins, out param0);

		receiver.On_SendPlayerMissionInfo(param0);
	}

	/// <summary>
	/// Single-entry form: one SMissionTrackInfo.
	/// </summary>
	private static void __parse__On_UpdateMissionInfo(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		SMissionTrackInfo param0;
		SMissionTrackInfo.Read(ins, out param0);

		receiver.On_UpdateMissionInfo(param0);
	}

	/// <summary>
	/// Int64 then Int32.
	/// </summary>
	private static void __parse__On_UpdateMissionLeftNum(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		System.Int64 param0 = ins.ReadLong();
		System.Int32 param1 = ins.ReadInt();

		receiver.On_UpdateMissionLeftNum(param0, param1);
	}

	/// <summary>
	/// Int64 then error code. The commit and cancel results below use exactly this layout.
	/// </summary>
	private static void __parse__On_AcceptMissionResult(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		System.Int64 param0 = ins.ReadLong();
		EServerErrorType param1;
		EServerErrorType.Read(ins, out param1);

		receiver.On_AcceptMissionResult(param0, param1);
	}

	/// <summary>
	/// Int64 then error code, as in the accept result.
	/// </summary>
	private static void __parse__On_CommitMissionResult(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		System.Int64 param0 = ins.ReadLong();
		EServerErrorType param1;
		EServerErrorType.Read(ins, out param1);

		receiver.On_CommitMissionResult(param0, param1);
	}

	/// <summary>
	/// Int64 then error code, as in the accept result.
	/// </summary>
	private static void __parse__On_CancelMissionResult(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		System.Int64 param0 = ins.ReadLong();
		EServerErrorType param1;
		EServerErrorType.Read(ins, out param1);

		receiver.On_CancelMissionResult(param0, param1);
	}

	/// <summary>
	/// An SBrabevik structure, then the error code.
	/// </summary>
	private static void __parse__On_ProcessBrabevikResult(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		SBrabevik param0;
		SBrabevik.Read(ins, out param0);
		EServerErrorType param1;
		EServerErrorType.Read(ins, out param1);

		receiver.On_ProcessBrabevikResult(param0, param1);
	}

	/// <summary>
	/// One SPlayerBrabevik structure.
	/// </summary>
	private static void __parse__On_SendPlayerBrabevikData(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		SPlayerBrabevik param0;
		SPlayerBrabevik.Read(ins, out param0);

		receiver.On_SendPlayerBrabevikData(param0);
	}

	/// <summary>
	/// One SLeaderBoardDetailInfo.
	/// </summary>
	private static void __parse__On_GetLeaderboardDetailInfoResult(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		SLeaderBoardDetailInfo param0;
		SLeaderBoardDetailInfo.Read(ins, out param0);

		receiver.On_GetLeaderboardDetailInfoResult(param0);
	}

	/// <summary>
	/// Two signed Int32 values in order, forwarded to On_changeGachaAck.
	/// </summary>
	private static void __parse__On_changeGachaAck(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		System.Int32 param0 = ins.ReadInt();
		System.Int32 param1 = ins.ReadInt();

		receiver.On_changeGachaAck(param0, param1);
	}

	/// <summary>
	/// Five Int32 values read in a row; their positions alone tell them apart, so the order of the
	/// reads is the only mapping to the receiver's arguments.
	/// </summary>
	private static void __parse__On_UpdateGachaInfo(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		System.Int32 param0 = ins.ReadInt();
		System.Int32 param1 = ins.ReadInt();
		System.Int32 param2 = ins.ReadInt();
		System.Int32 param3 = ins.ReadInt();
		System.Int32 param4 = ins.ReadInt();

		receiver.On_UpdateGachaInfo(param0, param1, param2, param3, param4);
	}

	/// <summary>
	/// Two mapIntInt collections and then two Int32 values. The first map read becomes the first
	/// argument.
	/// </summary>
	private static void __parse__On_UpdateBoxGachaInfo(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		mapIntInt param0;
		mapIntInt.Read(ins, out param0);
		mapIntInt param1;
		mapIntInt.Read(ins, out param1);
		System.Int32 param2 = ins.ReadInt();
		System.Int32 param3 = ins.ReadInt();

		receiver.On_UpdateBoxGachaInfo(param0, param1, param2, param3);
	}

	/// <summary>
	/// Single signed Int32.
	/// </summary>
	private static void __parse__On_UpdateBossRandNum(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		System.Int32 param0 = ins.ReadInt();

		receiver.On_UpdateBossRandNum(param0);
	}

	/// <summary>
	/// Error, Byte, UInt32, Int32.
	/// </summary>
	private static void __parse__On_LevelupEquipResult(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		EServerErrorType param0;
		EServerErrorType.Read(ins, out param0);
		System.Byte param1 = ins.ReadByte();
		System.UInt32 param2 = ins.ReadUint();
		System.Int32 param3 = ins.ReadInt();

		receiver.On_LevelupEquipResult(param0, param1, param2, param3);
	}

	/// <summary>
	/// Byte, UInt32, Int32.
	/// </summary>
	private static void __parse__On_splitComposeAck(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		System.Byte param0 = ins.ReadByte();
		System.UInt32 param1 = ins.ReadUint();
		System.Int32 param2 = ins.ReadInt();

		receiver.On_splitComposeAck(param0, param1, param2);
	}

	/// <summary>
	/// An EMissionMode then an SPveMapCount.
	/// </summary>
	private static void __parse__On_GetPveMapCountInfoResult(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		EMissionMode param0;
		EMissionMode.Read(ins, out param0);
		SPveMapCount param1;
		SPveMapCount.Read(ins, out param1);

		receiver.On_GetPveMapCountInfoResult(param0, param1);
	}

	/// <summary>
	/// Int32, EMissionMode, then error code last.
	/// </summary>
	private static void __parse__On_ResetPveMapCountResult(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		System.Int32 param0 = ins.ReadInt();
		EMissionMode param1;
		EMissionMode.Read(ins, out param1);
		EServerErrorType param2;
		EServerErrorType.Read(ins, out param2);

		receiver.On_ResetPveMapCountResult(param0, param1, param2);
	}

	/// <summary>
	/// vectorInt, Int32, UInt64, Int32, Int32, UInt64. The refresh result below carries these same
	/// six fields in the same order, preceded by an error code.
	/// </summary>
	private static void __parse__On_RequestLostShopResult(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		vectorInt param0;
		vectorInt.Read(ins, out param0);
		System.Int32 param1 = ins.ReadInt();
		System.UInt64 param2 = ins.ReadUint64();
		System.Int32 param3 = ins.ReadInt();
		System.Int32 param4 = ins.ReadInt();
		System.UInt64 param5 = ins.ReadUint64();

		receiver.On_RequestLostShopResult(param0, param1, param2, param3, param4, param5);
	}

	/// <summary>
	/// Error-only reply.
	/// </summary>
	private static void __parse__On_BuyLostShopItemResult(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		EServerErrorType param0;
		EServerErrorType.Read(ins, out param0);

		receiver.On_BuyLostShopItemResult(param0);
	}

	/// <summary>
	/// Error code then Int32.
	/// </summary>
	private static void __parse__On_UnlockLostShopResult(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		EServerErrorType param0;
		EServerErrorType.Read(ins, out param0);
		System.Int32 param1 = ins.ReadInt();

		receiver.On_UnlockLostShopResult(param0, param1);
	}

	/// <summary>
	/// An error code followed by exactly the six fields of the lost shop request result, in the
	/// same order.
	/// </summary>
	private static void __parse__On_RefreshLostShopResult(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		EServerErrorType param0;
		EServerErrorType.Read(ins, out param0);
		vectorInt param1;
		vectorInt.Read(ins, out param1);
		System.Int32 param2 = ins.ReadInt();
		System.UInt64 param3 = ins.ReadUint64();
		System.Int32 param4 = ins.ReadInt();
		System.Int32 param5 = ins.ReadInt();
		System.UInt64 param6 = ins.ReadUint64();

		receiver.On_RefreshLostShopResult(param0, param1, param2, param3, param4, param5, param6);
	}

	/// <summary>
	/// Single signed Int32.
	/// </summary>
	private static void __parse__On_updateHonor(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		System.Int32 param0 = ins.ReadInt();

		receiver.On_updateHonor(param0);
	}

	/// <summary>
	/// vectorInt, UInt64, Int32, Int32, UInt64. Unlike the lost shop request there is no Int32
	/// before the first UInt64, so the two shops' layouts cannot share a helper.
	/// </summary>
	private static void __parse__On_RequestVIPShopResult(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		vectorInt param0;
		vectorInt.Read(ins, out param0);
		System.UInt64 param1 = ins.ReadUint64();
		System.Int32 param2 = ins.ReadInt();
		System.Int32 param3 = ins.ReadInt();
		System.UInt64 param4 = ins.ReadUint64();

		receiver.On_RequestVIPShopResult(param0, param1, param2, param3, param4);
	}

	/// <summary>
	/// Error-only reply.
	/// </summary>
	private static void __parse__On_BuyVIPShopItemResult(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		EServerErrorType param0;
		EServerErrorType.Read(ins, out param0);

		receiver.On_BuyVIPShopItemResult(param0);
	}

	/// <summary>
	/// Error code then Int32.
	/// </summary>
	private static void __parse__On_UnlockVIPShopResult(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		EServerErrorType param0;
		EServerErrorType.Read(ins, out param0);
		System.Int32 param1 = ins.ReadInt();

		receiver.On_UnlockVIPShopResult(param0, param1);
	}

	/// <summary>
	/// An error code followed by the same five fields as the VIP shop request result.
	/// </summary>
	private static void __parse__On_RefreshVIPShopResult(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		EServerErrorType param0;
		EServerErrorType.Read(ins, out param0);
		vectorInt param1;
		vectorInt.Read(ins, out param1);
		System.UInt64 param2 = ins.ReadUint64();
		System.Int32 param3 = ins.ReadInt();
		System.Int32 param4 = ins.ReadInt();
		System.UInt64 param5 = ins.ReadUint64();

		receiver.On_RefreshVIPShopResult(param0, param1, param2, param3, param4, param5);
	}

	/// <summary>
	/// Int32 then a vectorInt.
	/// </summary>
	private static void __parse__On_UpdateTodayHot(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		System.Int32 param0 = ins.ReadInt();
		vectorInt param1;
		vectorInt.Read(ins, out param1);

		receiver.On_UpdateTodayHot(param0, param1);
	}

	/// <summary>
	/// Error, vectorInt, Int32, UInt64, Int32, UInt64. This request result carries an error code,
	/// unlike the lost and VIP shop requests.
	/// </summary>
	private static void __parse__On_RequestPvpShopResult(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		EServerErrorType param0;
		EServerErrorType.Read(ins, out param0);
		vectorInt param1;
		vectorInt.Read(ins, out param1);
		System.Int32 param2 = ins.ReadInt();
		System.UInt64 param3 = ins.ReadUint64();
		System.Int32 param4 = ins.ReadInt();
		System.UInt64 param5 = ins.ReadUint64();

		receiver.On_RequestPvpShopResult(param0, param1, param2, param3, param4, param5);
	}

	/// <summary>
	/// Error-only reply.
	/// </summary>
	private static void __parse__On_BuyPvpShopItemResult(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		EServerErrorType param0;
		EServerErrorType.Read(ins, out param0);

		receiver.On_BuyPvpShopItemResult(param0);
	}

	/// <summary>
	/// Error code then Int32.
	/// </summary>
	private static void __parse__On_UnlockPvpShopResult(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		EServerErrorType param0;
		EServerErrorType.Read(ins, out param0);
		System.Int32 param1 = ins.ReadInt();

		receiver.On_UnlockPvpShopResult(param0, param1);
	}

	/// <summary>
	/// Same six fields in the same order as the PvP shop request result.
	/// </summary>
	private static void __parse__On_RefreshPvpShopResult(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		EServerErrorType param0;
		EServerErrorType.Read(ins, out param0);
		vectorInt param1;
		vectorInt.Read(ins, out param1);
		System.Int32 param2 = ins.ReadInt();
		System.UInt64 param3 = ins.ReadUint64();
		System.Int32 param4 = ins.ReadInt();
		System.UInt64 param5 = ins.ReadUint64();

		receiver.On_RefreshPvpShopResult(param0, param1, param2, param3, param4, param5);
	}

	/// <summary>
	/// Single UInt64; read with the unsigned 64-bit reader, while the guild member messages below
	/// carry signed Int64 values.
	/// </summary>
	private static void __parse__On_PostGuildId(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		System.UInt64 param0 = ins.ReadUint64();

		receiver.On_PostGuildId(param0);
	}

	/// <summary>
	/// One vectorGuildInfos collection.
	/// </summary>
	private static void __parse__On_GuildRefreshResults(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		vectorGuildInfos param0;
		vectorGuildInfos.Read(ins, out param0);

		receiver.On_GuildRefreshResults(param0);
	}

	/// <summary>
	/// A GuildProperty structure and then a vectorGuildMemberInfos list. The join-passed notify
	/// decodes the same pair in the same order.
	/// </summary>
	private static void __parse__On_GuildDataResults(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		GuildProperty param0;
		GuildProperty.Read(ins, out param0);
		vectorGuildMemberInfos param1;
		vectorGuildMemberInfos.Read(ins, out param1);

		receiver.On_GuildDataResults(param0, param1);
	}

	/// <summary>
	/// One vectorGuildApplicantInfos collection.
	/// </summary>
	private static void __parse__On_GuildApplicantListResults(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		vectorGuildApplicantInfos param0;
		vectorGuildApplicantInfos.Read(ins, out param0);

		receiver.On_GuildApplicantListResults(param0);
	}

	/// <summary>
	/// One GuildInfo structure.
	/// </summary>
	private static void __parse__On_GuildSearchSucceed(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		GuildInfo param0;
		GuildInfo.Read(ins, out param0);

		receiver.On_GuildSearchSucceed(param0);
	}

	/// <summary>
	/// Error-only failure reply.
	/// </summary>
	private static void __parse__On_GuildSearchFailed(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		EServerErrorType param0;
		EServerErrorType.Read(ins, out param0);

		receiver.On_GuildSearchFailed(param0);
	}

	/// <summary>
	/// GuildProperty then one GuildMemberInfo, a single member rather than the list used in the
	/// guild data result.
	/// </summary>
	private static void __parse__On_GuildCreateSucceed(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		GuildProperty param0;
		GuildProperty.Read(ins, out param0);
		GuildMemberInfo param1;
		GuildMemberInfo.Read(ins, out param1);

		receiver.On_GuildCreateSucceed(param0, param1);
	}

	/// <summary>
	/// Error-only failure reply.
	/// </summary>
	private static void __parse__On_GuildCreateFailed(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		EServerErrorType param0;
		EServerErrorType.Read(ins, out param0);

		receiver.On_GuildCreateFailed(param0);
	}

	/// <summary>
	/// No payload; nothing is read after the id.
	/// </summary>
	private static void __parse__On_GuildJoinSucceed(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{

		receiver.On_GuildJoinSucceed();
	}

	/// <summary>
	/// Error-only failure reply.
	/// </summary>
	private static void __parse__On_GuildJoinFailed(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		EServerErrorType param0;
		EServerErrorType.Read(ins, out param0);

		receiver.On_GuildJoinFailed(param0);
	}

	/// <summary>
	/// Int64 then an EGuildJobType. The member job update below has the same layout.
	/// </summary>
	private static void __parse__On_GuildSetJobSucceed(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		System.Int64 param0 = ins.ReadLong();
		EGuildJobType param1;
		EGuildJobType.Read(ins, out param1);

		receiver.On_GuildSetJobSucceed(param0, param1);
	}

	/// <summary>
	/// Error-only failure reply.
	/// </summary>
	private static void __parse__On_GuildSetJobFailed(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		EServerErrorType param0;
		EServerErrorType.Read(ins, out param0);

		receiver.On_GuildSetJobFailed(param0);
	}

	/// <summary>
	/// Single Int64.
	/// </summary>
	private static void __parse__On_GuildFireSucceed(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		System.Int64 param0 = ins.ReadLong();

		receiver.On_GuildFireSucceed(param0);
	}

	/// <summary>
	/// Error-only failure reply.
	/// </summary>
	private static void __parse__On_GuildFireFailed(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		EServerErrorType param0;
		EServerErrorType.Read(ins, out param0);

		receiver.On_GuildFireFailed(param0);
	}

	/// <summary>
	/// No payload.
	/// </summary>
	private static void __parse__On_GuildExitSucceed(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{

		receiver.On_GuildExitSucceed();
	}

	/// <summary>
	/// Error-only failure reply.
	/// </summary>
	private static void __parse__On_GuildExitFailed(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		EServerErrorType param0;
		EServerErrorType.Read(ins, out param0);

		receiver.On_GuildExitFailed(param0);
	}

	/// <summary>
	/// Single Int64.
	/// </summary>
	private static void __parse__On_GuildJoinPassSucceed(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		System.Int64 param0 = ins.ReadLong();

		receiver.On_GuildJoinPassSucceed(param0);
	}

	/// <summary>
	/// Error-only failure reply.
	/// </summary>
	private static void __parse__On_GuildJoinPassFailed(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		EServerErrorType param0;
		EServerErrorType.Read(ins, out param0);

		receiver.On_GuildJoinPassFailed(param0);
	}

	/// <summary>
	/// Single Int64.
	/// </summary>
	private static void __parse__On_GuildJoinRejectSucceed(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		System.Int64 param0 = ins.ReadLong();

		receiver.On_GuildJoinRejectSucceed(param0);
	}

	/// <summary>
	/// Error-only failure reply.
	/// </summary>
	private static void __parse__On_GuildJoinRejectFailed(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		EServerErrorType param0;
		EServerErrorType.Read(ins, out param0);

		receiver.On_GuildJoinRejectFailed(param0);
	}

	/// <summary>
	/// Int64 then UInt32. The dedicate update uses the same pair of types.
	/// </summary>
	private static void __parse__On_GuildMemberUpdate_Lv(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		System.Int64 param0 = ins.ReadLong();
		System.UInt32 param1 = ins.ReadUint();

		receiver.On_GuildMemberUpdate_Lv(param0, param1);
	}

	/// <summary>
	/// Int64 then UInt32, as in the level update.
	/// </summary>
	private static void __parse__On_GuildMemberUpdate_Dedicate(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		System.Int64 param0 = ins.ReadLong();
		System.UInt32 param1 = ins.ReadUint();

		receiver.On_GuildMemberUpdate_Dedicate(param0, param1);
	}

	/// <summary>
	/// Int64 then EGuildJobType, as in the set-job success.
	/// </summary>
	private static void __parse__On_GuildMemberUpdate_Job(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		System.Int64 param0 = ins.ReadLong();
		EGuildJobType param1;
		EGuildJobType.Read(ins, out param1);

		receiver.On_GuildMemberUpdate_Job(param0, param1);
	}

	/// <summary>
	/// One GuildMemberInfo.
	/// </summary>
	private static void __parse__On_GuildNewMemberCame(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		GuildMemberInfo param0;
		GuildMemberInfo.Read(ins, out param0);

		receiver.On_GuildNewMemberCame(param0);
	}

	/// <summary>
	/// Single Int64.
	/// </summary>
	private static void __parse__On_GuildMemberLeave(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		System.Int64 param0 = ins.ReadLong();

		receiver.On_GuildMemberLeave(param0);
	}

	/// <summary>
	/// Single Int64.
	/// </summary>
	private static void __parse__On_GuildMemberFire(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		System.Int64 param0 = ins.ReadLong();

		receiver.On_GuildMemberFire(param0);
	}

	/// <summary>
	/// One GuildApplicantInfo.
	/// </summary>
	private static void __parse__On_GuildNewApplicantCame(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		GuildApplicantInfo param0;
		GuildApplicantInfo.Read(ins, out param0);

		receiver.On_GuildNewApplicantCame(param0);
	}

	/// <summary>
	/// Single Int64.
	/// </summary>
	private static void __parse__On_GuildApplicantInvalid(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		System.Int64 param0 = ins.ReadLong();

		receiver.On_GuildApplicantInvalid(param0);
	}

	/// <summary>
	/// GuildProperty and then vectorGuildMemberInfos, the same decoding as the guild data result.
	/// </summary>
	private static void __parse__On_GuildJoinPassed(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		GuildProperty param0;
		GuildProperty.Read(ins, out param0);
		vectorGuildMemberInfos param1;
		vectorGuildMemberInfos.Read(ins, out param1);

		receiver.On_GuildJoinPassed(param0, param1);
	}

	/// <summary>
	/// No payload.
	/// </summary>
	private static void __parse__On_GuildSetJoinMinLevelSucceed(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{

		receiver.On_GuildSetJoinMinLevelSucceed();
	}

	/// <summary>
	/// Error-only failure reply.
	/// </summary>
	private static void __parse__On_GuildSetJoinMinLevelFailed(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		EServerErrorType param0;
		EServerErrorType.Read(ins, out param0);

		receiver.On_GuildSetJoinMinLevelFailed(param0);
	}

	/// <summary>
	/// No payload.
	/// </summary>
	private static void __parse__On_GuildSetDescriptionSucceed(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{

		receiver.On_GuildSetDescriptionSucceed();
	}

	/// <summary>
	/// Error-only failure reply.
	/// </summary>
	private static void __parse__On_GuildSetDescriptionFailed(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		EServerErrorType param0;
		EServerErrorType.Read(ins, out param0);

		receiver.On_GuildSetDescriptionFailed(param0);
	}

	/// <summary>
	/// Single UInt32.
	/// </summary>
	private static void __parse__On_GuildJoinMinLevel_Update(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		System.UInt32 param0 = ins.ReadUint();

		receiver.On_GuildJoinMinLevel_Update(param0);
	}

	/// <summary>
	/// Single string.
	/// </summary>
	private static void __parse__On_GuildDescription_Update(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		System.String param0 = ins.ReadString();

		receiver.On_GuildDescription_Update(param0);
	}

	/// <summary>
	/// One vectorGuildDynamicInfos collection.
	/// </summary>
	private static void __parse__On_GuildDynamicResults(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		vectorGuildDynamicInfos param0;
		vectorGuildDynamicInfos.Read(ins, out param0);

		receiver.On_GuildDynamicResults(param0);
	}

	/// <summary>
	/// Single signed Int32.
	/// </summary>
	private static void __parse__On_GuildDonationItemSucceed(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		System.Int32 param0 = ins.ReadInt();

		receiver.On_GuildDonationItemSucceed(param0);
	}

	/// <summary>
	/// Error code followed by two Int32 values, so this failure carries more data than the success
	/// message above it.
	/// </summary>
	private static void __parse__On_GuildDonationItemFailed(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		EServerErrorType param0;
		EServerErrorType.Read(ins, out param0);
		System.Int32 param1 = ins.ReadInt();
		System.Int32 param2 = ins.ReadInt();

		receiver.On_GuildDonationItemFailed(param0, param1, param2);
	}

	/// <summary>
	/// Two signed Int32 values in order.
	/// </summary>
	private static void __parse__On_GuildDonationMoneySucceed(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		System.Int32 param0 = ins.ReadInt();
		System.Int32 param1 = ins.ReadInt();

		receiver.On_GuildDonationMoneySucceed(param0, param1);
	}

	/// <summary>
	/// Error-only failure reply.
	/// </summary>
	private static void __parse__On_GuildDonationMoneyFailed(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		EServerErrorType param0;
		EServerErrorType.Read(ins, out param0);

		receiver.On_GuildDonationMoneyFailed(param0);
	}

	/// <summary>
	/// Two signed Int32 values, the same layout as the money donation success.
	/// </summary>
	private static void __parse__On_GuildDonationGoldSucceed(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		System.Int32 param0 = ins.ReadInt();
		System.Int32 param1 = ins.ReadInt();

		receiver.On_GuildDonationGoldSucceed(param0, param1);
	}

	/// <summary>
	/// Error-only failure reply.
	/// </summary>
	private static void __parse__On_GuildDonationGoldFailed(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		EServerErrorType param0;
		EServerErrorType.Read(ins, out param0);

		receiver.On_GuildDonationGoldFailed(param0);
	}

	/// <summary>
	/// No payload.
	/// </summary>
	private static void __parse__On_GuildTerminateSucceed(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{

		receiver.On_GuildTerminateSucceed();
	}

	/// <summary>
	/// Error-only failure reply.
	/// </summary>
	private static void __parse__On_GuildTerminateFailed(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		EServerErrorType param0;
		EServerErrorType.Read(ins, out param0);

		receiver.On_GuildTerminateFailed(param0);
	}

	/// <summary>
	/// No payload; the receiver gets no arguments.
	/// </summary>
	private static void __parse__On_GuildTerminateNotify(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{

		receiver.On_GuildTerminateNotify();
	}

	/// <summary>
	/// No payload.
	/// </summary>
	private static void __parse__On_GuildLeaveUpSucceed(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{

		receiver.On_GuildLeaveUpSucceed();
	}

	/// <summary>
	/// Error-only failure reply.
	/// </summary>
	private static void __parse__On_GuildLeaveUpFailed(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		EServerErrorType param0;
		EServerErrorType.Read(ins, out param0);

		receiver.On_GuildLeaveUpFailed(param0);
	}

	/// <summary>
	/// Two signed Int32 values.
	/// </summary>
	private static void __parse__On_GuildLeaveUpNotify(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		System.Int32 param0 = ins.ReadInt();
		System.Int32 param1 = ins.ReadInt();

		receiver.On_GuildLeaveUpNotify(param0, param1);
	}

	/// <summary>
	/// Int64, then two UInt32 values.
	/// </summary>
	private static void __parse__On_GuildMemberBehaviorNotify(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		System.Int64 param0 = ins.ReadLong();
		System.UInt32 param1 = ins.ReadUint();
		System.UInt32 param2 = ins.ReadUint();

		receiver.On_GuildMemberBehaviorNotify(param0, param1, param2);
	}

	/// <summary>
	/// No payload.
	/// </summary>
	private static void __parse__On_GuildLeaderTransfeSucceed(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{

		receiver.On_GuildLeaderTransfeSucceed();
	}

	/// <summary>
	/// Error-only failure reply.
	/// </summary>
	private static void __parse__On_GuildLeaderTransfeFailed(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		EServerErrorType param0;
		EServerErrorType.Read(ins, out param0);

		receiver.On_GuildLeaderTransfeFailed(param0);
	}

	/// <summary>
	/// Two Int64 values; the first read becomes the first argument.
	/// </summary>
	private static void __parse__On_GuildLeaderTransfeNotify(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		System.Int64 param0 = ins.ReadLong();
		System.Int64 param1 = ins.ReadLong();

		receiver.On_GuildLeaderTransfeNotify(param0, param1);
	}

	/// <summary>
	/// One vectorGuildPveProgress collection.
	/// </summary>
	private static void __parse__On_GuildGetPveProgressSucceed(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		vectorGuildPveProgress param0;
		vectorGuildPveProgress.Read(ins, out param0);

		receiver.On_GuildGetPveProgressSucceed(param0);
	}

	/// <summary>
	/// Error-only failure reply.
	/// </summary>
	private static void __parse__On_GuildGetPveProgressFailed(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		EServerErrorType param0;
		EServerErrorType.Read(ins, out param0);

		receiver.On_GuildGetPveProgressFailed(param0);
	}

	/// <summary>
	/// Single signed Int32.
	/// </summary>
	private static void __parse__On_GuildStartPveSucceed(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		System.Int32 param0 = ins.ReadInt();

		receiver.On_GuildStartPveSucceed(param0);
	}

	/// <summary>
	/// Error-only failure reply.
	/// </summary>
	private static void __parse__On_GuildStartPveFailed(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		EServerErrorType param0;
		EServerErrorType.Read(ins, out param0);

		receiver.On_GuildStartPveFailed(param0);
	}

	/// <summary>
	/// One vectorGuildPveWinRewards collection.
	/// </summary>
	private static void __parse__On_GuildWinPve(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		vectorGuildPveWinRewards param0;
		vectorGuildPveWinRewards.Read(ins, out param0);

		receiver.On_GuildWinPve(param0);
	}

	/// <summary>
	/// Single signed Int32.
	/// </summary>
	private static void __parse__On_GuildResetPveSucceed(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		System.Int32 param0 = ins.ReadInt();

		receiver.On_GuildResetPveSucceed(param0);
	}

	/// <summary>
	/// Error-only failure reply.
	/// </summary>
	private static void __parse__On_GuildResetPveFailed(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		EServerErrorType param0;
		EServerErrorType.Read(ins, out param0);

		receiver.On_GuildResetPveFailed(param0);
	}

	/// <summary>
	/// Int64 then Int32. The reset notify below decodes the same pair.
	/// </summary>
	private static void __parse__On_GuildPveCompleteNotify(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		System.Int64 param0 = ins.ReadLong();
		System.Int32 param1 = ins.ReadInt();

		receiver.On_GuildPveCompleteNotify(param0, param1);
	}

	/// <summary>
	/// Int64 then Int32, as in the complete notify.
	/// </summary>
	private static void __parse__On_GuildPveResetNotify(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		System.Int64 param0 = ins.ReadLong();
		System.Int32 param1 = ins.ReadInt();

		receiver.On_GuildPveResetNotify(param0, param1);
	}

	/// <summary>
	/// One vectorGuildAuctionItems collection.
	/// </summary>
	private static void __parse__On_GuildGetAuctionItemListSucceed(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		vectorGuildAuctionItems param0;
		vectorGuildAuctionItems.Read(ins, out param0);

		receiver.On_GuildGetAuctionItemListSucceed(param0);
	}

	/// <summary>
	/// Error-only failure reply.
	/// </summary>
	private static void __parse__On_GuildGetAuctionItemListFailed(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		EServerErrorType param0;
		EServerErrorType.Read(ins, out param0);

		receiver.On_GuildGetAuctionItemListFailed(param0);
	}

	/// <summary>
	/// Int64 then Int32; the new-price notify uses the same layout.
	/// </summary>
	private static void __parse__On_GuildAuctionPriceSucceed(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		System.Int64 param0 = ins.ReadLong();
		System.Int32 param1 = ins.ReadInt();

		receiver.On_GuildAuctionPriceSucceed(param0, param1);
	}

	/// <summary>
	/// Int64 then the error code, so the failure still carries the 64-bit value read first.
	/// </summary>
	private static void __parse__On_GuildAuctionPriceFailed(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		System.Int64 param0 = ins.ReadLong();
		EServerErrorType param1;
		EServerErrorType.Read(ins, out param1);

		receiver.On_GuildAuctionPriceFailed(param0, param1);
	}

	/// <summary>
	/// Single signed Int32.
	/// </summary>
	private static void __parse__On_GuildLivenessUpdateNotify(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		System.Int32 param0 = ins.ReadInt();

		receiver.On_GuildLivenessUpdateNotify(param0);
	}

	/// <summary>
	/// Int64 then Int32, the same layout as the auction price success.
	/// </summary>
	private static void __parse__On_GuildAuctionItemNewPriceNotify(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		System.Int64 param0 = ins.ReadLong();
		System.Int32 param1 = ins.ReadInt();

		receiver.On_GuildAuctionItemNewPriceNotify(param0, param1);
	}

	/// <summary>
	/// Single Int64.
	/// </summary>
	private static void __parse__On_GuildRemoveApplicantInfo(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		System.Int64 param0 = ins.ReadLong();

		receiver.On_GuildRemoveApplicantInfo(param0);
	}

	/// <summary>
	/// Int32 then a vectorGuildPveRankings list.
	/// </summary>
	private static void __parse__On_GuildPveRankings_succeed(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		System.Int32 param0 = ins.ReadInt();
		vectorGuildPveRankings param1;
		vectorGuildPveRankings.Read(ins, out param1);

		receiver.On_GuildPveRankings_succeed(param0, param1);
	}

	/// <summary>
	/// Error-only failure reply, the last of the helpers Parse can reach.
	/// </summary>
	private static void __parse__On_GuildPveRankings_failed(Packet ins, ProtocolGame_ICallbackReceiver receiver)
	{
		EServerErrorType param0;
		EServerErrorType.Read(ins, out param0);

		receiver.On_GuildPveRankings_failed(param0);
	}

	/// <summary>
	/// The only public entry. The packet must be positioned at the start of a message, because the
	/// first Int32 read is taken as the message id. A true result means a helper consumed the
	/// payload and the receiver was called; false means no case matched and the receiver was not
	/// used.
	/// </summary>
	public static bool Parse(ProtocolGame_ICallbackReceiver receiver, Packet pak)
	{
		int msg_id = 0;
		// The id is read before the switch so that each helper starts at the first payload field.
		// Helpers never read the id themselves.
		msg_id = pak.ReadInt();

		// Each case calls one helper and returns true at once, so no case falls through. The C#
		// compiler rejects duplicate case labels, so one id can map to only one helper. Adding a
		// message needs both a new helper and a new case here.
		switch(msg_id)
		{
		// Example: a leading Int32 of 2117633033 selects the token result helper, which reads an
		// error code and a string, calls On_RequestTokenResult, and Parse returns true.
		case 2117633033:
			__parse__On_RequestTokenResult(pak, receiver);
			return true;
		case 1470820028:
			__parse__On_UserLoginOK(pak, receiver);
			return true;
		case 1964017113:
			__parse__On_UserLoginFailed(pak, receiver);
			return true;
		case 894833317:
			__parse__On_UserCreateAccountResult(pak, receiver);
			return true;
		case 1546426989:
			__parse__On_RechargeGold(pak, receiver);
			return true;
		case 1051671174:
			__parse__On_RenameNicknameOK(pak, receiver);
			return true;
		case 1133518019:
			__parse__On_RenameNicknameFailed(pak, receiver);
			return true;
		case 113862983:
			__parse__On_InviteFriendCodeResult(pak, receiver);
			return true;
		case 381265750:
			__parse__On_UpdateAccountDetailsInfo(pak, receiver);
			return true;
		case 2131068396:
			__parse__On_SetPlayerTutorialResult(pak, receiver);
			return true;
		case 880013850:
			__parse__On_UpdateUserMission(pak, receiver);
			return true;
		case 557691234:
			__parse__On_UpdateUserEnergy(pak, receiver);
			return true;
		case 131916106:
			__parse__On_UpdateUserFirstFlag(pak, receiver);
			return true;
		case 2063120734:
			__parse__On_UpdateExp(pak, receiver);
			return true;
		case 513037100:
			__parse__On_UpdateBossRevengeScore(pak, receiver);
			return true;
		case 1915555834:
			__parse__On_UpdatePvpContinueWin(pak, receiver);
			return true;
		case 2117163872:
			__parse__On_UpdatePvpLeftNum(pak, receiver);
			return true;
		case 626618045:
			__parse__On_BuyPvpNumResult(pak, receiver);
			return true;
		case 691233114:
			__parse__On_UpdateTournamentScore(pak, receiver);
			return true;
		case 2084579741:
			__parse__On_UpdateEventPoint(pak, receiver);
			return true;
		case 1169721936:
			__parse__On_UpdateEventMapID(pak, receiver);
			return true;
		case 1747793840:
			__parse__On_UserNeedRecoverFightResult(pak, receiver);
			return true;
		case 503554034:
			__parse__On_UpdateElementPowerInfo(pak, receiver);
			return true;
		case 111468739:
			__parse__On_UserNotifyInBattle(pak, receiver);
			return true;
		case 1827885579:
			__parse__On_UpdateAccountFriendCodeInfo(pak, receiver);
			return true;
		case 235951099:
			__parse__On_UpdateMoneyInfo(pak, receiver);
			return true;
		case 1763202713:
			__parse__On_UpdatePvpMoney(pak, receiver);
			return true;
		case 1040339868:
			__parse__On_UpdateVIPInfo(pak, receiver);
			return true;
		case 80679162:
			__parse__On_UpdateEnergyStone(pak, receiver);
			return true;
		case 1880450144:
			__parse__On_CreateMissionGameOK(pak, receiver);
			return true;
		case 230053565:
			__parse__On_CreateMissionGameFailed(pak, receiver);
			return true;
		case 1516581552:
			__parse__On_LeaveGameResult(pak, receiver);
			return true;
		case 810756979:
			__parse__On_CreateSmallGameOK(pak, receiver);
			return true;
		case 893441472:
			__parse__On_CreateSmallGameFailed(pak, receiver);
			return true;
		case 485442642:
			__parse__On_StartSmallGameResult(pak, receiver);
			return true;
		case 742171620:
			__parse__On_EndSmallGame(pak, receiver);
			return true;
		case 1321137893:
			__parse__On_QuitSmallGameResult(pak, receiver);
			return true;
		case 1314472699:
			__parse__On_CreatePvPGameResult(pak, receiver);
			return true;
		case 1278016561:
			__parse__On_StartPvPGameResult(pak, receiver);
			return true;
		case 664641516:
			__parse__On_QuitPvPGameResult(pak, receiver);
			return true;
		case 1064599354:
			__parse__On_RequestPvPOpponentOK(pak, receiver);
			return true;
		case 200724919:
			__parse__On_RequestPvPOpponentFailed(pak, receiver);
			return true;
		case 1455926670:
			__parse__On_SetPvPAttackCardOK(pak, receiver);
			return true;
		case 679227979:
			__parse__On_SetPvPAttackCardFailed(pak, receiver);
			return true;
		case 712826774:
			__parse__On_CreateIslandGameResult(pak, receiver);
			return true;
		case 563036488:
			__parse__On_StartIslandGameResult(pak, receiver);
			return true;
		case 517448321:
			__parse__On_QuitIslandGameResult(pak, receiver);
			return true;
		case 912643909:
			__parse__On_SetIslandAttackCardOK(pak, receiver);
			return true;
		case 2080014130:
			__parse__On_SetIslandAttackCardFailed(pak, receiver);
			return true;
		case 1108132291:
			__parse__On_ResetLostIslandResult(pak, receiver);
			return true;
		case 789906837:
			__parse__On_DelAttackBattlefieldReport(pak, receiver);
			return true;
		case 276064419:
			__parse__On_UpdateAttackBattlefieldReport(pak, receiver);
			return true;
		case 1984610709:
			__parse__On_UpdateAttackBattlefieldReportList(pak, receiver);
			return true;
		case 572466303:
			__parse__On_DelDefenceBattlefieldReport(pak, receiver);
			return true;
		case 1978586281:
			__parse__On_UpdateDefenceBattlefieldReport(pak, receiver);
			return true;
		// This label is matched like every other; the switch compares the full Int32, so a small
		// value needs no special handling.
		case 2175867:
			__parse__On_UpdateDefenceBattlefieldReportList(pak, receiver);
			return true;
		case 223474580:
			__parse__On_UpdateDefenceBattlefieldReportState(pak, receiver);
			return true;
		case 2140337398:
			__parse__On_RequestPvPRankResult(pak, receiver);
			return true;
		case 1384056702:
			__parse__On_RequestEventRankResult(pak, receiver);
			return true;
		case 460588851:
			__parse__On_RequestBossRankResult(pak, receiver);
			return true;
		case 2093512595:
			__parse__On_RequestWorldBossRankResult(pak, receiver);
			return true;
		case 495080443:
			__parse__On_ReadBattlefieldReportResult(pak, receiver);
			return true;
		case 1281976115:
			__parse__On_RevengePvPOpponentOK(pak, receiver);
			return true;
		case 260324736:
			__parse__On_RevengePvPOpponentFailed(pak, receiver);
			return true;
		case 1401370807:
			__parse__On_RequestBattlefieldReplyInfoOK(pak, receiver);
			return true;
		case 748380228:
			__parse__On_RequestBattlefieldReplyInfoFailed(pak, receiver);
			return true;
		case 2043675604:
			__parse__On_SendBagInfo(pak, receiver);
			return true;
		case 904033952:
			__parse__On_UpdateMonthCardLeftDay(pak, receiver);
			return true;
		case 687750056:
			__parse__On_BuyItemResult(pak, receiver);
			return true;
		case 777958608:
			__parse__On_UpdateLostIslandLevel(pak, receiver);
			return true;
		case 880827175:
			__parse__On_UpdateBagCapacity(pak, receiver);
			return true;
		case 2001328145:
			__parse__On_SaleItemFailed(pak, receiver);
			return true;
		case 1940545602:
			__parse__On_SaleItemSucceed(pak, receiver);
			return true;
		case 1270854976:
			__parse__On_BuyItemSuccAck(pak, receiver);
			return true;
		case 502312129:
			__parse__On_SwapItemFailed(pak, receiver);
			return true;
		case 452879886:
			__parse__On_UseDevilFruitResult(pak, receiver);
			return true;
		case 788969569:
			__parse__On_UseItemResult(pak, receiver);
			return true;
		case 1344490237:
			__parse__On_NotifyItemSwap(pak, receiver);
			return true;
		case 174697375:
			__parse__On_NotifyItemUpdate(pak, receiver);
			return true;
		case 257960904:
			__parse__On_NotifyItemDestroy(pak, receiver);
			return true;
		case 620592562:
			__parse__On_LevelUpCardResult(pak, receiver);
			return true;
		case 702436869:
			__parse__On_ExchangeSuperRareCardResult(pak, receiver);
			return true;
		case 2098465488:
			__parse__On_EquipCardSkillResult(pak, receiver);
			return true;
		case 876971709:
			__parse__On_LevelUpSkillResult(pak, receiver);
			return true;
		case 395915019:
			__parse__On_SkillCooldownNotiry(pak, receiver);
			return true;
		case 82261113:
			__parse__On_SpeedUpSkillCooldownResult(pak, receiver);
			return true;
		case 918653116:
			__parse__On_UpdateSkillTrainNum(pak, receiver);
			return true;
		case 2083362561:
			__parse__On_UpdateSkillCooldownNum(pak, receiver);
			return true;
		case 5944863:
			__parse__On_UpdateCardSetCollectInfoMap(pak, receiver);
			return true;
		case 940707829:
			__parse__On_UpdateCardSetCollectInfo(pak, receiver);
			return true;
		case 723810891:
			__parse__On_UpdateCardCollectInfoMap(pak, receiver);
			return true;
		case 1269790009:
			__parse__On_UpdateCardCollectInfo(pak, receiver);
			return true;
		case 1653989258:
			__parse__On_GetCardSetRewardResult(pak, receiver);
			return true;
		case 741983728:
			__parse__On_EvolveCardResult(pak, receiver);
			return true;
		case 1382459657:
			__parse__On_AdvanceCardResult(pak, receiver);
			return true;
		case 495593527:
			__parse__On_WakeCardResult(pak, receiver);
			return true;
		case 929504752:
			__parse__On_updatePopularity(pak, receiver);
			return true;
		case 114627607:
			__parse__On_updateCrystal(pak, receiver);
			return true;
		case 762414754:
			__parse__On_SpeedUpCardPvPCooldownResult(pak, receiver);
			return true;
		case 686228241:
			__parse__On_PutOnEquipResult(pak, receiver);
			return true;
		case 749317875:
			__parse__On_ChatResponse(pak, receiver);
			return true;
		case 1334378059:
			__parse__On_ChatFailed(pak, receiver);
			return true;
		case 2090134007:
			__parse__On_GetRelationDataResult(pak, receiver);
			return true;
		case 1483044758:
			__parse__On_SendFriendList(pak, receiver);
			return true;
		// This case and the next decode the same map type; the id alone decides which of the two
		// receiver methods gets the data.
		case 1681997448:
			__parse__On_SendFriendApllyList(pak, receiver);
			return true;
		case 936746861:
			__parse__On_SendFriendBeApplyList(pak, receiver);
			return true;
		case 1431541203:
			__parse__On_ApplyFriendResult(pak, receiver);
			return true;
		case 1670184369:
			__parse__On_AcceptFriendResult(pak, receiver);
			return true;
		case 1751098833:
			__parse__On_RefuseFriendResult(pak, receiver);
			return true;
		case 658483168:
			__parse__On_GiveEnergyResult(pak, receiver);
			return true;
		case 282387865:
			__parse__On_GetEnergyResult(pak, receiver);
			return true;
		case 1757674604:
			__parse__On_DeleteFriendResult(pak, receiver);
			return true;
		case 710611948:
			__parse__On_DeleteFriendNotify(pak, receiver);
			return true;
		case 2016872670:
			__parse__On_AddFriendNotify(pak, receiver);
			return true;
		case 1550553680:
			__parse__On_DeleteFriendAppyNotify(pak, receiver);
			return true;
		case 806566791:
			__parse__On_NewFriendApplyNotify(pak, receiver);
			return true;
		case 1758904160:
			__parse__On_GiveEnergyNotify(pak, receiver);
			return true;
		case 1555558992:
			__parse__On_FriendOnlineNotify(pak, receiver);
			return true;
		case 2033853735:
			__parse__On_UpdateFriendMaxNum(pak, receiver);
			return true;
		case 1193999206:
			__parse__On_GetRandFriendListResult(pak, receiver);
			return true;
		case 1902829056:
			__parse__On_ClearOneDayDataNotify(pak, receiver);
			return true;
		case 555513491:
			__parse__On_NewCandidateFriend(pak, receiver);
			return true;
		case 1837168170:
			__parse__On_GetCharInfoByNicknameResult(pak, receiver);
			return true;
		case 635848503:
			__parse__On_UpdateFriendCardUsedTime(pak, receiver);
			return true;
		case 1912573299:
			__parse__On_UpdateFriendNickname(pak, receiver);
			return true;
		case 44083531:
			__parse__On_SkipFriendCardCooldownResult(pak, receiver);
			return true;
		case 2119364026:
			__parse__On_SendMailResult(pak, receiver);
			return true;
		case 1095185618:
			__parse__On_GetMailKarmaResult(pak, receiver);
			return true;
		case 58841240:
			__parse__On_GetMailCrystalResult(pak, receiver);
			return true;
		case 1681302155:
			__parse__On_RecvNewMail(pak, receiver);
			return true;
		case 1093672909:
			__parse__On_GetPlayerMailResult(pak, receiver);
			return true;
		case 1357183161:
			__parse__On_DeleteMailResult(pak, receiver);
			return true;
		case 1752134567:
			__parse__On_GetMailItemResult(pak, receiver);
			return true;
		case 906686603:
			__parse__On_GetMailAllItemsResult(pak, receiver);
			return true;
		case 650464251:
			__parse__On_GetMailAllResult(pak, receiver);
			return true;
		case 1602838974:
			__parse__On_ServerSystemTimeNotify(pak, receiver);
			return true;
		case 2003043704:
			__parse__On_GetBossListResult(pak, receiver);
			return true;
		case 194234428:
			__parse__On_UpdateBossAttackHP(pak, receiver);
			return true;
		case 942241826:
			__parse__On_KillBossResult(pak, receiver);
			return true;
		case 866392392:
			__parse__On_NewBossNotify(pak, receiver);
			return true;
		case 611559764:
			__parse__On_BossOverNotify(pak, receiver);
			return true;
		case 20935718:
			__parse__On_CreateFriendBossResult(pak, receiver);
			return true;
		case 1032127608:
			__parse__On_CreateBossRevengeResult(pak, receiver);
			return true;
		case 1078836472:
			__parse__On_UpdateBossEnergy(pak, receiver);
			return true;
		case 923838354:
			__parse__On_RequestDayRewardOK(pak, receiver);
			return true;
		case 474381417:
			__parse__On_TakeAllDayRewarItemAck(pak, receiver);
			return true;
		case 2038834575:
			__parse__On_RequestDayRewardFailed(pak, receiver);
			return true;
		case 1506941095:
			__parse__On_dayRewardRandomItemOK(pak, receiver);
			return true;
		case 1800338347:
			__parse__On_SelectDayRewardNTF(pak, receiver);
			return true;
		case 1243493299:
			__parse__On_GetLevelupRewardAck(pak, receiver);
			return true;
		case 1095659764:
			__parse__On_GetSendHopeEveryDayAck(pak, receiver);
			return true;
		case 2115909878:
			__parse__On_SendmapCompletedAchievement(pak, receiver);
			return true;
		case 298629068:
			__parse__On_SendCompleteAchievement(pak, receiver);
			return true;
		case 1286995450:
			__parse__On_SendmapCriteriaProgress(pak, receiver);
			return true;
		case 984896135:
			__parse__On_UpdateCriteriaProgress(pak, receiver);
			return true;
		case 935064488:
			__parse__On_SendShopRareitemTrackInfo(pak, receiver);
			return true;
		case 15833886:
			__parse__On_BuyVIPResult(pak, receiver);
			return true;
		case 1522204102:
			__parse__On_BuyFreeVIPResult(pak, receiver);
			return true;
		case 1661439782:
			__parse__On_IsVIPNotify(pak, receiver);
			return true;
		// Example: an id of 1563254366 reaches the Pong helper, which reads nothing more, calls
		// On_Pong with no arguments, and Parse returns true.
		case 1563254366:
			__parse__On_Pong(pak, receiver);
			return true;
		case 1178859669:
			__parse__On_ExtendResult(pak, receiver);
			return true;
		case 1059361476:
			__parse__On_SendExtendInfoList(pak, receiver);
			return true;
		case 1005590562:
			__parse__On_SendExtendInfo(pak, receiver);
			return true;
		case 875389664:
			__parse__On_RequestPvPLeaderboardOK(pak, receiver);
			return true;
		case 1421663549:
			__parse__On_RequestPvPLeaderboardFailed(pak, receiver);
			return true;
		case 1623163704:
			__parse__On_RequestEventLeaderboardOK(pak, receiver);
			return true;
		case 2054138133:
			__parse__On_RequestEventLeaderboardFailed(pak, receiver);
			return true;
		case 1268360740:
			__parse__On_UpdateCurrentEvent(pak, receiver);
			return true;
		case 1137783279:
			__parse__On_UpdateCurrentTournament(pak, receiver);
			return true;
		case 873055951:
			__parse__On_RequestBossLeaderboardOK(pak, receiver);
			return true;
		case 1646749148:
			__parse__On_RequestBossLeaderboardFailed(pak, receiver);
			return true;
		case 1958129903:
			__parse__On_RequestWorldBossLeaderboardOK(pak, receiver);
			return true;
		case 1525692924:
			__parse__On_RequestWorldBossLeaderboardFailed(pak, receiver);
			return true;
		case 550702895:
			__parse__On_UpdateCurrentBossEvent(pak, receiver);
			return true;
		case 430739933:
			__parse__On_UpdateDayOnlineRewardInfo(pak, receiver);
			return true;
		case 971450783:
			__parse__On_GetDayOnlineRewardResult(pak, receiver);
			return true;
		case 284635037:
			__parse__On_SendMissionControlMap(pak, receiver);
			return true;
		case 391442192:
			__parse__On_UpdateMissionControl(pak, receiver);
			return true;
		case 51750251:
			__parse__On_SendPlayerMissionInfo(pak, receiver);
			return true;
		case 1493390795:
			__parse__On_UpdateMissionInfo(pak, receiver);
			return true;
		case 301619834:
			__parse__On_UpdateMissionLeftNum(pak, receiver);
			return true;
		case 23119979:
			__parse__On_AcceptMissionResult(pak, receiver);
			return true;
		case 7114932:
			__parse__On_CommitMissionResult(pak, receiver);
			return true;
		case 2026191009:
			__parse__On_CancelMissionResult(pak, receiver);
			return true;
		case 956680551:
			__parse__On_ProcessBrabevikResult(pak, receiver);
			return true;
		case 1751033394:
			__parse__On_SendPlayerBrabevikData(pak, receiver);
			return true;
		case 108194441:
			__parse__On_GetLeaderboardDetailInfoResult(pak, receiver);
			return true;
		case 637674265:
			__parse__On_changeGachaAck(pak, receiver);
			return true;
		case 2041530889:
			__parse__On_UpdateGachaInfo(pak, receiver);
			return true;
		case 2130316520:
			__parse__On_UpdateBoxGachaInfo(pak, receiver);
			return true;
		case 1798726901:
			__parse__On_UpdateBossRandNum(pak, receiver);
			return true;
		case 967135424:
			__parse__On_LevelupEquipResult(pak, receiver);
			return true;
		case 1438442699:
			__parse__On_splitComposeAck(pak, receiver);
			return true;
		case 1455020289:
			__parse__On_GetPveMapCountInfoResult(pak, receiver);
			return true;
		case 840684190:
			__parse__On_ResetPveMapCountResult(pak, receiver);
			return true;
		case 1312253996:
			__parse__On_RequestLostShopResult(pak, receiver);
			return true;
		case 1059314358:
			__parse__On_BuyLostShopItemResult(pak, receiver);
			return true;
		case 1682636737:
			__parse__On_UnlockLostShopResult(pak, receiver);
			return true;
		case 88895636:
			__parse__On_RefreshLostShopResult(pak, receiver);
			return true;
		case 2034822939:
			__parse__On_updateHonor(pak, receiver);
			return true;
		case 475919887:
			__parse__On_RequestVIPShopResult(pak, receiver);
			return true;
		case 1815751999:
			__parse__On_BuyVIPShopItemResult(pak, receiver);
			return true;
		case 1757401622:
			__parse__On_UnlockVIPShopResult(pak, receiver);
			return true;
		case 1253445511:
			__parse__On_RefreshVIPShopResult(pak, receiver);
			return true;
		case 1811473047:
			__parse__On_UpdateTodayHot(pak, receiver);
			return true;
		case 1549270568:
			__parse__On_RequestPvpShopResult(pak, receiver);
			return true;
		case 182289192:
			__parse__On_BuyPvpShopItemResult(pak, receiver);
			return true;
		case 683268655:
			__parse__On_UnlockPvpShopResult(pak, receiver);
			return true;
		case 179312544:
			__parse__On_RefreshPvpShopResult(pak, receiver);
			return true;
		case 1426274652:
			__parse__On_PostGuildId(pak, receiver);
			return true;
		case 1315424:
			__parse__On_GuildRefreshResults(pak, receiver);
			return true;
		case 1373141615:
			__parse__On_GuildDataResults(pak, receiver);
			return true;
		case 1597800503:
			__parse__On_GuildApplicantListResults(pak, receiver);
			return true;
		case 379849757:
			__parse__On_GuildSearchSucceed(pak, receiver);
			return true;
		case 841904090:
			__parse__On_GuildSearchFailed(pak, receiver);
			return true;
		case 1787937517:
			__parse__On_GuildCreateSucceed(pak, receiver);
			return true;
		case 1934591178:
			__parse__On_GuildCreateFailed(pak, receiver);
			return true;
		case 514731659:
			__parse__On_GuildJoinSucceed(pak, receiver);
			return true;
		case 793754708:
			__parse__On_GuildJoinFailed(pak, receiver);
			return true;
		case 2135864186:
			__parse__On_GuildSetJobSucceed(pak, receiver);
			return true;
		case 1560207993:
			__parse__On_GuildSetJobFailed(pak, receiver);
			return true;
		case 995869147:
			__parse__On_GuildFireSucceed(pak, receiver);
			return true;
		case 567925444:
			__parse__On_GuildFireFailed(pak, receiver);
			return true;
		case 1534422779:
			__parse__On_GuildExitSucceed(pak, receiver);
			return true;
		case 703180580:
			__parse__On_GuildExitFailed(pak, receiver);
			return true;
		case 762789682:
			__parse__On_GuildJoinPassSucceed(pak, receiver);
			return true;
		case 1008757345:
			__parse__On_GuildJoinPassFailed(pak, receiver);
			return true;
		case 1919099908:
			__parse__On_GuildJoinRejectSucceed(pak, receiver);
			return true;
		case 1820841383:
			__parse__On_GuildJoinRejectFailed(pak, receiver);
			return true;
		case 466444517:
			__parse__On_GuildMemberUpdate_Lv(pak, receiver);
			return true;
		case 320623772:
			__parse__On_GuildMemberUpdate_Dedicate(pak, receiver);
			return true;
		case 974654442:
			__parse__On_GuildMemberUpdate_Job(pak, receiver);
			return true;
		case 1946274035:
			__parse__On_GuildNewMemberCame(pak, receiver);
			return true;
		case 114557200:
			__parse__On_GuildMemberLeave(pak, receiver);
			return true;
		case 807107037:
			__parse__On_GuildMemberFire(pak, receiver);
			return true;
		case 183799889:
			__parse__On_GuildNewApplicantCame(pak, receiver);
			return true;
		case 1833024834:
			__parse__On_GuildApplicantInvalid(pak, receiver);
			return true;
		case 64195615:
			__parse__On_GuildJoinPassed(pak, receiver);
			return true;
		case 1102636045:
			__parse__On_GuildSetJoinMinLevelSucceed(pak, receiver);
			return true;
		case 1945752874:
			__parse__On_GuildSetJoinMinLevelFailed(pak, receiver);
			return true;
		case 384018075:
			__parse__On_GuildSetDescriptionSucceed(pak, receiver);
			return true;
		case 2136983300:
			__parse__On_GuildSetDescriptionFailed(pak, receiver);
			return true;
		case 1589965747:
			__parse__On_GuildJoinMinLevel_Update(pak, receiver);
			return true;
		case 1778714417:
			__parse__On_GuildDescription_Update(pak, receiver);
			return true;
		case 1672607456:
			__parse__On_GuildDynamicResults(pak, receiver);
			return true;
		case 1646907332:
			__parse__On_GuildDonationItemSucceed(pak, receiver);
			return true;
		case 1228615399:
			__parse__On_GuildDonationItemFailed(pak, receiver);
			return true;
		case 1187822837:
			__parse__On_GuildDonationMoneySucceed(pak, receiver);
			return true;
		case 61207586:
			__parse__On_GuildDonationMoneyFailed(pak, receiver);
			return true;
		case 1848943751:
			__parse__On_GuildDonationGoldSucceed(pak, receiver);
			return true;
		case 230184360:
			__parse__On_GuildDonationGoldFailed(pak, receiver);
			return true;
		case 1797842178:
			__parse__On_GuildTerminateSucceed(pak, receiver);
			return true;
		case 737977425:
			__parse__On_GuildTerminateFailed(pak, receiver);
			return true;
		case 2136442237:
			__parse__On_GuildTerminateNotify(pak, receiver);
			return true;
		case 625558333:
			__parse__On_GuildLeaveUpSucceed(pak, receiver);
			return true;
		case 532312634:
			__parse__On_GuildLeaveUpFailed(pak, receiver);
			return true;
		case 1930777446:
			__parse__On_GuildLeaveUpNotify(pak, receiver);
			return true;
		case 247245622:
			__parse__On_GuildMemberBehaviorNotify(pak, receiver);
			return true;
		case 1892569461:
			__parse__On_GuildLeaderTransfeSucceed(pak, receiver);
			return true;
		case 1361634722:
			__parse__On_GuildLeaderTransfeFailed(pak, receiver);
			return true;
		case 612615886:
			__parse__On_GuildLeaderTransfeNotify(pak, receiver);
			return true;
		case 509406879:
			__parse__On_GuildGetPveProgressSucceed(pak, receiver);
			return true;
		case 433067952:
			__parse__On_GuildGetPveProgressFailed(pak, receiver);
			return true;
		case 424544752:
			__parse__On_GuildStartPveSucceed(pak, receiver);
			return true;
		case 2120899659:
			__parse__On_GuildStartPveFailed(pak, receiver);
			return true;
		case 2008107968:
			__parse__On_GuildWinPve(pak, receiver);
			return true;
		case 324409933:
			__parse__On_GuildResetPveSucceed(pak, receiver);
			return true;
		case 300511722:
			__parse__On_GuildResetPveFailed(pak, receiver);
			return true;
		case 695785668:
			__parse__On_GuildPveCompleteNotify(pak, receiver);
			return true;
		case 1670837342:
			__parse__On_GuildPveResetNotify(pak, receiver);
			return true;
		case 232238723:
			__parse__On_GuildGetAuctionItemListSucceed(pak, receiver);
			return true;
		case 906349308:
			__parse__On_GuildGetAuctionItemListFailed(pak, receiver);
			return true;
		case 2023265467:
			__parse__On_GuildAuctionPriceSucceed(pak, receiver);
			return true;
		case 575768164:
			__parse__On_GuildAuctionPriceFailed(pak, receiver);
			return true;
		case 1202145862:
			__parse__On_GuildLivenessUpdateNotify(pak, receiver);
			return true;
		case 1722853115:
			__parse__On_GuildAuctionItemNewPriceNotify(pak, receiver);
			return true;
		case 1854063875:
			__parse__On_GuildRemoveApplicantInfo(pak, receiver);
			return true;
		case 826500394:
			__parse__On_GuildPveRankings_succeed(pak, receiver);
			return true;
		// Last case label; the match does not depend on where a case sits in the switch.
		case 2025609993:
			__parse__On_GuildPveRankings_failed(pak, receiver);
			return true;
		}
		// Reached only when the id matches no label. Only the id has been consumed, the rest of
		// the packet is left unread, and the receiver is never touched on this path.
		return false;
	}
}
