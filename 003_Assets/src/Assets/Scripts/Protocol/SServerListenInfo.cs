/*
 * Holds an IP string and a ushort port, and moves them through a Packet as a string followed by a
 * ushort, in the same order for writing and reading.
 */
using UnityEngine; 

public class SServerListenInfo {
    /// <summary>
    /// Sets IP to the literal text "IP" and Port to 0, replacing the empty-string initializer; Read
    /// overwrites both values.
    /// </summary>
    public SServerListenInfo()
    {
        IP="IP";
        Port=(ushort)0;
    }
    public string IP = string.Empty;
    public ushort Port;

	#region uint8

	#endregion

	#region int8

	#endregion

	#region uint16

	#endregion

	#region int16

	#endregion

	#region uint32

	#endregion

	#region int32

	#endregion

	#region uint64

	#endregion

	#region int64

	#endregion

	#region float

	#endregion

	#region double

	#endregion

	#region SServerListenInfo
	public static void Write(Packet os, SServerListenInfo  v)
    {
        os.WriteString(v.IP);
        os.WriteUshort(v.Port);
    }

    public static void Read(Packet ins, out SServerListenInfo v)
    {
        v = new SServerListenInfo();
        v.IP = ins.ReadString();
        v.Port = ins.ReadUshort();
    }

    #endregion
}
