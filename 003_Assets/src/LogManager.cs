using UnityEngine;

// The game's log: messages below the level set with SetLogLevel are dropped; the rest go to the engine's Debug log.
public static class LogManager
{
	public enum ELogLevel { eLogLevelAll, eLogLevelInfo, eLogLevelWarn, eLogLevelError, eLogLevelNone }

	static ELogLevel s_Level = ELogLevel.eLogLevelAll;

	public static void SetLogLevel(ELogLevel level) { s_Level = level; }

	public static void Log_Debug(string msg) { if (s_Level <= ELogLevel.eLogLevelAll) Debug.Log(msg); }
	public static void Log_Info(string msg) { if (s_Level <= ELogLevel.eLogLevelInfo) Debug.Log(msg); }
	public static void Log_Warn(string msg) { if (s_Level <= ELogLevel.eLogLevelWarn) Debug.LogWarning(msg); }
	public static void Log_Error(string msg) { if (s_Level <= ELogLevel.eLogLevelError) Debug.LogError(msg); }
}
