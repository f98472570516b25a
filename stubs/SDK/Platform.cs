// Stand-ins for platform plugins that show nothing here but keep what they are asked:
// iRate (rate-the-app prompt), NotificationManager (local notifications), Browser and BrowserBackend (in-game web view).
using System.Collections.Generic;

public static class iRate
{
	public static bool Initialized;
	public static int RateRequests;

	public static void Init() { Initialized = true; }

	public static void DoRate() { RateRequests++; }
}

public static class NotificationManager
{
	public static bool AppRunning;
	public static int Resets;

	public static void ResetLocalNotifications() { Resets++; }

	public static void OnAppStart() { AppRunning = true; }

	public static void OnAppStop() { AppRunning = false; }
}

public static class Browser
{
	public static readonly List<string> OpenedUrls = new List<string>();

	public static void Open(string url) { OpenedUrls.Add(url); }
}

public class BrowserBackend
{
	public bool Visible;
	public int PaddingLeft, PaddingTop, PaddingRight, PaddingBottom;

	public void Show() { Visible = true; }

	public void Hide() { Visible = false; }

	public void Draw() { }

	public void UpdatePadding(int left, int top, int right, int bottom)
	{
		PaddingLeft = left; PaddingTop = top; PaddingRight = right; PaddingBottom = bottom;
	}
}
