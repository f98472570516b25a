/*
 * Each onMailUpdate rebuilds the list from PlayerInfomation's mails and hides the detail. Opening
 * a mail tells the server and marks the mail read at once. The delete and get answers then update
 * the list or the detail.
 */
using System.Collections.Generic;
using UnityEngine;

// The mail inbox (MailHome_Panel): the player's mails, newest first; a mail opens in the detail view, where it can be deleted
// or its attachments taken.
public class Panel_MailHome : MonoBehaviour
{
    [SerializeField]
    NGUIGrid m_Grid;
    [SerializeField]
    MailInfoItem m_ItemPrefab;
    [SerializeField]
    MailDetail m_Detail;

    List<MailInfoItem> m_Items = new List<MailInfoItem>();

    void Start()
    {
        // Start builds nothing itself. The list appears on onMailUpdate or on a direct call to
        // FisrtInToPanelUpdateData.
        MenuObject.Instance.onMailUpdate += FisrtInToPanelUpdateData;
        MenuObject.Instance.onDeleteMail += OnDeleteMail;
        MenuObject.Instance.onGetMailItem += OnGetMailItem;
    }

    void OnDestroy()
    {
        MenuObject.Instance.onMailUpdate -= FisrtInToPanelUpdateData;
        MenuObject.Instance.onDeleteMail -= OnDeleteMail;
        MenuObject.Instance.onGetMailItem -= OnGetMailItem;
    }

    public void FisrtInToPanelUpdateData()
    {
        foreach (MailInfoItem item in m_Items)
            Destroy(item.gameObject);
        m_Items.Clear();
        NGUITools.SetActive(m_Detail.gameObject, false);

        List<SMailInfo> mails = new List<SMailInfo>(PlayerInfomation.Instance.Mails.Values);
        // Comparing b before a sorts by time descending, so the newest mail comes first.
        mails.Sort((a, b) => b.time.CompareTo(a.time));
        foreach (SMailInfo mail in mails)
        {
            MailInfoItem item = NGUITools.AddChild(m_Grid.gameObject, m_ItemPrefab.gameObject).GetComponent<MailInfoItem>();
            item.Set(mail);
            item.GetComponent<XUIButton>().AddClickDelegate(OpenDelegate);
            m_Items.Add(item);
        }
        m_Grid.Reposition();
    }

    void OpenDelegate(GameObject obj)
    {
        MailInfoItem item = obj.GetComponent<MailInfoItem>();
        CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.OpenMail(item.m_MailInfo.id));
        // The mail is marked read locally without waiting for the server's answer.
        item.UpdateRead();
        NGUITools.SetActive(m_Detail.gameObject, true);
        // The middle button gets an empty label and no action. The first button deletes the mail,
        // and the third takes its attachments.
        m_Detail.Set(item.m_MailInfo, StringLoc.Loc("Delete"), string.Empty, StringLoc.Loc("Get"), DeleteDelegate, null, GetAllDelegate);
    }

    void DeleteDelegate(SMailInfo mail)
    {
        CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.DeleteMail(mail.id));
        PanelManagerCtrl.ShowWait();
    }

    void GetAllDelegate(SMailInfo mail)
    {
        CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.GetMailAll(mail.id));
        PanelManagerCtrl.ShowWait();
    }

    void OnDeleteMail(long mailID)
    {
        PanelManagerCtrl.HideWait();
        // The detail is hidden even when no item matches the id.
        MailInfoItem item = m_Items.Find(x => x.m_MailInfo.id == mailID);
        if (item != null)
        {
            m_Items.Remove(item);
            Destroy(item.gameObject);
            m_Grid.Reposition();
        }
        NGUITools.SetActive(m_Detail.gameObject, false);
    }

    void OnGetMailItem(long mailID)
    {
        // A mail no longer in PlayerInfomation.Mails leaves the detail as it is.
        if (PlayerInfomation.Instance.Mails.ContainsKey(mailID))
            m_Detail.UpdateContent(PlayerInfomation.Instance.Mails[mailID]);
    }
}
