/*
 * Collects a nickname and, after local checks, sends either an account-creation request or a
 * rename request, depending on whether SetRename was called first. Both success handlers are
 * subscribed in Start and removed in OnDestroy. On_LoginOK hides the wait indicator and routes the
 * player to the intro or quest panel, and On_RenameOK opens the quest panel.
 */
using System;
using UnityEngine;

public class Panel_FirstLogin : MonoBehaviour
{
    [SerializeField]
    NGUIInput m_Input;

    [SerializeField]
    XUIButton m_SendBtn;

    bool isRename;

    void Start()
    {
        m_SendBtn.AddClickDelegate(ClickDelegate);
        MenuObject.Instance.onUserLoginOK += On_LoginOK;
        MenuObject.Instance.onNicknameUpdate += On_RenameOK;
    }

    void OnDestroy()
    {
        MenuObject.Instance.onUserLoginOK -= On_LoginOK;
        MenuObject.Instance.onNicknameUpdate -= On_RenameOK;
    }

    /// <summary>
    /// Must be called before the send button is pressed for the panel to request a rename instead
    /// of creating an account.
    /// </summary>
    public void SetRename()
    {
        isRename = true;
    }

    void ClickDelegate(GameObject obj)
    {
        string name = m_Input.text;

        // Names of 4 to 10 characters pass. A shorter or longer name, or one containing any filter
        // word as a substring, gets the same invalid-nickname popup and nothing is sent.
        if (name.Length < 4)
        {
            PanelManagerCtrl.ShowPopup(EServerErrorTypeLoc.GetLocalizedString(new EServerErrorType(EServerErrorType.eNicknameInvalid)), null);
            return;
        }

        if (name.Length > 10)
        {
            PanelManagerCtrl.ShowPopup(EServerErrorTypeLoc.GetLocalizedString(new EServerErrorType(EServerErrorType.eNicknameInvalid)), null);
            return;
        }

		for (int i = 0; i < DataManager.Instance.Filterword.Count; i++)
		{
			if (name.Contains(DataManager.Instance.Filterword[i]))
			{
				PanelManagerCtrl.ShowPopup(EServerErrorTypeLoc.GetLocalizedString(new EServerErrorType(EServerErrorType.eNicknameInvalid)), null);
				return;
			}
		}

        if (isRename)
        {
            CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.RenameNickname(name));
            PanelManagerCtrl.ShowWait();
        }
        else
        {
            CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.UserCreateAccount(name));
            PanelManagerCtrl.ShowWait();
        }

    }

    void On_LoginOK()
    {
        PanelManagerCtrl.HideWait();

        // Tutorial state 0 leads to the intro panel. Any other state opens the quest panel, and
        // states below 44 also resume the tutorial from the stored state.
        if (PlayerInfomation.Instance.TutorialState == 0)
        {
            PanelManagerCtrl.BringIn("Intro_Panel", SwitchType.Fade);
            Panel_TopUI.Instance.SetTab(1);
        }
        else
        {
            Panel_TopUI.Instance.Show(0.5f);
            PanelManagerCtrl.BringIn("Quest_Panel", SwitchType.Fade);
            Panel_TopUI.Instance.SetTab(1);

            if (PlayerInfomation.Instance.TutorialState < 44)
            {
                TutorialManager.Instance.StartTutorial(PlayerInfomation.Instance.TutorialState, 10, 1.0f);
            }
        }
    }

    void On_RenameOK()
    {
        Panel_TopUI.Instance.Show(0.5f);
        PanelManagerCtrl.BringIn("Quest_Panel", SwitchType.Fade);
        Panel_TopUI.Instance.SetTab(1);
    }

}
