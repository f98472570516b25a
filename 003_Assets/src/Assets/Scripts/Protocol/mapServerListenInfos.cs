/*
 * A dictionary of SServerListenInfo keyed by string, serialized as an int count followed by that
 * many key and value pairs. Read builds a new dictionary from that layout.
 */
using System;
using System.Collections.Generic;
using UnityEngine; 

public class mapServerListenInfos : Dictionary<string, SServerListenInfo>{
    public mapServerListenInfos()
    {
    }
        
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

	#region mapServerListenInfos
	public static void Write(Packet os, mapServerListenInfos  v)
    {
        os.WriteInt(v.Count);
        // Pairs are written in the dictionary's enumeration order; Read adds them by key, so it
        // does not depend on that order.
        foreach(var k in v)
        {
            os.WriteString(k.Key);
            SServerListenInfo.Write(os,k.Value);
        }
    }

    public static void Read(Packet ins, out mapServerListenInfos v)
    {
        v = new mapServerListenInfos();
		int num = ins.ReadInt();
        // A count of 0 or less skips the loop and leaves an empty map.
        for(int idx=0;idx<num;idx++)
        {
            string key=ins.ReadString();
            SServerListenInfo cv;
            SServerListenInfo.Read(ins,out cv);
            // Dictionary.Add throws ArgumentException when the packet repeats a key, so a
            // duplicate ends the read instead of replacing the earlier entry.
            v.Add(key,cv);
        }
    }

    #endregion
}
