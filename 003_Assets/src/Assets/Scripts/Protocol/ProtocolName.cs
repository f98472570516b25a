/*
 * Wraps an int protocol selector, named ProtocolName_Game (0) or ProtocolName_Battle (1), which
 * Write and Read move through a Packet as a single int.
 */
using UnityEngine; 

public class ProtocolName {
    public ProtocolName()
    {
        _value=(int)0;
    }
    public ProtocolName(int v)
    {
        _value=v;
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

	#region ProtocolName
    public const int ProtocolName_Game = 0;
    public const int ProtocolName_Battle = 1;
    int _value ; 
	public static void Write(Packet ins, ProtocolName  v)
    {
        ins.WriteInt(v._value);
    }
    public static void Read(Packet os, out ProtocolName v)
    {
        v = new ProtocolName();
        v._value = os.ReadInt();
    }

    public int Get()
    {
        return _value;
    }

    public void Set(int v)
    {
        _value = v;
    }

    /// <summary>
    /// Unlike EServerErrorType and EUserType, this returns the number as text. Value 1 gives "1"
    /// rather than a constant name, and no value falls back to a fixed message.
    /// </summary>
    public string GetString()
    {
                return _value.ToString();
    }

    #endregion
}
