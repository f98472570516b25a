using System;
using System.Collections.Generic;
using ClientCSharp.Logic;

// The game's connection to its server (CS_Main.g_commModule): one TCP session carrying the game and the battle protocol.
// What the session's thread reports is queued and handed to the game in Update, on the main thread.
public class CommModule : INetworkEventHandler
{
	TcpSession m_Session;
	SessionGameClient m_GameClient = new SessionGameClient();
	ProtocolBattle_ICallbackReceiver m_VIPReceiver;
	Queue<Action> m_Events = new Queue<Action>();

	public void Connect(string ip, short port)
	{
		Shutdown();
		m_Session = new TcpSession(this);
		m_Session.Connect(ip, (ushort)port);
	}

	public void Update()
	{
		while (true)
		{
			Action e;
			lock (m_Events)
			{
				if (m_Events.Count == 0)
					return;
				e = m_Events.Dequeue();
			}
			e();
		}
	}

	public void SendMessage(Packet pk)
	{
		if (m_Session != null)
			m_Session.Send(pk.ToArray());
	}

	public void SendMessageByGameProtocol(Packet pk)
	{
		SendMessage(pk);
	}

	// Battle requests: the battle scene that sends them receives the battle callbacks.
	public void SendVIPMessageByBattleProtocol(Packet pk)
	{
		m_VIPReceiver = MainGameUnity.Instance;
		SendMessage(pk);
	}

	public void ResetVIPDelegate()
	{
		m_VIPReceiver = null;
	}

	public void Shutdown()
	{
		if (m_Session != null)
			m_Session.Close();
		m_Session = null;
	}

	void Post(TcpSession socket, Action e)
	{
		lock (m_Events)
			m_Events.Enqueue(() => { if (socket == m_Session) e(); });
	}

	public void OnConnect(TcpSession socket, ESessionError errCode)
	{
		Post(socket, () =>
		{
			if (errCode == ESessionError.Success)
				ChargeManager.Instance.LoginServer();
			else
			{
				m_Session = null;
				MenuObject.Instance.On_ConnectServerFailed();
			}
		});
	}

	// A game callback goes to SessionGameClient; a method id the game protocol does not know, to the battle.
	public bool OnReceive(TcpSession socket, byte[] byteMsg)
	{
		Post(socket, () =>
		{
			if (!ProtocolGame_ReceiveCallback.Parse(m_GameClient, new Packet(byteMsg)) && m_VIPReceiver != null)
				ProtocolBattle_ReceiveCallback.Parse(m_VIPReceiver, new Packet(byteMsg));
		});
		return true;
	}

	public void OnClose(TcpSession socket, ESessionError errCode)
	{
		Post(socket, () =>
		{
			m_Session = null;
			MenuObject.Instance.On_LogOut();
		});
	}
}
