/*
 * Drives the start and login screen: the start button begins a patch sync. After the sync the
 * screen moves to a login form, a continue panel or a login-method chooser, then passes
 * credentials to ChargeManager and reacts to the login, status and connection events raised
 * through MenuObject. The visible panel is held in one integer state, mUIState, whose setter hides
 * the old state's object and shows the new one, so every screen change goes through that property.
 * Start attaches handlers to the singletons' events and OnDestroy removes the same ones, so the
 * two lists must stay matched.
 */
using UnityEngine;
using System.Collections;

public class Panel_StartNew : MonoBehaviour {
#region Depend UI
	[SerializeField] private Transform m_Logo;
    
    [SerializeField] private XUIButton m_StartBtn;

    [SerializeField] private XUIButton m_StartUpBtn;
    
    [SerializeField] private XUIButton m_GuestLoginBtn;
    
    [SerializeField] private XUIButton m_RegisterBtn;
    
    [SerializeField] private XUIButton m_ExistingUserBtn;

    [SerializeField] private XUIButton m_LoginCancelBtn;

	[SerializeField] private Panel_StartContinue m_StartContinue;

    [SerializeField] private GameObject m_LoginPanel;

    [SerializeField] private GameObject m_SelectLoginPanel;

    [SerializeField] private GameObject m_SelectLoginButtons;

    [SerializeField] private XUIButton m_TransferBtn;
    
    [SerializeField] private GameObject m_ContinueLoginPanel;
	
	[SerializeField] private NGUILabel m_ContinueLoginText;
    
    [SerializeField] private NGUIInputSaved m_UserNameInput;
    
    [SerializeField] private NGUIInputSaved m_PasswordInput;
    
    [SerializeField] private GameObject m_ServerIPPanel;
    
    [SerializeField] private NGUIInputSaved m_ServerIPInput;

    [SerializeField] private NGUICheckbox m_SaveSetting;

	[SerializeField] private NGUILabel m_StatusText;
	[SerializeField] private NGUISlider m_ProgressBar;

	[SerializeField] private GameObject m_StatusPanel;
    
    [SerializeField] private GameObject m_ProgressPanel;

	[SerializeField] private XUIButton m_RetryButton;
#endregion

    /// <summary>
    /// Backing value for mUIState; -1 matches no case in the setter's switch, so the first
    /// assignment shows a panel and hides none.
    /// </summary>
    private int uistateValue = -1;
	/// <summary>
	/// Set to true by RegisterDelegate and readable from other classes; nothing in this class sets
	/// it back to false.
	/// </summary>
	public static bool InRegister = false;

	private void Start () 
    {
		//Init data
        PlayerInfomation.Instance.IsLoggedIn = false;
		MenuObject.Instance.onUserLoginOK += On_LoginOK;
		MenuObject.Instance.onUserLoginStatus += On_LoginStatusUpdate;
		// Two handlers share this event, so each status update both changes the status text and
		// raises a popup; direct calls to On_LoginStatusUpdate, as patch makes, do not raise the
		// popup.
		MenuObject.Instance.onUserLoginStatus += onLoginStatus;
		MenuObject.Instance.onConnectServerFailed += onConnectFailed;
		PatchManager.Instance.onUpdate += On_PatchUpdate;
        InputManager.Instance.Register(IBackDelegate);
		
		m_StartContinue.onLogOutPanel += OnLogOutContinue;
		m_StartContinue.onSubmitGame += OnSubimitContinue;
		
		Init();
		
		// The Mobage handlers are attached only when the transfer feature is on, and OnDestroy
		// uses the same test to detach them.
		if (GameEnum.DoMobageTransfer) {
			ChargeMobage.Instance.onLoginDone += OnMobageLoginOK;
			ChargeMobage.Instance.onLoginFailed += OnMobageLoginFailed;
		}
	} // end of Start()
	
	private void OnDestroy() {
		MenuObject.Instance.onUserLoginOK -= On_LoginOK;
		MenuObject.Instance.onUserLoginStatus -= On_LoginStatusUpdate;
		MenuObject.Instance.onUserLoginStatus -= onLoginStatus;
		MenuObject.Instance.onConnectServerFailed -= onConnectFailed;
		PatchManager.Instance.onUpdate -= On_PatchUpdate;
        InputManager.Instance.UnRegister(IBackDelegate);
		m_StartContinue.onLogOutPanel -= OnLogOutContinue;
		m_StartContinue.onSubmitGame -= OnSubimitContinue;
		
		if (GameEnum.DoMobageTransfer) {
			ChargeMobage.Instance.onLoginDone -= OnMobageLoginOK;
			ChargeMobage.Instance.onLoginFailed -= OnMobageLoginFailed;
		}
	}
	
	private void Init()
	{
		m_StartBtn.AddClickDelegate(StartDelegate);
        m_StartUpBtn.AddClickDelegate(StartupDelegate);

		m_RetryButton.AddClickDelegate(RetryDelegate);
        
        m_GuestLoginBtn.AddClickDelegate(GuestLoginDelegate);
        m_RegisterBtn.AddClickDelegate(RegisterDelegate);
        m_ExistingUserBtn.AddClickDelegate(ExistingUserDelegate);
        m_LoginCancelBtn.AddClickDelegate(CancelLoginPanelDelegate);
        m_TransferBtn.AddClickDelegate(LoginMobage);

		m_StatusPanel.SetActive(false);
		m_RetryButton.gameObject.SetActive(false);
		
		// Stepping through every state makes the setter hide each state's object in turn: STATUS
		// is shown, then hidden when CONTINUELOGIN is set, and so on down to START, which leaves
		// only the start-up button visible whatever the scene had active.
		this.mUIState = (int)StartUPStates.STATUS;
		this.mUIState = (int)StartUPStates.CONTINUELOGIN;
		
		this.mUIState = (int)StartUPStates.LOGIN;
		this.mUIState = (int)StartUPStates.SELECTLOGIN;
		this.mUIState = (int)StartUPStates.START;

		if(!GameEnum.DoMobageTransfer) {
			m_SelectLoginButtons.transform.localPosition -= Vector3.up * 205;
			m_TransferBtn.gameObject.SetActive(false);
		}
		
		if(!ChargeManager.Instance.ShowLogin) {
			// Hiding the parent removes the server IP field together with anything else under that
			// parent.
			m_ServerIPInput.transform.parent.gameObject.SetActive(false);
		}
		
		SoundManager.Instance.PlayeMusic(SoundManager.Instance.MenuMusicBundleName, true, 7.0f);
	} // end of Init()
	
	private void StartupDelegate(GameObject obj) {
		m_StartUpBtn.gameObject.SetActive(false);
		// OnPackageDownloadComplete ignores its argument; it only starts the patch coroutine.
		OnPackageDownloadComplete(0);
	}
	
	private void OnPackageDownloadComplete(int result){
		// Coroutines here are started by name; only coroutines started that way can be stopped by
		// name, as loginWaitCoroutine is.
		StartCoroutine("patch");
	}
	
	private IEnumerator patch() {
		bool doPatch = true;
		
		if(doPatch) {
			mUIState = (int)StartUPStates.STATUS;
			m_StatusText.text = StringLoc.Loc("tLoginCheck");
			PatchManager.Instance.Sync();
			// Checks once per frame until the sync ends, then polls the patch result once a second
			// while the progress panel is shown.
			while(PatchManager.Instance.syncing) {
				yield return null;
			}
			m_ProgressPanel.SetActive(true);
			while(!PatchManager.Instance.patchFinished) {
				m_StatusText.text = StringLoc.Loc("tLoginUpdate");
				yield return new WaitForSeconds(1.0f);
			}
			// A patch error goes through On_LoginStatusUpdate, which shows the retry button and
			// hides the progress panel; the coroutine ends with the STATUS panel still up.
			if(PatchManager.Instance.patchError) {
				On_LoginStatusUpdate(StringLoc.Loc("tLoginPatchError"));
				yield break;
			}
		}

		m_ProgressPanel.SetActive(false);
		// ShowLogin leads to the login form; otherwise a stored non-empty KNickName gives the
		// continue panel, and anything else gives the login-method chooser.
		if(ChargeManager.Instance.ShowLogin) {
			mUIState = (int)StartUPStates.LOGIN;
		} else {
			if(PlayerPrefs.HasKey("KNickName") && PlayerPrefs.GetString("KNickName").Length > 0) {
				mUIState = (int)StartUPStates.CONTINUELOGIN;
			} else {
				mUIState = (int)StartUPStates.SELECTLOGIN;
			}
		}
		
		yield break;
	} // end of patch
	
	private IEnumerator loginWaitCoroutine() {
		// Real time is used, so changing Time.timeScale does not stretch the 60-second wait;
		// unless the coroutine is stopped by name first, it reports tLoginFail through MenuObject.
		float t = Time.realtimeSinceStartup + 60;
		while(Time.realtimeSinceStartup < t) {
			yield return null;
		}
		MenuObject.Instance.On_UserLoginStatus(StringLoc.Loc("tLoginFail"));
	}
	
	private void OnSubmit() {
        m_UserNameInput.Save();
		m_PasswordInput.Save();
        m_ServerIPInput.Save();
		
		PlayerInfomation.Instance.IsGuest = false;
		
		PlayerPrefs.Save();
		
		PlayerInfomation.Instance.UserName = m_UserNameInput.text;
		PlayerInfomation.Instance.Password = m_PasswordInput.text;
		
		// Splits on ':': "gamehost" gives port 7001, and "gamehost:7100" gives IP "gamehost" and
		// port 7100; parts after a second colon are ignored, and short.Parse throws on a
		// non-numeric port or one above 32767.
		string ip = m_ServerIPInput.text;
		string[] values = ip.Split(new char[]{':'});
		if(values.Length == 1){
			ChargeManager.Instance.ServerIP = m_ServerIPInput.text;
			ChargeManager.Instance.ServerPort = 7001;
		}else{
			ChargeManager.Instance.ServerIP = values[0];
			ChargeManager.Instance.ServerPort = short.Parse(values[1]);	
		}
		
		// Form credentials are always sent as self-registered, whichever SubmitType the caller put
		// in LoginType.
		PlayerInfomation.Instance.UserType = (int)global::LoginType.SELFREGISTER;
        ChargeManager.Instance.Login();
        PanelManagerCtrl.ShowWait();
	} // end of OnSubmit()
	
	/**********************************************
	 * StartDelegate()
	 * Depend UI : None
	 **********************************************/ 
	public static int LoginType=(int)SubmitType.ACCOUNT;
	private void StartDelegate(GameObject obj)
	{
		LoginType=(int)SubmitType.ACCOUNT;
		OnSubmit();
	} // end of StartDelegate()
	
	
	/**********************************************
	 * RegisterDelegate()
	 * Depend UI : None
	 **********************************************/ 
	private void RegisterDelegate(GameObject obj)
	{
		PlayerInfomation.Instance.UserType=(int)global::LoginType.SELFREGISTER;
		InRegister=true;
		PanelManagerCtrl.ShowDialog("Register_Dlg");
	}


	/**********************************************
	 * GuestLoginDelegate()
	 * Depend UI : None
	 **********************************************/ 
	private void GuestLoginDelegate(GameObject obj)
	{
		GuestLoginDelegateFunction();
	}	
	
	private void GuestLoginDelegateFunction()
	{
		// A guest is also typed as self-registered, with IsGuest telling the two apart; LoginType
		// becomes GUEST only after Login() is called, and the "guest" message is posted last.
		PlayerInfomation.Instance.UserType=(int)global::LoginType.SELFREGISTER;
		PlayerInfomation.Instance.IsGuest=true;
        ChargeManager.Instance.Login();
		LoginType=(int)SubmitType.GUEST;
        PanelManagerCtrl.ShowWait();
		ChargeManager.Instance.PostMessage("guest");
	}	
	
	
	/**********************************************
	 * ExistingUserDelegate()
	 * Depend UI : None
	 **********************************************/ 
	private void ExistingUserDelegate(GameObject obj)
	{
        mUIState = (int)StartUPStates.LOGIN;	
	}	
	
	private void CancelLoginPanelDelegate(GameObject obj)
	{
		ICancelLoginPanelDelegate();
	}
	
	private void ICancelLoginPanelDelegate()
	{
        mUIState = (int)StartUPStates.SELECTLOGIN;
	}
#region Start and LoginPanelDelegate
	private void OnSubimitContinue()
	{
		// Replays the stored login method: guest logs in as guest again, Facebook and Twitter both
		// go through OnSubmit as SubmitType.TWITTER, and self-registered or no stored type take
		// the account path; any other stored value does nothing.
		if(PlayerPrefs.HasKey(PlayerInfomation.Instance.KEY_LoginType))
		{
			int lastLoginType=PlayerPrefs.GetInt(PlayerInfomation.Instance.KEY_LoginType);			
			// Guest Login
			if(lastLoginType==(int)global::LoginType.GUEST)
			{
				GuestLoginDelegateFunction();
			}
			// FB
			else if(lastLoginType==(int)global::LoginType.FACEBOOK || lastLoginType==(int)global::LoginType.TWITTER)
			{
				LoginType=(int)SubmitType.TWITTER;
				OnSubmit();
			}
			// Self Register
			else if(lastLoginType==(int)global::LoginType.SELFREGISTER)
			{
				LoginType=(int)SubmitType.ACCOUNT;
				OnSubmit();
			}
		}
		else
		{
			LoginType=(int)SubmitType.ACCOUNT;
			OnSubmit();
		}
	}
	
	private void FBLoginDelegateFunction()
	{
		PlayerInfomation.Instance.IsGuest=false;
		LoginType=(int)SubmitType.FACEBOOK;
	}
	
	void onFBLogin(FBResult res) 
	{
	    // On error only a log entry is written and no wait screen appears; on success the Facebook
	    // user ID and access token are sent as user name and password.
	    if (res.Error != null) 
		{
            LogManager.Log_Error("FB Error: " + res.Error);
	    } 
		else 
		{
			LogManager.Log_Debug("FB login succeeded");
			PlayerInfomation.Instance.UserType=(int)global::LoginType.FACEBOOK;
			PlayerInfomation.Instance.UserName = FB.UserId;
			PlayerInfomation.Instance.Password = FB.AccessToken;
            ChargeManager.Instance.Login();
            PanelManagerCtrl.ShowWait();
	    }
	}

#endregion

#region MenuObject
	private void On_LoginOK()
	{
		// OnSubmit already saved the inputs; with the checkbox on, they are saved again once the
		// login succeeds.
		if(m_SaveSetting.isChecked){
			m_UserNameInput.Save();
            m_PasswordInput.Save();
            m_ServerIPInput.Save();
            PlayerPrefs.Save();
		}
		
        PanelManagerCtrl.HideWait();
		SwitchPanel();
	}	// end of On_LoginOK()
	
	private void SwitchPanel()
	{
		// A TutorialState of 0 opens Intro_Panel; any other value opens Quest_Panel, and values
		// below 44 also resume the tutorial from that state before the promo page opens.
		if(PlayerInfomation.Instance.TutorialState == 0){
			PanelManagerCtrl.BringIn("Intro_Panel",SwitchType.Fade);
			Panel_TopUI.Instance.SetTab(1);
		}else{
			Panel_TopUI.Instance.Show(0.5f);
			PanelManagerCtrl.BringIn("Quest_Panel",SwitchType.Fade);
			Panel_TopUI.Instance.SetTab(1);
			if(PlayerInfomation.Instance.TutorialState < 44){
				TutorialManager.Instance.StartTutorial(PlayerInfomation.Instance.TutorialState,10,1.0f);
			}
			Browser.Open(GameEnum.PROMO_URL);
		}
	}
    #endregion
	
	private void RetryDelegate(GameObject obj) {
		// obj is the retry button itself, so it stays hidden until the next failure shows it
		// again.
		obj.SetActive(false); //Close Tip btn
		// A patch failure reruns the whole patch; otherwise the login is retried with a fresh
		// 60-second timeout.
		if(PatchManager.Instance.patchError) {
			StartCoroutine("patch");
		} else {
		ChargeManager.Instance.Login();
		StartCoroutine("loginWaitCoroutine");
		m_StatusText.text = StringLoc.Loc("tLoginVerify");
		}
	}
	
	private void On_PatchUpdate(int state, int complete, int max, float progress) {
		if(state > 0) {
			return;
		}
		
		if(max > 0) {
			// Progress counts from 1: complete 4 with max 10 gives 0.5, and complete 9 reaches
			// 1.0; a state above 0 or a max of 0 leaves the bar unchanged.
			m_ProgressBar.sliderValue = (float)(complete+1)/(float)max;
		}
	}
	
	private void On_LoginStatusUpdate(string status) {
		m_StatusText.text = status;
		
		// Statuses are matched by localized text, so a status must equal the StringLoc string
		// exactly to reach these branches.
		if(status == StringLoc.Loc("tLoginMaintenance")) {
			// Maintenance cancels the pending timeout, so no tLoginFail follows it.
			StopCoroutine("loginWaitCoroutine");
			Browser.Open(GameEnum.PROMO_URL + "maintenance.html");
		}
		if(status == StringLoc.Loc("tLoginVerify")) {
			StartCoroutine("loginWaitCoroutine");
		}
		if(status == StringLoc.Loc("tLoginFail") || status == StringLoc.Loc("tLoginPatchError")) {
			m_RetryButton.gameObject.SetActive(true);
			m_ProgressPanel.SetActive(false);
		}
	}
	
	private void onLoginStatus(string status) {
		PanelManagerCtrl.HideWait();

		PanelManagerCtrl.ShowPopup(status,null);	
		// Any status message clears the wait screen and returns to the login-method chooser.
		mUIState = (int)StartUPStates.SELECTLOGIN;

		if(status == StringLoc.Loc("tLoginMaintenance")){
			Browser.Open(GameEnum.PROMO_URL + "maintenance.html");
		}
	} // end of onLoginStatus
	
	private void onConnectFailed() {
        mUIState = (int)StartUPStates.SELECTLOGIN;
		PanelManagerCtrl.HideWait();
		PanelManagerCtrl.ShowPopup(StringLoc.Loc("tCannotConnectserver"),null);
	} // end of onConnectFailed	

	private void IBackDelegate () {
        // Back key: START begins patching like the start-up button, CONTINUELOGIN drops the saved
        // session, SELECTLOGIN asks to quit and LOGIN returns to the chooser; STATUS ignores it.
        if (mUIState == (int)StartUPStates.START) {
            StartupDelegate(null);
        } else if (mUIState == (int)StartUPStates.CONTINUELOGIN) {
            // Continue -> GoBack
            OnLogOutContinue();
        }else if(mUIState == (int)StartUPStates.SELECTLOGIN){
			PanelManagerCtrl.ShowDialog("Quit_Dlg");
		}else if(mUIState == (int)StartUPStates.LOGIN){
			// Login -> Click Back
			ICancelLoginPanelDelegate();			
		}
	}
	
	private void OnLogOutContinue()
	{
        mUIState = (int)StartUPStates.SELECTLOGIN;
		PlayerPrefs.DeleteKey("KEY_GuestAccount");
        // Removing KNickName stops patch from choosing the continue panel next time.
        PlayerPrefs.DeleteKey("KNickName");
		PlayerPrefs.Save();
	}
	
	private void LoginMobage(GameObject _go) {
		// The result arrives through OnMobageLoginOK or OnMobageLoginFailed, which Start attaches
		// only under the same flag.
		if(GameEnum.DoMobageTransfer) {
			mUIState = (int)StartUPStates.SELECTLOGIN;
			PanelManagerCtrl.ShowWait();
			ChargeMobage.Instance.Login();
		}
	}
	
	private void OnMobageLoginOK() {
		RegisterDelegate(null);
		// The dialog that RegisterDelegate just opened is looked up by name; if it is found, it is
		// switched to binding mode.
		Panel_Register reg = PanelManagerCtrl.GetDialogComponent<Panel_Register>("Register_Dlg");
		if(reg != null) {
			reg.DoBinding = true;
		}
	}
	
	private void OnMobageLoginFailed(string _err) {
		mUIState = (int)StartUPStates.SELECTLOGIN;
		// A null, empty or "Cancelled" error closes quietly; any other text is used as a
		// localization key, and "tIDBinded" also opens the community view when its popup closes.
		if(!string.IsNullOrEmpty(_err) && !_err.Equals("Cancelled")) {
			if(_err.Equals("tIDBinded")) {
				PanelManagerCtrl.ShowPopup(StringLoc.Loc(_err),new PopUpEndEvent(ShowMobageUI));
			} else {
				PanelManagerCtrl.ShowPopup(StringLoc.Loc(_err),null);
			}
		}
	}
	
	private void ShowMobageUI(PopupEndResult _ret) {
		ChargeMobage.Instance.ShowCommunity();
	}

    /// <summary>
    /// A real change runs the switch twice: first on the old value with cond false to hide its
    /// object, then on the new value with cond true to show it. For example, SELECTLOGIN to LOGIN
    /// hides m_SelectLoginPanel, then shows m_LoginPanel; assigning the current value does nothing.
    /// </summary>
    public int mUIState {
        set {
            if (value != uistateValue) {
                bool cond = false;
                for (int i = 0; i < 2; i++) {
                    switch (uistateValue) {
                        #region Reset
                        case (int)StartUPStates.START: 
                            NGUITools.SetActive(m_StartUpBtn.gameObject, cond); 
                            break;

                        case (int)StartUPStates.SELECTLOGIN: 
                            NGUITools.SetActive(m_SelectLoginPanel, cond);
                            break;
                        case (int)StartUPStates.LOGIN: 
                            NGUITools.SetActive(m_LoginPanel, cond); 
                            break;
                        case (int)StartUPStates.CONTINUELOGIN: 
                            NGUITools.SetActive(m_ContinueLoginPanel, cond);
                            break;
                        case (int)StartUPStates.STATUS: 
                            NGUITools.SetActive(m_StatusPanel, cond);
                            break;
                        #endregion
                    }
                    // Next loop execute this.
                    uistateValue = value;
                    cond = true;
                }
            }
        }
        get {
            return uistateValue;
        }
    }
}
