/*
 * Holds one int user type that passes through a Packet as a single int. Its six named values, 0 to
 * 5, have their names at the same indexes in enumstrings, so GetString maps a value straight to
 * its name.
 */
using UnityEngine; 

public class EUserType {
    public EUserType()
    {
        _value=(int)0;
    }
    public EUserType(int v)
    {
        _value=v;
    }
    public const int eUserType_Mobage = 0;
    public const int eUserType_Facebook = 1;
    public const int eUserType_JalvaVio = 2;
    public const int eUserType_Kongregate = 3;
    public const int eUserType_Armor = 4;
    public const int eUserType_Amazon = 5;
    /// <summary>
    /// Entry N names the constant with value N. A seventh type would need the value 6 and a seventh
    /// string added at the end of this array.
    /// </summary>
    public static readonly string[]enumstrings= { 
           "eUserType_Mobage",
           "eUserType_Facebook",
           "eUserType_JalvaVio",
           "eUserType_Kongregate",
           "eUserType_Armor",
           "eUserType_Amazon"
    };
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

	#region EUserType
    int _value ; 
	public static void Write(Packet ins, EUserType  v)
    {
        ins.WriteInt(v._value);
    }
    public static void Read(Packet os, out EUserType v)
    {
        v = new EUserType();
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
    /// Values outside 0 to 5, such as 6, return the same "Unknown Error" text that EServerErrorType
    /// uses.
    /// </summary>
    public string GetString()
    {
        if(_value > -1 && _value < enumstrings.Length)
                return enumstrings[_value];
            else
                return "Unknown Error";
    }

    #endregion
}
