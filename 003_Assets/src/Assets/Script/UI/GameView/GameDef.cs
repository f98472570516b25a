// The hurt result flags as the floating damage text reads them (the same bits as TheGate.Agent.AG_HURT_RESULT).
public class GameDef
{
	public enum MT_EXTERN_RESULT_FLAG
	{
		MT_EXTERN_RESULT_FLAG_DODGE = 0x01,
		MT_EXTERN_RESULT_FLAG_ABSORB = 0x02,
		MT_EXTERN_RESULT_FLAG_DOUBLE = 0x08,
		MT_EXTERN_RESULT_FLAG_CRITICAL = 0x20,
	}
}
