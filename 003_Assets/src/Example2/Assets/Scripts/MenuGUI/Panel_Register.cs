/*
 * Runs a sign-up dialog that checks user name, nickname and password locally, then posts them,
 * with the password RSA-encrypted, to one of three registration endpoints: account binding when
 * DoBinding is set, guest upgrade when the player is a guest, plain sign-up otherwise. Init sets
 * the title and the guest flag in that same order of precedence, and registerCoroutine reads them
 * to pick the endpoint. On a reply ending in success it stores the credentials, logs in and closes
 * through cancelDelegate, which also restores the start panel state that Init changed.
 */
using System.Collections; using System.Collections.Generic; using UnityEngine;
public class Panel_Register : MonoBehaviour
{
	public bool DoBinding; [SerializeField] private NGUILabel m_Title; [SerializeField] private NGUIInputSaved m_UserNameInput;
	[SerializeField] private NGUIInputSaved m_PasswordInput; [SerializeField] private NGUIInput m_PasswordRepeatInput; [SerializeField] private NGUIInput m_NicknameInput;
	[SerializeField] private XUIButton m_RegisterBtn; [SerializeField] private XUIButton m_CancelBtn; private Panel_StartNew panelStart; public static bool isGustBind;
	public bool IsGuest { get; set; }
	// Use this for initialization
	private void Start()
	{
		m_RegisterBtn.AddClickDelegate( submitDelegate ); m_CancelBtn.AddClickDelegate( cancelDelegate ); Init();
	}
	private void Init()
	{
		// Both flags start false; isGustBind is static, so it is cleared here and set again only
		// after a successful guest upgrade.
		IsGuest = false; isGustBind = false;
		// The start panel's state is parked at -1 while this dialog is open; cancelDelegate puts
		// it back to 1.
		if( Panel_StartNew.InRegister ) { panelStart = PanelManagerCtrl.GetPanelComponent<Panel_StartNew>( "StartNew_Panel" ); panelStart.mUIState = -1; Panel_StartNew.InRegister = false; }
		if( DoBinding ) { m_Title.text = StringLoc.Loc( "UI_RegisterNewAccount3" ); }
		else if( PlayerInfomation.Instance.IsGuest ) { m_Title.text = StringLoc.Loc( "UI_RegisterNewAccount2" ); IsGuest = true; }
		else { m_Title.text = StringLoc.Loc( "UI_RegisterNewAccount1" ); }
		var dialogBase = GetComponent<DialogBase>();
		if( dialogBase != null ) { dialogBase.onClose += onClose; }
	}
	private void onClose() { cancelDelegate( null ); }
	private void cancelDelegate( GameObject obj )
	{
		PanelManagerCtrl.DestroyDialog( "Register_Dlg" ); if( panelStart != null ) { panelStart.mUIState = 1; }
	}
	private void submitDelegate( GameObject obj )
	{
		// The user name must contain '@' and no space, so 'a@b' passes and 'a b@c' fails.
		if( !m_UserNameInput.text.Contains( "@" ) || m_UserNameInput.text.Contains( " " ) )
		{
			PanelManagerCtrl.ShowPopup( StringLoc.Loc( "tUserNameFormatError" ), null ); return;
		}
		if( !valideName( m_NicknameInput.text ) )
		{
			PanelManagerCtrl.ShowPopup( StringLoc.Loc( "tNicknameFormatError" ), null ); return;
		}
		if( m_PasswordInput.text != m_PasswordRepeatInput.text || m_PasswordInput.text.Length < 1 )
		{
			PanelManagerCtrl.ShowPopup( StringLoc.Loc( "tPasswordRepeatError" ), null ); return;
		}
		Panel_StartNew.LoginType = 1; PanelManagerCtrl.ShowWait(); StartCoroutine( registerCoroutine() );
	}
	private bool valideName( string name )
	{
		if( name == null || name.Length < 1 ) { return false; }
		for( var i = 0; i < name.Length; i++ )
		{
			var c = name[i];
			// Only ASCII digits, letters and underscore pass: 'Ab_1' is accepted, 'a-b' fails at
			// '-', and an empty name fails earlier.
			if( ( c < '0' || c > '9' ) && ( c < 'A' || c > 'Z' ) && ( c < 'a' || c > 'z' ) && c != '_' ) { return false; }
		}
		return true;
	}
	private IEnumerator registerCoroutine()
	{
		var form = new WWWForm(); form.AddField( "plat", "lornerio" ); form.AddField( "nick", m_NicknameInput.text );
		form.AddField( "account", m_UserNameInput.text ); var pas = RSATool.RSAEncrypt( m_PasswordInput.text );
		form.AddField( "password", pas );
		WWW wwwGetQuest;
		if( DoBinding )
		{
			form.AddField( "token", ChargeMobage.Instance.token ); form.AddField( "verifier", ChargeMobage.Instance.verifier );
			wwwGetQuest = new WWW( "http://tg.game-service.example/request_register.php", form );
		}
		else if( IsGuest ) { form.AddField( "guest", PlayerPrefs.GetString( "KEY_GuestAccount" ) ); wwwGetQuest = new WWW( "http://tg.game-service.example/game_guest_register.php", form ); }
		else
		{
			wwwGetQuest = new WWW( "http://tg.game-service.example/game_register.php", form );
			ChargeManager.Instance.PostMessage( "register", new object[0] );
		}
		yield return wwwGetQuest;
		if( wwwGetQuest.error != null )
		{
			LogManager.Log_Error( "server list Error: " + wwwGetQuest.error ); PanelManagerCtrl.HideWait();
			PanelManagerCtrl.ShowPopup( StringLoc.Loc( "tCannotConnectserver" ), null );
		}
		else
		{
			Debug.LogError( ( "www:\n" + wwwGetQuest.text ) );
			// Success and the used-name case are detected by how the reply ends, not by an exact
			// match.
			if( wwwGetQuest.text.EndsWith( "success" ) )
			{
				PlayerInfomation.Instance.UserName = m_UserNameInput.text;
				PlayerInfomation.Instance.Password = m_PasswordInput.text; PlayerInfomation.Instance.SaveNickNameInLocal();
				if( DoBinding ) { ChargeMobage.Instance.LogOut(); }
				else if( IsGuest )
				{
					isGustBind = true; PanelManagerCtrl.HideWait(); PlayerPrefs.DeleteKey( "KEY_GuestAccount" );
					Panel_StartNew.LoginType = 1; PlayerInfomation.Instance.SaveNickNameInLocal();
				}
				ChargeManager.Instance.Login();
				// Closing goes through cancelDelegate, so the dialog is destroyed and the start
				// panel's state restored before the wait indicator is shown again for the login.
				cancelDelegate( gameObject );
				PanelManagerCtrl.ShowWait();
			}
			else
			{
				PanelManagerCtrl.HideWait();
				if( wwwGetQuest.text.EndsWith( "_used" ) ) { PanelManagerCtrl.ShowPopup( StringLoc.Loc( "tUserNameUsed" ), null ); }
				else { PanelManagerCtrl.ShowPopup( wwwGetQuest.text, null ); }
			}
		}
	}
}
