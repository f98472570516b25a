using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using UnityEngine;
using Xunit;

// The Main scene as the player builds it, its CommModule connected to a loopback socket standing in for the game server.
sealed class GameHarness : IDisposable
{
    readonly TcpListener listener;
    readonly TcpClient server;
    readonly NetworkStream stream;
    static CommModule Comm { get { return CS_Main.Instance.g_commModule; } }

    public GameHarness()
    {
        // the engine loop and the player singleton carry state between tests, so both are reset
        // before the scene is built
        EngineLoop.Reset();
        PlayerInfomation.Instance.Reset();
        Panel_Quest.Model = false; // a game starts on the normal stages
        // a fresh temp folder per harness, so settings saved by one test are not read by the next
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        Player.BuildMainScene();
        // the scene's startup runs for 0.2 seconds before the connection is made
        EngineLoop.Run(0.2f);
        // port 0 lets the system pick a free port, read back from LocalEndpoint
        listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        // CommModule takes the port as a short and connects to it as an ushort
        Comm.Connect("127.0.0.1", (short)((IPEndPoint)listener.LocalEndpoint).Port);
        // blocks until the game's connection arrives, so Connect must be called first
        server = listener.AcceptTcpClient();
        stream = server.GetStream();
        // a request the game never sends fails its read after 2 seconds instead of hanging the run
        stream.ReadTimeout = 2000;
        // connected: the game asks for its login token
        Until(() => stream.DataAvailable, 200);
        // every request before the token request is read and dropped
        Request(ProtocolGame_METHOD.uMethodID_RequestToken);
    }

    // frames at the player's pace until done (the network and the HTTP and server stand-ins answer on their own threads)
    public static bool Until(Func<bool> done, int frames = 500)
    {
        // done is checked before each frame; 500 frames with a 10 ms sleep each wait at least 5
        // seconds
        for (int i = 0; i < frames && !done(); i++)
        {
            Thread.Sleep(10);
            EngineLoop.Frame();
        }
        // checked once more so a condition met on the last frame still counts
        return done();
    }

    // a server callback, as the session hands it to the game
    public static void Receive(int methodId, Action<Packet> args = null)
    {
        // the body starts with the method id, as Request reads it back
        var pk = new Packet();
        pk.WriteInt(methodId);
        args?.Invoke(pk);
        // the session field is private and read by reflection, so renaming it breaks every Receive
        object session = typeof(CommModule).GetField("m_Session", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Comm);
        Comm.OnReceive((TcpSession)session, pk.ToArray());
        // Receive calls Update itself, so tests assert right after it without running frames
        Comm.Update();
    }

    public static SItemInfo Item(int id, int slot)
    {
        // only ID and slot carry values; every collection field gets an empty instance
        return new SItemInfo { ID = id, slot = slot, guid = new ItemGuid(), property = new vectorSItemAttributeInfos(), curSkillMap = new mapIntInt(),
            skillInfoMap = new ItemSkillInfoMap(), equipmentMap = new CardEquipMap() };
    }

    // the next request of this method the game sent, read up to its arguments
    public Packet Request(int methodId)
    {
        // requests of other methods sent in between are skipped; one never sent ends in the
        // stream's read timeout
        while (true)
        {
            var pk = new Packet(ReadBody(stream));
            if (pk.ReadInt() == methodId) return pk;
        }
    }

    // the bytes after a packet's header, as the game sent them
    public static byte[] ReadBody(NetworkStream stream)
    {
        // the header is 6 bytes; its first 4 hold the body length in the machine's byte order and
        // the last 2 are not used here
        var header = new byte[6];
        stream.ReadExactly(header);
        var body = new byte[BitConverter.ToInt32(header, 0)];
        stream.ReadExactly(body);
        return body;
    }

    public static T Open<T>(string name) where T : Component
    {
        // the "_Panel" suffix decides both how the name is opened and how its component is looked
        // up
        if (name.EndsWith("_Panel")) PanelManagerCtrl.BringIn(name, SwitchType.None);
        else PanelManagerCtrl.ShowDialog(name);
        EngineLoop.Run(0.2f);
        return name.EndsWith("_Panel") ? PanelManagerCtrl.GetPanelComponent<T>(name) : PanelManagerCtrl.GetDialogComponent<T>(name);
    }

    public static void Click(Component panel, string button)
    {
        Transform b = Find(panel.transform, button);
        // Find returns null for a missing name, so this fails on the name rather than with a null
        // dereference
        Assert.NotNull(b);
        EngineLoop.Frame();
        // RequireReceiver makes SendMessage report an error when nothing on the object handles
        // OnClick
        b.gameObject.SendMessage("OnClick", SendMessageOptions.RequireReceiver);
        EngineLoop.Frame();
    }

    public static Transform Find(Transform t, string name)
    {
        // depth first, the transform itself included; only the first match is returned, so a
        // duplicate name deeper down is never reached
        if (t.name == name) return t;
        foreach (Transform c in t)
        {
            Transform f = Find(c, name);
            if (f != null) return f;
        }
        return null;
    }

    public static void Type(Component panel, string input, string text)
    {
        // the text is set directly, with no typing events
        Find(panel.transform, input).GetComponent<NGUIInput>().text = text;
    }

    public static string Label(Component panel, string name)
    {
        return Find(panel.transform, name).GetComponent<NGUILabel>().text;
    }

    public void Dispose()
    {
        // the game's connection is shut down before the server side socket and the listener close
        Comm.Shutdown();
        server.Close();
        listener.Stop();
    }
}
