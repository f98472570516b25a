/// <summary>
/// Builds client-to-server battle packets: each method writes a zero length placeholder, a zero
/// short type, the method ID and its arguments, then passes the final length to Patch at offset 0
/// once the body size is known.
/// </summary>
public class ProtocolBattle_SendRequest {
	//-----------------C2S-----------------
	public static Packet ImReady() {
	    Packet pak = new Packet();
        //写入协议总长度
        int size = 0;
	    pak.WriteInt(size);
	
	    //写入协议类型
        short p2pType = 0;
		pak.WriteShort(p2pType);

		pak.WriteInt(1153473809);

	    // Subtracting 6 leaves out the int length and short type written first, so the stored size
	    // counts only the method ID and arguments.
	    size = pak.used_size - 6;
        pak.Patch(size, 0);
		return pak;
	}

	public static Packet TryUseItem(int itemID) {
	    Packet pak = new Packet();
        //写入协议总长度
        int size = 0;
	    pak.WriteInt(size);
	
	    //写入协议类型
        short p2pType = 0;
		pak.WriteShort(p2pType);

		pak.WriteInt(596644181);
		pak.WriteInt(itemID);

	    size = pak.used_size - 6;
        pak.Patch(size, 0);
		return pak;
	}

	public static Packet FinishBattle(bool result, int flag, vectorRewardItems RewardItemIDList, string replayFile, long clientTime, bool isUseFastEndCard) {
	    Packet pak = new Packet();
        //写入协议总长度
        int size = 0;
	    pak.WriteInt(size);
	
	    //写入协议类型
        short p2pType = 0;
		pak.WriteShort(p2pType);

		pak.WriteInt(1967309061);
		// Argument order here must match the server's read order; the reward list goes through
		// vectorRewardItems.Write between flag and replayFile.
		pak.WriteBool(result);
		pak.WriteInt(flag);
		vectorRewardItems.Write(pak, RewardItemIDList);
		pak.WriteString(replayFile);
		pak.WriteLong(clientTime);
		pak.WriteBool(isUseFastEndCard);

	    size = pak.used_size - 6;
        pak.Patch(size, 0);
		return pak;
	}

	public static Packet ReviveInBattle() {
	    Packet pak = new Packet();
        //写入协议总长度
        int size = 0;
	    pak.WriteInt(size);
	
	    //写入协议类型
        short p2pType = 0;
		pak.WriteShort(p2pType);

		pak.WriteInt(847950668);

	    size = pak.used_size - 6;
        pak.Patch(size, 0);
		return pak;
	}
}
