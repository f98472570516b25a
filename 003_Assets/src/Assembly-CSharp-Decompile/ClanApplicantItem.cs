/*
 * Shows a clan join applicant, based on PlayerInfoItem, whose Info supplies the applicant's ID.
 * The accept and reject buttons each send a guild request carrying that ID as a long and then show
 * the wait indicator. SetFrame enables accept only while the clan has room and frames the first
 * row.
 */
using UnityEngine;

public class ClanApplicantItem : PlayerInfoItem
{
    [SerializeField]
    private XUIButton m_AcceptBtn;

    [SerializeField]
    private XUIButton m_RejectBtn;

    [SerializeField]
    private GameObject m_FrameObj;

    private void Start()
    {
        m_AcceptBtn.AddClickDelegate(new NGUIEventListener.VoidDelegate(AcceptDelegate));
        m_RejectBtn.AddClickDelegate(new NGUIEventListener.VoidDelegate(RejectDelegate));
    }

    public void SetFrame(int Index)
    {
        // Accept is disabled once the member count reaches the capacity ClanData gives for the
        // clan's current level, e.g. 20 members against a cap of 20.
        if (PlayerInfomation.Instance.Clan.MemberList.Count >= DataManager.Instance.ClanData[PlayerInfomation.Instance.Clan.Level].Member)
        {
            m_AcceptBtn.isEnabled = false;
        }
        else
        {
            m_AcceptBtn.isEnabled = true;
        }
        // Only the row at index 0 shows the frame.
        if (Index == 0)
        {
            NGUITools.SetActive(m_FrameObj, true);
        }
        else
        {
            NGUITools.SetActive(m_FrameObj, false);
        }
    }

    private void AcceptDelegate(GameObject obj)
    {
        // long.Parse throws if Info.ID is not a numeric string.
        CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.GuildJoinOfPass(long.Parse(Info.ID)));
        PanelManagerCtrl.ShowWait();
    }

    private void RejectDelegate(GameObject obj)
    {
        CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.GuildJoinOfReject(long.Parse(Info.ID)));
        PanelManagerCtrl.ShowWait();
    }

}
