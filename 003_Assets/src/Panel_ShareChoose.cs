/*
 * Lets the player share to Facebook or Twitter, with an optional screenshot and a one-time gold
 * reward. SetType stores the screenshot and whether a reward can be claimed. The Facebook button
 * logs in first when needed, then posts a feed story; the Twitter button authorizes, then posts
 * text with or without the image. A successful post from either path pushes a success
 * notification. If m_CanGetGold is still true, one reward request is sent and the flag is cleared,
 * so later posts send none.
 */
using UnityEngine;

public class Panel_ShareChoose : MonoBehaviour 
{
	[SerializeField]
	private XUIButton m_CloseBtn;
	[SerializeField]
	private XUIButton[] m_PlatformBtns;

	private byte[] m_ScreenShot = null;
	private int m_Type = 0;
	private bool m_CanGetGold = false;

	void Start () 
	{
		if (m_CloseBtn != null)
		{
			m_CloseBtn.AddClickDelegate(CloseDelegate);
		}

		// Index 0 must be the Facebook button and index 1 the Twitter button.
		m_PlatformBtns[0].AddClickDelegate(FacebookDelegate);
		m_PlatformBtns[1].AddClickDelegate(TwitterDelegate);
	}

	public void SetType(int type, byte[] screenshot, bool canGetGold)
	{
		m_Type = type;
		m_ScreenShot = screenshot;
		m_CanGetGold = canGetGold;
	}

	void CloseDelegate(GameObject obj)
	{
		PanelManagerCtrl.DestroyDialog("ShareChoose_Dlg");
	}

	void FacebookDelegate(GameObject obj)
	{
		if (FB.IsLoggedIn)
		{
			doPostFB();
		}
        else
        {
        	// onLoginFB posts as soon as the login call returns.
        	FB.Login("email,user_birthday,publish_actions", onLoginFB);
        }
	}
	
    void onLoginFB(FBResult res)
    {
        LogManager.Log_Debug("login complete");
        doPostFB();
    }

    void doPostFB()
    {
		FB.Feed(
			string.Empty,
			"https://fanpage.example/game",
			"Play The Gate on Facebook",
			string.Empty,
			string.Format(StringLoc.Loc("shDefault"), PlayerInfomation.Instance.Friendcode),
			string.Empty,
			string.Empty,
			string.Empty,
        	string.Empty,
            string.Empty,
			null,
			onPostFB);
    }
    
    /// <summary>
    /// With a screenshot the form goes to the photos endpoint as binary picture data; without one,
    /// it goes to the feed with a link field.
    /// </summary>
    void onTextInput(string text)
    {
        WWWForm form = new WWWForm();
        form.AddField("message", text);
        form.AddField("access-token", FB.AccessToken);
        
		if (m_ScreenShot != null)
		{
	        form.AddBinaryData("picture", m_ScreenShot);
	        FB.API("me/photos", HttpMethod.POST, onPostFB, form);
		}
		else
		{
			form.AddField("link", "https://fanpage.example/game");
			FB.API("me/feed", HttpMethod.POST, onPostFB, form);
		}
    }
    
    void onPostFB(FBResult res)
    {
		LogManager.Log_Debug("complete: " + res.Text);
        if (res.Error == null)
        {
            Notification.Push(NotifyType.Other, StringLoc.Loc("shSuccess"));
            
            if (m_CanGetGold)
            {
                CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.ProcessBrabevik(
                    20001));
                m_CanGetGold = false;
            }
        }
    }

	void TwitterDelegate(GameObject obj)
	{
		PanelManagerCtrl.ShowWait();
		// The pressed button stays disabled. The auth handler is subscribed before Authorize is
		// called, so the result reaches onAuthTwitter.
		obj.GetComponent<XUIButton>().isEnabled = false;
		Twitter.instance.OnOauthCallBack += onAuthTwitter;
		Twitter.instance.Authorize();
	}

	void doPostTwitter()
	{
		PanelManagerCtrl.ShowWait();
		Twitter.instance.OnCallBack += onPostTwitter;
		// The tweet text fills GameEnum.TwitterText with the friend code and the synced current
		// time.
		string m_str = string.Format(GameEnum.TwitterText, PlayerInfomation.Instance.Friendcode, SyncTime.Now);
		if (m_ScreenShot != null)
			Twitter.instance.ShareWithImage(m_str, m_ScreenShot);
		else
			Twitter.instance.Share(m_str);
	}

	void onPostTwitter(UniShare.ResponseResult res)
	{
		PanelManagerCtrl.HideWait();
		// Each Twitter handler unsubscribes itself on its first call. Only a success result
		// notifies and rewards; other results just clear the wait indicator.
		Twitter.instance.OnCallBack -= onPostTwitter;
		switch (res.returnType)
		{
		case UniShare.ReturnType.success:
            Notification.Push(NotifyType.Other, StringLoc.Loc("shSuccess"));
            if (m_CanGetGold)
            {
                CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.ProcessBrabevik(
                    20001));
                m_CanGetGold = false;
            }
			break;
		}
	}

    void onAuthTwitter(UniShare.PlatformType pType, bool success)
    {
		PanelManagerCtrl.HideWait();
        LogManager.Log_Info("on auth twitter:" + success);
        Twitter.instance.OnOauthCallBack -= onAuthTwitter;
        // A failed authorization ends here with the wait indicator hidden and no post.
        if (success)
        {
			doPostTwitter();
		}
	}

}
