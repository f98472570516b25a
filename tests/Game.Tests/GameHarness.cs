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
        EngineLoop.Reset();
        PlayerInfomation.Instance.Reset();
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        Player.BuildMainScene();
        EngineLoop.Run(0.2f);
        // the game keeps its server port in a short
        for (int port = 20000 + Environment.ProcessId % 5000; listener == null; port++)
        {
            try { listener = new TcpListener(IPAddress.Loopback, port); listener.Start(); }
            catch (SocketException) { listener = null; }
        }
        Comm.Connect("127.0.0.1", (short)((IPEndPoint)listener.LocalEndpoint).Port);
        server = listener.AcceptTcpClient();
        stream = server.GetStream();
        stream.ReadTimeout = 2000;
        // connected: the game asks for its login token
        for (int i = 0; i < 200 && !stream.DataAvailable; i++) { Thread.Sleep(5); EngineLoop.Frame(); }
        Request(ProtocolGame_METHOD.uMethodID_RequestToken);
    }

    // a server callback, as the session hands it to the game
    public static void Receive(int methodId, Action<Packet> args = null)
    {
        var pk = new Packet();
        pk.WriteInt(methodId);
        args?.Invoke(pk);
        object session = typeof(CommModule).GetField("m_Session", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Comm);
        Comm.OnReceive((TcpSession)session, pk.ToArray());
        Comm.Update();
    }

    public static SItemInfo Item(int id, int slot)
    {
        return new SItemInfo { ID = id, slot = slot, guid = new ItemGuid(), property = new vectorSItemAttributeInfos(), curSkillMap = new mapIntInt(),
            skillInfoMap = new ItemSkillInfoMap(), equipmentMap = new CardEquipMap() };
    }

    // the next request of this method the game sent, read up to its arguments
    public Packet Request(int methodId)
    {
        var header = new byte[6];
        while (true)
        {
            Read(header);
            var body = new byte[BitConverter.ToInt32(header, 0)];
            Read(body);
            var pk = new Packet(body);
            if (pk.ReadInt() == methodId) return pk;
        }
    }

    void Read(byte[] buf)
    {
        for (int n = 0; n < buf.Length; )
        {
            int r = stream.Read(buf, n, buf.Length - n);
            if (r <= 0) throw new EndOfStreamException();
            n += r;
        }
    }

    public static T Open<T>(string name) where T : Component
    {
        if (name.EndsWith("_Panel")) PanelManagerCtrl.BringIn(name, SwitchType.None);
        else PanelManagerCtrl.ShowDialog(name);
        EngineLoop.Run(0.2f);
        return name.EndsWith("_Panel") ? PanelManagerCtrl.GetPanelComponent<T>(name) : PanelManagerCtrl.GetDialogComponent<T>(name);
    }

    public static void Click(Component panel, string button)
    {
        Transform b = Find(panel.transform, button);
        Assert.NotNull(b);
        EngineLoop.Frame();
        b.gameObject.SendMessage("OnClick", SendMessageOptions.RequireReceiver);
        EngineLoop.Frame();
    }

    public static Transform Find(Transform t, string name)
    {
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
        Find(panel.transform, input).GetComponent<NGUIInput>().text = text;
    }

    public static string Label(Component panel, string name)
    {
        return Find(panel.transform, name).GetComponent<NGUILabel>().text;
    }

    public void Dispose()
    {
        Comm.Shutdown();
        server.Close();
        listener.Stop();
    }
}
