/*
 * Invite-code dialog: Send posts the typed code to the server and shows a wait indicator. The
 * onInviteOK event, subscribed in Start and removed in OnDestroy, closes the dialog and shows a
 * success confirm.
 */
using UnityEngine;

public class Panel_InputInvite : MonoBehaviour {

    [SerializeField]
    NGUIInput m_Input;

    [SerializeField]
    XUIButton m_SendBtn;

    [SerializeField]
    XUIButton m_Cancel;

    // Use this for initialization
    void Start() {
        m_SendBtn.AddClickDelegate(ClickDelegate);
        m_Cancel.AddClickDelegate(CloseDelegate);
        MenuObject.Instance.onInviteOK += On_InputOK;
    }

    void OnDestroy() {
        MenuObject.Instance.onInviteOK -= On_InputOK;
    }

    void ClickDelegate(GameObject obj) {
        string str = m_Input.text;
        // The text is sent exactly as typed; empty input is not checked here.
        CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.InviteFriendCode(str));
        PanelManagerCtrl.ShowWait();
    }

    void CloseDelegate(GameObject obj) {
        PanelManagerCtrl.DestroyDialog("InputInvite_Dlg");
    }

    void CancelDelegate(GameObject obj) {
        TutorialManager.SetTutorialCompleteFlag(30);
        PanelManagerCtrl.DestroyDialog("InputInvite_Dlg");
    }

    void On_InputOK() {
        // Marks tutorial flag 30 complete on success, the same flag CancelDelegate sets, before
        // closing the dialog.
        TutorialManager.SetTutorialCompleteFlag(30);
        PanelManagerCtrl.DestroyDialog("InputInvite_Dlg");
        PanelManagerCtrl.ShowConfirm(StringLoc.Loc("tInviteSuccess"), StringLoc.Loc("UI_OK"), StringLoc.Loc("tLater"), null);
    }
}
