/*
 * Runs the in-game pause menu dialog: resume closes it, options swap it for the option dialog, and
 * quit asks for confirmation before leaving the match, or ending it locally during a replay.
 */
using UnityEngine;
using System.Collections;

public class Panel_Ingame : MonoBehaviour {

    [SerializeField]
    XUIButton m_ResumeBtn;

    [SerializeField]
    XUIButton m_QuitBtn;

    [SerializeField]
    XUIButton m_Option;
	// Use this for initialization
	void Start () {
        m_ResumeBtn.AddClickDelegate(ResumeDelegate);
        m_QuitBtn.AddClickDelegate(QuitDelegate);
        m_Option.AddClickDelegate(OptionDelegate);
	}

    void ResumeDelegate(GameObject obj) {
        PanelManagerCtrl.DestroyDialog("IngameMenu_Dlg");
    }

    void QuitDelegate(GameObject obj) 
	{
        
		// Three cases: a game with a positive m_GameID asks to confirm, with tutorial wording on
		// the tutorial map at StateFlag 103. Otherwise, a player whose tutorial state is at or
		// below ETS_HOME cannot leave and just gets a popup, and everyone else gets the PVP
		// confirm.
		if(GameUI.Instance.m_GameID > 0)  
		{
			if(GameUI.Instance.m_GameID == (int)EMAP_ID.EMAP_ID_TUTORIAL && TutorialManager.Instance.StateFlag == 103)
			{
				PanelManagerCtrl.ShowConfirm(StringLoc.Loc("cQuitGameInTutorial"), QuitConfirmDelegate);
			}
			else
			{
            	PanelManagerCtrl.ShowConfirm(StringLoc.Loc("cQuitGame"), QuitConfirmDelegate);
			}
		}
		else if (PlayerInfomation.Instance.TutorialState <= (int)ETutorialState_BASE.ETS_HOME) //pvp
		{
			PanelManagerCtrl.DestroyDialog("IngameMenu_Dlg");
			
			Debug.LogError(StringLoc.Loc("tNoBackTutorial:"));
			PanelManagerCtrl.ShowPopup(StringLoc.Loc("tNoBackTutorial"),null);
		}
		else
		{
			PanelManagerCtrl.ShowConfirm(StringLoc.Loc("cQuitGamePVP"), QuitConfirmDelegate);
		}
    }

    void OptionDelegate(GameObject obj) {
        // OnPauseEnd is moved from the menu dialog's close to the options dialog's close, so the
        // pause ends with the options dialog rather than with the menu.
        PanelManagerCtrl.GetDialogComponent<DialogBase>("IngameMenu_Dlg").onClose -= GameUI.Instance.OnPauseEnd;
        PanelManagerCtrl.DestroyDialog("IngameMenu_Dlg");
        PanelManagerCtrl.ShowDialog("Option_Dlg");
        PanelManagerCtrl.GetDialogComponent<DialogBase>("Option_Dlg").onClose += GameUI.Instance.OnPauseEnd; ;
    }

    void QuitConfirmDelegate(PopupEndResult res) {
        if (res == PopupEndResult.OK) {
            // A replay sends no LeaveGame; DelayClose waits one frame, ends the match through
            // On_MatchEnd and closes the menu.
            if (MainGameUnity.Instance.PlayingReplay) {
                StartCoroutine("DelayClose");
            } else {
                CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.LeaveGame());
                // QuitTimeout, the wait's end callback, logs the player out.
                PanelManagerCtrl.ShowWait(QuitTimeout);
                PanelManagerCtrl.DestroyDialog("IngameMenu_Dlg");
                MainGameUnity.Instance.PauseGame(false);
            }
        }
    }

    void QuitTimeout(PopupEndResult res) {
        MenuObject.Instance.DoLoginOut();
    }

    IEnumerator DelayClose() {
        yield return null;
        MenuObject.Instance.On_MatchEnd(true, null, null, null, 0);
        PanelManagerCtrl.DestroyDialog("IngameMenu_Dlg");
    }
}
