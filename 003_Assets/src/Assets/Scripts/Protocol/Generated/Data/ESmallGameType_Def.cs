/// <summary>
/// Holds one int code for a small-game type, defaulting to 0 (ESmallGameType_Normal); Write and
/// Read carry it as one int, and neither they nor Set check it against the constants, Max included.
/// </summary>
public class ESmallGameType
{
	public const int ESmallGameType_Normal = 0;
	public const int ESmallGameType_Tutorial = 1;
	public const int ESmallGameType_VIP = 2;
	public const int ESmallGameType_Max = 3;

	private int _value;

	public ESmallGameType() 
	{
		_value = 0;
	}
	public ESmallGameType(int v) 
	{
		_value = v;
	}

	public static void Write(Packet ins, ESmallGameType v)
	{
        ins.WriteInt(v._value);
    }

	public static void Read(Packet os, out ESmallGameType v)
	{
		v = new ESmallGameType();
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

	public string GetString()
	{
		return _value.ToString();
    }
}
