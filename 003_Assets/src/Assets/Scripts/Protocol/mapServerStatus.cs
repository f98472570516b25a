/*
 * A dictionary of SServerStatus keyed by string, serialized as an int count followed by that many
 * key and value pairs. Read builds a new dictionary from that layout.
 */
using System;
using System.Collections.Generic;
using UnityEngine; 

public class mapServerStatus : Dictionary<string, SServerStatus>{
    public mapServerStatus()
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

	#region mapServerStatus
	public static void Write(Packet os, mapServerStatus  v)
    {
        os.WriteInt(v.Count);
        foreach(var k in v)
        {
            os.WriteString(k.Key);
            SServerStatus.Write(os,k.Value);
        }
    }

    public static void Read(Packet ins, out mapServerStatus v)
    {
        v = new mapServerStatus();
		int num = ins.ReadInt();
        // A count of 0 or less skips the loop and leaves an empty map.
        for(int idx=0;idx<num;idx++)
        {
            string key=ins.ReadString();
            SServerStatus cv;
            SServerStatus.Read(ins,out cv);
            // Dictionary.Add throws ArgumentException when a key repeats in the packet, so a
            // duplicate ends the read instead of overwriting the earlier entry.
            v.Add(key,cv);
        }
    }

    #endregion
}
