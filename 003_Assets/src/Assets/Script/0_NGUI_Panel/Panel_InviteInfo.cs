/*
 * Shows an invite screen whose title carries the player's friend code, and wires two buttons that
 * open the device's SMS or mail app with a prefilled localized invitation containing that code.
 * Each message text is picked at random from numbered localized templates and percent-encoded
 * before going into the URL.
 */
using UnityEngine;

public class Panel_InviteInfo : MonoBehaviour
{
    [SerializeField]
    NGUILabel m_InviteTitle;

    [SerializeField]
    XUIButton m_InviteSMS;

    [SerializeField]
    XUIButton m_InviteMail;

    private void Start()
    {
        m_InviteTitle.text = string.Format(StringLoc.Loc("UI_InviteTitle"), PlayerInfomation.Instance.Friendcode.ToString()); 
        Panel_TopUI.Instance.SetBackPanel("InviteHome_Panel");
        m_InviteSMS.AddClickDelegate(InviteSMSButton);
        m_InviteMail.AddClickDelegate(InviteMailButton);

    }

    private void InviteSMSButton(GameObject obj)
    {
        // Random.Range with int arguments excludes the upper bound, so this picks one of shSMS1 to
        // shSMS3.
        string num = "shSMS" + Random.Range(1, 4);
        string sms = string.Format(StringLoc.Loc(num), PlayerInfomation.Instance.Friendcode);
        // The recipient is left empty, so the user chooses who receives the message.
        string message = string.Format("sms:{0}?body={1}", string.Empty, RFC3986Encoder.Encode(sms));
        Application.OpenURL(message);
    }
    
    private void InviteMailButton(GameObject obj)
    {
        // Picks one of shMailTitle1 to shMailTitle4.
        string num = "shMailTitle" + Random.Range(1, 5);
        string MainContent = string.Format(StringLoc.Loc("shMail"), PlayerInfomation.Instance.NickName, PlayerInfomation.Instance.Friendcode, PlayerInfomation.Instance.Friendcode);
        string url = string.Format("mailto:?subject={0}&body={1}", RFC3986Encoder.Encode(StringLoc.Loc(num)), RFC3986Encoder.Encode(MainContent));
        Application.OpenURL(url);
    }
}
