/*
 * Dialog for editing the clan description. OK sends the field text as the new description, shows
 * the wait indicator and closes the dialog at once. The close button or a clan-quit event also
 * closes it, and OnDestroy removes the quit handler.
 */
using UnityEngine;

public class Panel_ClanIntro:MonoBehaviour
{
    [SerializeField]
    private XUIButton m_CloseBtn;

    [SerializeField]
    private XUIButton m_OkBtn;

    [SerializeField]
    private NGUIInput m_IntroField;

    private string m_Intro;

    void Start ()
    {
        m_CloseBtn.AddClickDelegate(CloseDelegate);
        m_OkBtn.AddClickDelegate(OkBtnDelegate);

        MenuObject.Instance.onClanQuit+=On_ClanQuit;
    }

    void OnDestroy()
    {
        MenuObject.Instance.onClanQuit-=On_ClanQuit;
    }

    private void CloseDelegate(GameObject obj)
    {
        PanelManagerCtrl.DestroyDialog("ClanIntro_Dlg");
    }

    private void On_ClanQuit()
    {
        PanelManagerCtrl.DestroyDialog("ClanIntro_Dlg");
    }

    private void OkBtnDelegate(GameObject obj)
    {
        m_Intro = m_IntroField.text;

        CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.GuildSetDescription(m_Intro));

        PanelManagerCtrl.ShowWait();

        PanelManagerCtrl.DestroyDialog("ClanIntro_Dlg");
    }
}
