// Stand-ins for platform plugins that keep what they are asked and print one line for what a phone would show:
// iRate (rate-the-app prompt), NotificationManager (local notifications), Browser and BrowserBackend (in-game web view).
using System;
using UnityEngine;

public static class iRate
{
	public static bool Initialized;
	public static int RateRequests;

	public static void Init() { Initialized = true; }

	public static void DoRate()
	{
		RateRequests++;
		Console.WriteLine("phone: the prompt to rate the game in the store");
	}
}

public static class NotificationManager
{
	public static bool AppRunning;
	public static int Resets;

	public static void ResetLocalNotifications()
	{
		Resets++;
		Console.WriteLine("phone: the game's local notifications cancelled at " + DateTime.Now.ToString("HH:mm:ss"));
	}

	public static void OnAppStart()
	{
		AppRunning = true;
		Console.WriteLine("phone: the game is back at " + DateTime.Now.ToString("HH:mm:ss") + ", its local notifications cancelled");
	}

	public static void OnAppStop()
	{
		AppRunning = false;
		Console.WriteLine("phone: the game is in the background at " + DateTime.Now.ToString("HH:mm:ss") + ", its local notifications scheduled");
	}
}

// opens a page in the game's own frame around the web view (BrowserUI, the game's class: made on the first page, and kept)
public static class Browser
{
	static GameObject s_Frame;
	static BrowserBackend s_Backend;

	public static void Open(string url)
	{
		Console.WriteLine("phone: the in-game browser shows " + url);
		if (!s_Frame)
		{
			s_Frame = new GameObject("BrowserUI");
			UnityEngine.Object.DontDestroyOnLoad(s_Frame);
			s_Frame.AddComponent("BrowserUI");
			s_Frame.SendMessage("Init", s_Backend = new BrowserBackend());
		}
		s_Backend.Url = url;
		s_Frame.SendMessage("Show", SendMessageOptions.RequireReceiver);
	}
}

public class BrowserBackend
{
	public string Url;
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
