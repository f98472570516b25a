// CRC-32 (IEEE 802.3) of the data tables, and the merge of two checksums into the game data hash.
public static class CRC32
{
	static uint[] s_Table = MakeTable();

	static uint[] MakeTable()
	{
		uint[] t = new uint[256];
		for (uint i = 0; i < 256; i++)
		{
			uint c = i;
			for (int k = 0; k < 8; k++)
				c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
			t[i] = c;
		}
		return t;
	}

	public static int GetCRC32(byte[] data)
	{
		uint c = 0xFFFFFFFFu;
		foreach (byte b in data)
			c = s_Table[(c ^ b) & 0xFF] ^ (c >> 8);
		return (int)~c;
	}

	// The checksum of both checksums' little-endian bytes.
	public static int mergeCRC32(int a, int b)
	{
		byte[] d = new byte[8];
		System.BitConverter.GetBytes(a).CopyTo(d, 0);
		System.BitConverter.GetBytes(b).CopyTo(d, 4);
		return GetCRC32(d);
	}
}
