/*
 * Takes a code typed into an input field and, when OK is clicked, posts it as a form with the
 * player's name, type and login token. It then shows a popup chosen from the server's reply. Start
 * wires the button, and the coroutine owns the request and reports each outcome itself.
 */
using System.Collections; using UnityEngine;
public class Panel_Redeem : MonoBehaviour
{
	[SerializeField] private XUIButton m_Ok; [SerializeField] private NGUIInput m_RedeemField; // Use this for initialization
	private void Start()
	{
		Panel_TopUI.Instance.SetBackPanel( string.Empty ); m_Ok.AddClickDelegate( OnGetRedeem );
	}
	private void completionHandler( string error, object result )
	{
		if( error != null ) { Debug.LogError( error ); }
		else { LogManager.Log_Debug( "complete" ); }
	}
	private void OnGetRedeem( GameObject _Object )
	{
		// Two exact, untrimmed texts are handled locally and return before any request is made.
		if( m_RedeemField.text == "tweet" ) { Twitter.instance.Share( "The Gate is very good!" ); return; } if( m_RedeemField.text == "tl" ) { Twitter.instance.Authorize(); return; }
		// Whitespace-only input trims to empty and gets the format popup instead of a request;
		// otherwise the trimmed code is sent.
		if( m_RedeemField.text.Trim() != string.Empty ) { StartCoroutine( SendMsgToServerForRedeemCode( m_RedeemField.text.Trim() ) ); }
		else { PanelManagerCtrl.ShowPopup( StringLoc.Loc( "tRedeemCodeNotrim" ), null ); }
	}
	private IEnumerator SendMsgToServerForRedeemCode( string redeemCode )
	{
		var redeemCodeUrl = "http://redeem.game-service.example/api/redeem/"; string token = PlayerInfomation.Instance.LoginToken; var handelServer = new WWWForm();
		// The uid field carries the same value as the account name.
		string sAccountName = PlayerInfomation.Instance.UserName; string sUid = sAccountName; handelServer.AddField( "game", "thegate" ); handelServer.AddField( "uid", sUid ); handelServer.AddField( "type", PlayerInfomation.Instance.UserType );
		handelServer.AddField( "token", token ); handelServer.AddField( "code", redeemCode ); handelServer.AddField( "other", string.Empty );
		LogManager.Log_Warn( "Name is :" + sAccountName + " Type is :" + PlayerInfomation.Instance.UserType + "Send uid is :" + sUid + "Server IP:" );
		var url = new WWW( redeemCodeUrl, handelServer ); yield return url;
		if( url.error != null ) { LogManager.Log_Warn( "Error." + url.error ); PanelManagerCtrl.ShowPopup( url.error, null ); }
		else
		{
			LogManager.Log_Warn( "link server ok :receive dana msg" );
			// Known replies map to localized messages; any other body, even an empty one, is shown
			// to the player as it is.
			if( url.text == "INVALID_CODE" ) { PanelManagerCtrl.ShowPopup( StringLoc.Loc( "Warn_WrongRedeemCode" ), null ); } else if( url.text == "OK" ) { PanelManagerCtrl.ShowPopup( StringLoc.Loc( "OK_RedeemCode" ), null ); } else if( url.text == "CODE_REDEEMED" ) { PanelManagerCtrl.ShowPopup( StringLoc.Loc( "Repeated_RedeemCode" ), null ); }
			else { PanelManagerCtrl.ShowPopup( url.text, null ); }
		}
	}
}
