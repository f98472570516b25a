// Mission track states as the server sends them (the values of EMissionState).
public class Protocol
{
	public const int MISSIONTTEACK_DOING = 0;
	public const int MISSIONTTEACK_WAITCOMMIT = 1;
	public const int MISSIONTTEACK_COMMITTED = 2;
}
