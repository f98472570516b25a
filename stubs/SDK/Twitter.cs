// Stands in for the UniShare Twitter plugin: nobody is signed in, so authorizing and sharing fail through the callbacks.
using System;
using UniShare;

namespace UniShare
{
	public enum PlatformType { Twitter }

	public enum ReturnType { success, failed }

	public class ResponseResult { public ReturnType returnType; }
}

public class Twitter
{
	public static readonly Twitter instance = new Twitter();

	public Action<ResponseResult> OnCallBack;
	public Action<PlatformType, bool> OnOauthCallBack;

	public void Authorize() { OnOauthCallBack?.Invoke(PlatformType.Twitter, false); }

	public void Share(string text) { OnCallBack?.Invoke(new ResponseResult { returnType = ReturnType.failed }); }

	public void ShareWithImage(string text, byte[] image) { Share(text); }
}
