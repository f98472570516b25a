/*
 * Holds four int counters, LinkCount, Overload, BWInside and BWOutside, and moves them through a
 * Packet as four ints in that order.
 */
using UnityEngine; 

public class SServerStatus {
    public SServerStatus()
    {
        LinkCount=(int)0;
        Overload=(int)0;
        BWInside=(int)0;
        BWOutside=(int)0;
    }
    public int LinkCount;
    public int Overload;
    public int BWInside;
    public int BWOutside;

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

	#region SServerStatus
	public static void Write(Packet os, SServerStatus  v)
    {
        os.WriteInt(v.LinkCount);
        os.WriteInt(v.Overload);
        os.WriteInt(v.BWInside);
        os.WriteInt(v.BWOutside);
    }

    /// <summary>
    /// The reads follow Write's order. A new field must be added at the same position in both
    /// methods, or every later field is read from the wrong place.
    /// </summary>
    public static void Read(Packet ins, out SServerStatus v)
    {
        v = new SServerStatus();
        v.LinkCount = ins.ReadInt();
        v.Overload = ins.ReadInt();
        v.BWInside = ins.ReadInt();
        v.BWOutside = ins.ReadInt();
    }

    #endregion
}
