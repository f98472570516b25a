/*
 * Describes one server entry and serializes it field by field. Write and Read handle eType,
 * regionID, instanceName, listenInfos and status in that fixed order, passing each nested value to
 * its own type's Write or Read.
 */
using UnityEngine; 

public class SServerInfo {
    public SServerInfo()
    {
        // Replaces the empty-string initializer with the literal text "instanceName"; Read
        // overwrites it with the string from the packet.
        instanceName="instanceName";
    }
    public EServerType eType;
    public int regionID;
    public string instanceName = string.Empty;
    public mapServerListenInfos listenInfos;
    public SServerStatus status;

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

	#region SServerInfo
	public static void Write(Packet os, SServerInfo  v)
    {
        EServerType.Write(os,v.eType);
        os.WriteInt(v.regionID);
        os.WriteString(v.instanceName);
        mapServerListenInfos.Write(os,v.listenInfos);
        SServerStatus.Write(os,v.status);
    }

    /// <summary>
    /// Must read fields in exactly the order Write sends them. Swapping two calls here would decode
    /// the following data as the wrong field.
    /// </summary>
    public static void Read(Packet ins, out SServerInfo v)
    {
        v = new SServerInfo();
        EServerType.Read(ins,out v.eType);
        v.regionID = ins.ReadInt();
        v.instanceName = ins.ReadString();
        mapServerListenInfos.Read(ins,out v.listenInfos);
        SServerStatus.Read(ins,out v.status);
    }

    #endregion
}
