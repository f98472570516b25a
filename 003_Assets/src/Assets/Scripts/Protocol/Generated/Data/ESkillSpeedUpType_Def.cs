/// <summary>
/// Holds one int code for a skill speed-up choice, defaulting to 0; Write and Read carry it as a
/// single int, and Set accepts any value, not only the listed constants.
/// </summary>
public class ESkillSpeedUpType
{
	public const int eSkillSpeedUpType_Now = 0;
	public const int eSkillSpeedUpType_30 = 1;
	public const int eSkillSpeedUpType_60 = 2;

	private int _value;

	public ESkillSpeedUpType() 
	{
		_value = 0;
	}
	public ESkillSpeedUpType(int v) 
	{
		_value = v;
	}

	public static void Write(Packet ins, ESkillSpeedUpType v)
	{
        ins.WriteInt(v._value);
    }

	public static void Read(Packet os, out ESkillSpeedUpType v)
	{
		v = new ESkillSpeedUpType();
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
