// The lobby protocol's callbacks (ProtocolLobby_ReceiveCallback.Parse calls none).
public interface ProtocolLobby_ICallbackReceiver
{
}
