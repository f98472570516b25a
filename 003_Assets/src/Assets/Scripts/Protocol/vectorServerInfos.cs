/*
 * An ArrayList of SServerInfo, written as an int count followed by each entry in list order and
 * read back into a new list in that same order.
 */
using System;
using UnityEngine; 
using System.Collections; 

public class vectorServerInfos : ArrayList{
    public vectorServerInfos()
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

	#region vectorServerInfos
	public static void Write(Packet os, vectorServerInfos  v)
    {
        os.WriteInt(v.Count);
        // The foreach casts each element to SServerInfo, so an element of any other type in this
        // untyped list makes Write throw InvalidCastException.
        foreach(SServerInfo k in v)
        {
            SServerInfo.Write(os,k);
        }
    }

    public static void Read(Packet ins, out vectorServerInfos v)
    {
        v = new vectorServerInfos();
		int num = ins.ReadInt();
        // A count of 0 or less skips the loop and leaves an empty list.
        for(int idx=0;idx<num;idx++)
        {
            SServerInfo cv;
            SServerInfo.Read(ins,out cv);
            v.Add(cv);
        }
    }

    #endregion
}
