// Protocol value classes (generated style, see EMoneyType.cs): an int32 on the wire.
public class EBossType
{
	/// <summary>
	/// A new EBossType() holds 0, which no constant here names; World is 1, so a default value is
	/// not World.
	/// </summary>
	public const int EBossType_World = 1;
	private int _value;
	public EBossType () { _value = 0; }
	public EBossType (int v) { _value=v; }
	/// <summary>
	/// v must not be null, since its field is read directly; the value goes out as one int through
	/// WriteInt, whatever it is.
	/// </summary>
	public static void Write( Packet ins, EBossType v) { ins.WriteInt(v._value); return; }
	/// <summary>
	/// Read always builds a new object and fills it from the next int in the packet; it keeps no
	/// reference to any earlier instance.
	/// </summary>
	public static void Read( Packet os, out EBossType v) { v = new EBossType(); v._value = os.ReadInt(); return; }
	public int Get() { return _value; }
	/// <summary>
	/// Set and both constructors take any int without checking it against the constants.
	/// </summary>
	public void  Set(int v) { _value = v; }
	/// <summary>
	/// Gives the decimal number, not a constant's name: new EBossType(1).GetString() returns "1".
	/// </summary>
	public string GetString() { return _value.ToString(); }
}
public class EChatType
{
	public const int ECT_SYSTEM = 0;
	public const int ECT_BROADCAST = 1;
	public const int ECT_GUILD = 2;
	/// <summary>
	/// Server and Client are aliases: Server equals ECT_BROADCAST (1) and Client equals ECT_GUILD
	/// (2), so a value of 1 reads as both ECT_BROADCAST and Server.
	/// </summary>
	public const int Server = ECT_BROADCAST;
	public const int Client = ECT_GUILD;
	private int _value;
	/// <summary>
	/// The default 0 is ECT_SYSTEM.
	/// </summary>
	public EChatType () { _value = 0; }
	public EChatType (int v) { _value=v; }
	public static void Write( Packet ins, EChatType v) { ins.WriteInt(v._value); return; }
	public static void Read( Packet os, out EChatType v) { v = new EChatType(); v._value = os.ReadInt(); return; }
	public int Get() { return _value; }
	public void  Set(int v) { _value = v; }
	public string GetString() { return _value.ToString(); }
}
public class EEquipmentPart
{
	/// <summary>
	/// Parts start at 1, so the 0 from the parameterless constructor matches none of them.
	/// </summary>
	public const int EEP_Weapon = 1;
	public const int EEP_Head = 2;
	public const int EEP_BonusHorse = 3;
	public const int EEP_Bonus = 4;
	public const int EEP_Bonus2 = 5;
	private int _value;
	public EEquipmentPart () { _value = 0; }
	public EEquipmentPart (int v) { _value=v; }
	public static void Write( Packet ins, EEquipmentPart v) { ins.WriteInt(v._value); return; }
	public static void Read( Packet os, out EEquipmentPart v) { v = new EEquipmentPart(); v._value = os.ReadInt(); return; }
	public int Get() { return _value; }
	public void  Set(int v) { _value = v; }
	public string GetString() { return _value.ToString(); }
}
public class EExtendType
{
	/// <summary>
	/// Neither this class nor EMailReason, EMailType or EServerType declares constants; each
	/// carries whatever int it is given.
	/// </summary>
	private int _value;
	public EExtendType () { _value = 0; }
	public EExtendType (int v) { _value=v; }
	public static void Write( Packet ins, EExtendType v) { ins.WriteInt(v._value); return; }
	public static void Read( Packet os, out EExtendType v) { v = new EExtendType(); v._value = os.ReadInt(); return; }
	public int Get() { return _value; }
	public void  Set(int v) { _value = v; }
	public string GetString() { return _value.ToString(); }
}
public class EFlipCardResult
{
	/// <summary>
	/// eFCR_First is 0, the value a new EFlipCardResult() starts with.
	/// </summary>
	public const int eFCR_First = 0;
	public const int eFCR_Same = 1;
	public const int eFCR_Different = 2;
	private int _value;
	public EFlipCardResult () { _value = 0; }
	public EFlipCardResult (int v) { _value=v; }
	public static void Write( Packet ins, EFlipCardResult v) { ins.WriteInt(v._value); return; }
	public static void Read( Packet os, out EFlipCardResult v) { v = new EFlipCardResult(); v._value = os.ReadInt(); return; }
	public int Get() { return _value; }
	public void  Set(int v) { _value = v; }
	public string GetString() { return _value.ToString(); }
}
public class EGuildJobType
{
	public const int Member = 0;
	public const int VicePresident = 1;
	/// <summary>
	/// Leader is 3, not 2, and nothing here names 2; the default 0 is Member.
	/// </summary>
	public const int Leader = 3;
	private int _value;
	public EGuildJobType () { _value = 0; }
	public EGuildJobType (int v) { _value=v; }
	public static void Write( Packet ins, EGuildJobType v) { ins.WriteInt(v._value); return; }
	public static void Read( Packet os, out EGuildJobType v) { v = new EGuildJobType(); v._value = os.ReadInt(); return; }
	public int Get() { return _value; }
	public void  Set(int v) { _value = v; }
	public string GetString() { return _value.ToString(); }
}
public class EMailReason
{
	private int _value;
	public EMailReason () { _value = 0; }
	public EMailReason (int v) { _value=v; }
	public static void Write( Packet ins, EMailReason v) { ins.WriteInt(v._value); return; }
	public static void Read( Packet os, out EMailReason v) { v = new EMailReason(); v._value = os.ReadInt(); return; }
	public int Get() { return _value; }
	public void  Set(int v) { _value = v; }
	public string GetString() { return _value.ToString(); }
}
public class EMailState
{
	/// <summary>
	/// The default 0 equals EMS_UnRead, so a mail state built with no argument reads as unread.
	/// </summary>
	public const int EMS_UnRead = 0;
	private int _value;
	public EMailState () { _value = 0; }
	public EMailState (int v) { _value=v; }
	public static void Write( Packet ins, EMailState v) { ins.WriteInt(v._value); return; }
	public static void Read( Packet os, out EMailState v) { v = new EMailState(); v._value = os.ReadInt(); return; }
	public int Get() { return _value; }
	/// <summary>
	/// Being a class, an instance is shared by reference, so Set changes the value for every holder
	/// of that object.
	/// </summary>
	public void  Set(int v) { _value = v; }
	public string GetString() { return _value.ToString(); }
}
public class EMailType
{
	private int _value;
	public EMailType () { _value = 0; }
	public EMailType (int v) { _value=v; }
	public static void Write( Packet ins, EMailType v) { ins.WriteInt(v._value); return; }
	public static void Read( Packet os, out EMailType v) { v = new EMailType(); v._value = os.ReadInt(); return; }
	public int Get() { return _value; }
	public void  Set(int v) { _value = v; }
	public string GetString() { return _value.ToString(); }
}
public class EServerType
{
	private int _value;
	public EServerType () { _value = 0; }
	public EServerType (int v) { _value=v; }
	public static void Write( Packet ins, EServerType v) { ins.WriteInt(v._value); return; }
	public static void Read( Packet os, out EServerType v) { v = new EServerType(); v._value = os.ReadInt(); return; }
	public int Get() { return _value; }
	public void  Set(int v) { _value = v; }
	public string GetString() { return _value.ToString(); }
}
