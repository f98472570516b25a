/*
 * Parse takes one int from the packet with ReadInt and then returns false for any value it reads.
 */
using UnityEngine; 

public sealed class ProtocolLobby_ReceiveCallback {
    public ProtocolLobby_ReceiveCallback()
    {
    }

    public static bool Parse(ProtocolLobby_ICallbackReceiver receiver, Packet pak)
    {
        
        	int eProtocolType=0;
			eProtocolType=pak.ReadInt();
		
            int temp = eProtocolType;
			

        return false;
    }
}
