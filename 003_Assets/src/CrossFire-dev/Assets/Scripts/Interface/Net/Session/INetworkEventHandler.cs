using System;
using System.Net.Sockets;
#if !CLIENT
    using vectorUint8 = System.Collections.Generic.List<System.Byte>;
#else
    using TheGate;
#endif

public interface INetworkEventHandler
{
    void OnConnect(TcpSession socket, ESessionError errCode);
    bool OnReceive(TcpSession socket, byte[] byteMsg);
    void OnClose(TcpSession socket, ESessionError errCode);
}
