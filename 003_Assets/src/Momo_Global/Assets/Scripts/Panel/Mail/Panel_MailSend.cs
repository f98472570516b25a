/*
 * SetName gives the recipient, and Send builds a player mail from the two inputs. Only
 * onSendMailOK or the close button closes the dialog.
 */
using UnityEngine;

// The mail writer (MailSend_Dlg): a mail to the named player.
public class Panel_MailSend : MonoBehaviour
{
    [SerializeField]
    NGUILabel m_NameText;
    [SerializeField]
    NGUIInput m_TitleInput;
    [SerializeField]
    NGUIInput m_ContentInput;
    [SerializeField]
    XUIButton m_SendBtn;
    [SerializeField]
    XUIButton m_CloseBtn;

    void Start()
    {
        m_SendBtn.AddClickDelegate(SendDelegate);
        m_CloseBtn.AddClickDelegate(CloseDelegate);
        MenuObject.Instance.onSendMailOK += OnSendMailOK;
    }

    void OnDestroy()
    {
        MenuObject.Instance.onSendMailOK -= OnSendMailOK;
    }

    public void SetName(string name)
    {
        m_NameText.text = name;
    }

    void SendDelegate(GameObject obj)
    {
        SMailInfo mail = new SMailInfo();
        mail.type = new EMailType(1); // 0 is a system mail (MailInfoItem)
        mail.state = new EMailState();
        mail.senderName = PlayerInfomation.Instance.NickName;
        // The recipient is whatever SetName last put in the label.
        mail.recvName = m_NameText.text;
        mail.title = m_TitleInput.text;
        mail.content = m_ContentInput.text;
        // A player mail carries no items, and the extra vectorInt sent with it is empty too.
        mail.itemVec = new vectorItemInfos();
        mail.reason = new EMailReason();
        // no wait: the game's answer (SessionGameClient.On_SendMailResult) ends none, a refusal only shows its error
        CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.SendMail(mail, new vectorInt()));
    }

    void OnSendMailOK()
    {
        PanelManagerCtrl.DestroyDialog("MailSend_Dlg");
    }

    void CloseDelegate(GameObject obj)
    {
        PanelManagerCtrl.DestroyDialog("MailSend_Dlg");
    }
}
