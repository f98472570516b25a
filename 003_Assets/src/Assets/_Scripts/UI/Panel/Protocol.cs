// Mission track states as the server sends them (the values of EMissionState).
public class Protocol
{
	public const int MISSIONTTEACK_DOING = EMissionState.eMissionState_Accepted;
	public const int MISSIONTTEACK_WAITCOMMIT = EMissionState.eMissionState_Completed;
	public const int MISSIONTTEACK_COMMITTED = EMissionState.eMissionState_Commited;
}
