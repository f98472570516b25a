/*
 * Shows one clan member row. Set stores the GuildMemberInfo, writes the name, level and donation,
 * and maps MemberJob to a localized title. Clicking opens the member management dialog for that
 * member, except on the row whose name matches the player's nickname.
 */
using UnityEngine;

public class ClanMemberItem : MonoBehaviour
{
    [SerializeField]
    private NGUILabel m_NameText;
    [SerializeField]
    private NGUILabel m_LevelText;
    [SerializeField]
    private NGUILabel m_JobNametext;
    [SerializeField]
    private NGUILabel m_DonateText;
    [SerializeField]
    private XUIButton m_Btn;

    public GuildMemberInfo Info
    {
        get;
        set;
    }

    private void Start()
    {
        m_Btn.AddClickDelegate(new NGUIEventListener.VoidDelegate(ShowMenuDelegate));
    }

    public void Set(GuildMemberInfo info)
    {
        Info = info;
        m_NameText.text = info.MemberName;
        m_LevelText.text = string.Format(StringLoc.Loc("fLv"), info.MemberLevel);
        m_DonateText.text = info.MemberDedicate.ToString();

        InitJobName();
    }

    private void InitJobName()
    {
        // Job values: 0 gives tGhost, 1 tDemon, 2 tGuarder and 3 tLeader; any other value leaves
        // the label's previous text unchanged.
        if (Info.MemberJob.Get() == 2)
        {
            m_JobNametext.text = StringLoc.Loc("tGuarder");
        }
        else if (Info.MemberJob.Get() == 1)
        {
            m_JobNametext.text = StringLoc.Loc("tDemon");
        }
        else if (Info.MemberJob.Get() == 0)
        {
            m_JobNametext.text = StringLoc.Loc("tGhost");
        }
        else if (Info.MemberJob.Get() == 3)
        {
            // NGUI colour markup tints only the leader title.
            m_JobNametext.text = string.Format("[fcd304]{0}[-]", StringLoc.Loc("tLeader"));
        }
    }

    private void ShowMenuDelegate(GameObject obj)
    {
        // The player's own row, matched by nickname, opens nothing.
        if (Info.MemberName == PlayerInfomation.Instance.NickName)
        {
            return;
        }

        PanelManagerCtrl.ShowDialog("ClanMemberManage_Dlg");
        PanelManagerCtrl.GetDialogComponent<Panel_ClanMemberManage>("ClanMemberManage_Dlg").Set(Info);
    }
}
