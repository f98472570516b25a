/*
 * Drives one ping round trip over a real loopback socket. CS_Main's comm module connects to a
 * TcpListener, and the test reads the method id of the ping packet. It then writes back a pong
 * packet and waits for CS_Main's pong callback. Last, the quit command has to close the connection
 * from the game's side.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class NetworkTests
{
    [Fact]
    public void PingGoesThroughCommModuleToTheServerAndItsPongReachesCS_MainInTime()
    {
        EngineLoop.Reset();
        var server = new TcpListener(IPAddress.Loopback, 0);
        server.Start();
        var main = new GameObject("CS_Main").AddComponent<CS_Main>();
        var charge = new GameObject("ChargeManager");
        charge.SetActive(false); // no gateway: LoginServer has no handler to run
        ChargeManager.Instance = charge.AddComponent<ChargeManager>();
        bool pong = false;
        main.OnPongCall = () => pong = true;
        int resets = NotificationManager.Resets;

        main.g_commModule.Connect("127.0.0.1", (short)((IPEndPoint)server.LocalEndpoint).Port);
        // Waits up to about one second (100 × 10 ms) for the connection to arrive, so that
        // AcceptTcpClient does not block the test.
        for (int i = 0; i < 100 && !server.Pending(); i++) Thread.Sleep(10);
        Assert.True(server.Pending());
        using var client = server.AcceptTcpClient();
        GameHarness.Until(() => NotificationManager.Resets != resets, 200);
        Assert.NotEqual(resets, NotificationManager.Resets); // the connect started the login
        main.Ping();

        var stream = client.GetStream();
        stream.ReadTimeout = 3000;
        Assert.Equal(ProtocolGame_METHOD.uMethodID_Ping, new Packet(GameHarness.ReadBody(stream)).ReadInt());
        // The leading int and short take 4 + 2 bytes, so used_size - 6 is the byte count after
        // them. Here that is only the 4-byte pong method id, and it is handed to Patch at position
        // 0.
        var reply = new Packet();
        reply.WriteInt(0);
        reply.WriteShort(0);
        reply.WriteInt(ProtocolGame_METHOD.uMethodID_Pong);
        reply.Patch(reply.used_size - 6, 0);
        stream.Write(reply.ToArray());

        GameHarness.Until(() => pong, 100); // 100 frames: 4 s of the 5 s timeout
        Assert.True(pong);
        Player.Command("quit"); // Unity's OnApplicationQuit: CS_Main shuts the connection
        // A read that returns 0 bytes means the peer closed the stream, which shows the quit shut
        // the connection.
        Assert.Equal(0, stream.Read(new byte[1]));
        server.Stop();
    }
}
