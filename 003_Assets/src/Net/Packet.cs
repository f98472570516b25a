/*
 * Writers call Put, which grows the buffer; readers call Take, which advances m_ReadPos. ToArray
 * copies just the written bytes.
 */
using System;
using System.Text;

// A protocol packet: growable little-endian buffer, written at the end and read from the front.
// Strings are an int16 byte length then UTF-8 bytes; bool is one byte.
public class Packet
{
	byte[] m_Data;
	int m_Used;
	int m_ReadPos;

	public Packet()
	{
		m_Data = new byte[64];
	}

	/// <summary>
	/// The array is used as given and counted as fully written, so reading starts at its first
	/// byte.
	/// </summary>
	public Packet(byte[] data)
	{
		m_Data = data;
		m_Used = data.Length;
	}

	public int used_size
	{
		get { return m_Used; }
	}

	public byte[] ToArray()
	{
		byte[] r = new byte[m_Used];
		Array.Copy(m_Data, r, m_Used);
		return r;
	}

	/// <summary>
	/// The buffer grows to twice its size or to the size needed, whichever is larger. Bytes go
	/// lowest first, so WriteShort(0x0102) stores 02 then 01.
	/// </summary>
	void Put(ulong v, int n)
	{
		if (m_Used + n > m_Data.Length)
			Array.Resize(ref m_Data, Math.Max(m_Data.Length * 2, m_Used + n));
		for (int i = 0; i < n; i++)
			m_Data[m_Used++] = (byte)(v >> (8 * i));
	}

	ulong Take(int n)
	{
		ulong v = 0;
		for (int i = 0; i < n; i++)
			v |= (ulong)m_Data[m_ReadPos++] << (8 * i);
		return v;
	}

	/// <summary>
	/// Overwrites four bytes at offset, little-endian, without moving m_Used, so it can only change
	/// bytes already in the buffer.
	/// </summary>
	public void Patch(int value, int offset)
	{
		for (int i = 0; i < 4; i++)
			m_Data[offset + i] = (byte)(value >> (8 * i));
	}

	public void WriteByte(byte v) { Put(v, 1); }
	public void WriteInt8(sbyte v) { Put((byte)v, 1); }
	public void WriteBool(bool v) { Put(v ? 1UL : 0UL, 1); }
	public void WriteShort(short v) { Put((ushort)v, 2); }
	public void WriteUshort(ushort v) { Put(v, 2); }
	public void WriteInt(int v) { Put((uint)v, 4); }
	public void WriteUint(uint v) { Put(v, 4); }
	public void WriteLong(long v) { Put((ulong)v, 8); }
	public void WriteUint64(ulong v) { Put(v, 8); }
	public void WriteFloat(float v) { Put((uint)BitConverter.SingleToInt32Bits(v), 4); }

	public void WriteString(string v)
	{
		byte[] b = Encoding.UTF8.GetBytes(v ?? "");
		// The length counts UTF-8 bytes, not characters, so "é" writes length 2. A null string is
		// written as an empty one.
		WriteShort((short)b.Length);
		foreach (byte c in b)
			Put(c, 1);
	}

	public byte ReadByte() { return (byte)Take(1); }
	public sbyte ReadInt8() { return (sbyte)Take(1); }
	public bool ReadBool() { return Take(1) != 0; }
	public ushort ReadUshort() { return (ushort)Take(2); }
	public int ReadInt() { return (int)Take(4); }
	public uint ReadUint() { return (uint)Take(4); }
	public long ReadLong() { return (long)Take(8); }
	public ulong ReadUint64() { return Take(8); }
	public float ReadFloat() { return BitConverter.Int32BitsToSingle((int)Take(4)); }

	public string ReadString()
	{
		// The length is read unsigned, so lengths up to 65535 read correctly.
		int n = (ushort)Take(2);
		string s = Encoding.UTF8.GetString(m_Data, m_ReadPos, n);
		m_ReadPos += n;
		return s;
	}
}
