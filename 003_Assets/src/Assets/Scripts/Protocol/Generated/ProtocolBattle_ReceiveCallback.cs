/// <summary>
/// Decodes server-to-client battle messages: Parse reads the method ID, picks the matching private
/// parser, and that parser reads each argument in a fixed order and hands them to the receiver's
/// callback of the same name. Parse returns true once a message is handled and false for any other
/// ID, including client-to-server IDs such as ImReady and FinishBattle.
/// </summary>
public sealed class ProtocolBattle_ReceiveCallback
{
	//-----------------S2C-----------------
    private static void __parse__On_StartPvE(Packet ins, ProtocolBattle_ICallbackReceiver receiver)
    {
		// Reads must run in the exact order the server writes them; swapping two reads shifts
		// every later field, since nothing in the stream marks field boundaries.
		vectorAgentInfos arg_1;
		vectorAgentInfos.Read(ins, out arg_1);
		SAgentInfo arg_2;
		SAgentInfo.Read(ins, out arg_2);
		int arg_3;
		arg_3 = ins.ReadInt();
		int arg_4;
		arg_4 = ins.ReadInt();
		int arg_5;
		arg_5 = ins.ReadInt();
		vectorRewardItems arg_6;
		vectorRewardItems.Read(ins, out arg_6);
		int arg_7;
		arg_7 = ins.ReadInt();
        // The callback runs only after every argument has been read, so if a read throws, the
        // receiver is never called.
        receiver.On_StartPvE(arg_1, arg_2, arg_3, arg_4, arg_5, arg_6, arg_7);
    }

    /// <summary>
    /// PvP start carries two agent lists and nothing else; StartLostIsland below reads the same
    /// shape.
    /// </summary>
    private static void __parse__On_StartPvP(Packet ins, ProtocolBattle_ICallbackReceiver receiver)
    {
		vectorAgentInfos arg_1;
		vectorAgentInfos.Read(ins, out arg_1);
		vectorAgentInfos arg_2;
		vectorAgentInfos.Read(ins, out arg_2);
        receiver.On_StartPvP(arg_1, arg_2);
    }

    private static void __parse__On_StartLostIsland(Packet ins, ProtocolBattle_ICallbackReceiver receiver)
    {
		vectorAgentInfos arg_1;
		vectorAgentInfos.Read(ins, out arg_1);
		vectorAgentInfos arg_2;
		vectorAgentInfos.Read(ins, out arg_2);
        receiver.On_StartLostIsland(arg_1, arg_2);
    }

    private static void __parse__On_StartBoss(Packet ins, ProtocolBattle_ICallbackReceiver receiver)
    {
		vectorAgentInfos arg_1;
		vectorAgentInfos.Read(ins, out arg_1);
		SAgentInfo arg_2;
		SAgentInfo.Read(ins, out arg_2);
		long arg_3;
		// Two of the StartBoss arguments are read as long rather than int, and the last is decoded
		// by EBossAttackType.Read.
		arg_3 = ins.ReadLong();
		int arg_4;
		arg_4 = ins.ReadInt();
		long arg_5;
		arg_5 = ins.ReadLong();
		EBossAttackType arg_6;
		EBossAttackType.Read(ins, out arg_6);
        receiver.On_StartBoss(arg_1, arg_2, arg_3, arg_4, arg_5, arg_6);
    }

    private static void __parse__On_GameStart(Packet ins, ProtocolBattle_ICallbackReceiver receiver)
    {
        // GameStart has no payload, so nothing past the method ID is read.
        receiver.On_GameStart();
    }

    private static void __parse__On_GameFinish(Packet ins, ProtocolBattle_ICallbackReceiver receiver)
    {
		// GameFinish reads an unsigned byte, then a signed byte via ReadInt8, before the int and
		// reward list; the receiver gets them with those types.
		byte arg_1;
		arg_1 = ins.ReadByte();
		sbyte arg_2;
		arg_2 = ins.ReadInt8();
		int arg_3;
		arg_3 = ins.ReadInt();
		vectorRewardItems arg_4;
		vectorRewardItems.Read(ins, out arg_4);
        receiver.On_GameFinish(arg_1, arg_2, arg_3, arg_4);
    }

    private static void __parse__On_InGameItemUsed(Packet ins, ProtocolBattle_ICallbackReceiver receiver)
    {
		int arg_1;
		arg_1 = ins.ReadInt();
        receiver.On_InGameItemUsed(arg_1);
    }

    private static void __parse__On_ReviveInBattleResult(Packet ins, ProtocolBattle_ICallbackReceiver receiver)
    {
		EServerErrorType arg_1;
		EServerErrorType.Read(ins, out arg_1);
		int arg_2;
		arg_2 = ins.ReadInt();
        receiver.On_ReviveInBattleResult(arg_1, arg_2);
    }

    private static void __parse__On_StartGuildPve(Packet ins, ProtocolBattle_ICallbackReceiver receiver)
    {
		vectorAgentInfos arg_1;
		vectorAgentInfos.Read(ins, out arg_1);
		SAgentInfo arg_2;
		SAgentInfo.Read(ins, out arg_2);
		int arg_3;
		arg_3 = ins.ReadInt();
		int arg_4;
		arg_4 = ins.ReadInt();
		long arg_5;
		// Unlike StartPvE, the fifth guild PvE argument is a long, and no reward list follows.
		arg_5 = ins.ReadLong();
        receiver.On_StartGuildPve(arg_1, arg_2, arg_3, arg_4, arg_5);
    }

    public static bool Parse(ProtocolBattle_ICallbackReceiver receiver, Packet pak)
    {
		// The method ID is the first value Parse reads, so pak must be positioned at it; for
		// example, an ID of 607039466 dispatches to the GameStart parser.
		int methodID = 0;
        methodID = pak.ReadInt();
        switch(methodID) {
		case ProtocolBattle_METHOD.uMethodID_StartPvE:
		    __parse__On_StartPvE(pak, receiver);
			return true;

		case ProtocolBattle_METHOD.uMethodID_StartPvP:
		    __parse__On_StartPvP(pak, receiver);
			return true;

		case ProtocolBattle_METHOD.uMethodID_StartLostIsland:
		    __parse__On_StartLostIsland(pak, receiver);
			return true;

		case ProtocolBattle_METHOD.uMethodID_StartBoss:
		    __parse__On_StartBoss(pak, receiver);
			return true;

		case ProtocolBattle_METHOD.uMethodID_GameStart:
		    __parse__On_GameStart(pak, receiver);
			return true;

		case ProtocolBattle_METHOD.uMethodID_GameFinish:
		    __parse__On_GameFinish(pak, receiver);
			return true;

		case ProtocolBattle_METHOD.uMethodID_InGameItemUsed:
		    __parse__On_InGameItemUsed(pak, receiver);
			return true;

		case ProtocolBattle_METHOD.uMethodID_ReviveInBattleResult:
		    __parse__On_ReviveInBattleResult(pak, receiver);
			return true;

		case ProtocolBattle_METHOD.uMethodID_StartGuildPve:
		    __parse__On_StartGuildPve(pak, receiver);
			return true;

		// Unknown IDs return false with the ID already read from pak, and no receiver method is
		// called.
		default:
			{
		        return false;
			}
		}
    }
}
