using System;

// The server's clock: On_ServerSystemTimeNotify gives its time (Unix seconds); times the server sends are Unix seconds too.
public static class SyncTime
{
	static readonly DateTime s_Epoch = new DateTime(1970, 1, 1);
	static TimeSpan s_Offset;

	public static void Sync(long serverTime)
	{
		s_Offset = s_Epoch.AddSeconds(serverTime) - DateTime.UtcNow;
	}

	public static DateTime UtcNow
	{
		get { return DateTime.UtcNow + s_Offset; }
	}

	public static DateTime Now
	{
		get { return UtcNow.ToLocalTime(); }
	}

	public static DateTime GetSystemTime()
	{
		return new DateTime(UtcNow.Ticks);
	}

	public static long GetSystemTimeLong()
	{
		return (long)(GetSystemTime() - s_Epoch).TotalSeconds;
	}

	public static TimeSpan GetLeftTime(long time)
	{
		return TimeSpan.FromSeconds(time - GetSystemTimeLong());
	}

	// Left until the day's end.
	public static TimeSpan GetLeftTime1()
	{
		return GetNowDayLeftTime(24);
	}

	// Left until the given hour today.
	public static TimeSpan GetNowDayLeftTime(int hour)
	{
		DateTime now = GetSystemTime();
		return now.Date.AddHours(hour) - now;
	}

	// Left until the given hour tomorrow.
	public static TimeSpan GetHopeNextLeftTime(int hour)
	{
		DateTime now = GetSystemTime();
		return now.Date.AddDays(1).AddHours(hour) - now;
	}

	public static bool IsSameDay(long time)
	{
		return s_Epoch.AddSeconds(time).Date == GetSystemTime().Date;
	}
}
