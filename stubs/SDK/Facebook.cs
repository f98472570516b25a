// Stands in for the Facebook Unity SDK: nobody is signed in, so login, feed and API calls answer with an error.
using System;
using UnityEngine;

public enum HttpMethod { POST }

public class FBResult
{
	public string Text = string.Empty;
	public string Error = "not signed in";
}

public static class FB
{
	public static bool IsLoggedIn { get { return false; } }
	public static string UserId { get { return string.Empty; } }
	public static string AccessToken { get { return string.Empty; } }

	public static void Init(Action onInitComplete) { onInitComplete?.Invoke(); }

	public static void Login(string scope, Action<FBResult> callback) { callback?.Invoke(new FBResult()); }

	public static void Feed(string toId, string link, string linkName, string linkCaption, string linkDescription, string picture,
		string mediaSource, string actionName, string actionLink, string reference, object properties, Action<FBResult> callback)
	{
		callback?.Invoke(new FBResult());
	}

	public static void API(string query, HttpMethod method, Action<FBResult> callback, WWWForm formData)
	{
		callback?.Invoke(new FBResult());
	}
}
