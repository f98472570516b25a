using System;
using System.Net.Sockets;
using System.Threading;

public enum ESessionError
{
	Success,
	ConnectFailed,
	Closed,
}

// A TCP connection: connects, sends, and receives whole packets by the int32 size of their 6-byte header.
// Reports to its INetworkEventHandler from its own thread; OnReceive gets the bytes after the header.
public class TcpSession
{
	INetworkEventHandler m_Handler;
	TcpClient m_Client = new TcpClient();
	NetworkStream m_Stream;
	bool m_Closed;

	public TcpSession(INetworkEventHandler handler)
	{
		m_Handler = handler;
	}

	public void Connect(string ip, int port)
	{
		// the session's own thread: it blocks on the socket for as long as the session lives
		new Thread(() =>
		{
			try
			{
				m_Client.NoDelay = true;
				m_Client.Connect(ip, port);
				m_Stream = m_Client.GetStream();
			}
			catch (Exception)
			{
				m_Handler.OnConnect(this, ESessionError.ConnectFailed);
				return;
			}
			m_Handler.OnConnect(this, ESessionError.Success);
			Receive();
		}) { IsBackground = true }.Start();
	}

	void Receive()
	{
		try
		{
			byte[] header = new byte[6];
			while (true)
			{
				m_Stream.ReadExactly(header);
				byte[] body = new byte[BitConverter.ToInt32(header, 0)];
				m_Stream.ReadExactly(body);
				m_Handler.OnReceive(this, body);
			}
		}
		catch (Exception)
		{
			Lost();
		}
	}

	public void Send(byte[] data)
	{
		try
		{
			lock (this)
				m_Stream.Write(data, 0, data.Length);
		}
		catch (Exception)
		{
			Lost();
		}
	}

	void Lost()
	{
		lock (this)
		{
			if (m_Closed)
				return;
			m_Closed = true;
		}
		m_Client.Close();
		m_Handler.OnClose(this, ESessionError.Closed);
	}

	// Closed by this side: nothing is reported.
	public void Close()
	{
		lock (this)
			m_Closed = true;
		m_Client.Close();
	}
}
