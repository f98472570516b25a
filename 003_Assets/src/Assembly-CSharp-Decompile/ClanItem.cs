/*
 * Shows one clan in a clan list. Set fills the name, badge, member count against the level's
 * capacity, level and introduction from a GuildInfo. The join button sends a join request for that
 * guild's ID and shows the wait indicator.
 */
using UnityEngine;

public class ClanItem : MonoBehaviour
{
    [SerializeField]
    private NGUILabel m_NameText;

    [SerializeField]
    private NGUILabel m_MemberNumText;

    [SerializeField]
    private NGUILabel m_LevelText;

    [SerializeField]
    private NGUILabel m_IntroText;

    [SerializeField]
    private NGUITexture m_Icon;

    [SerializeField]
    private XUIButton m_JoinBtn;

    public GuildInfo Info
    {
        get;
        set;
    }

    private void Start()
    {
        m_JoinBtn.AddClickDelegate(new NGUIEventListener.VoidDelegate(joinDelegate));
    }

    public void Set(GuildInfo info)
    {
        Info = info;
        m_NameText.text = info.GuildName;
        // Badge 0 falls back to the first badge texture.
        if (info.GuildBadge == 0)
        {
            ResourceManager.LoadTexture(m_Icon, "ClanBadge1");
        }
        else
        {
            ResourceManager.LoadTexture(m_Icon, "ClanBadge" + info.GuildBadge);
        }

        // Shown as "current/capacity", e.g. "12/30", with the capacity taken from ClanData for the
        // guild's level.
        m_MemberNumText.text = string.Format("{0}/{1}", info.GuildMumberCount, DataManager.Instance.ClanData[info.GuildLevel].Member);
        m_LevelText.text = info.GuildLevel.ToString();

        // An empty description shows the localized default intro, centred; otherwise the label is
        // fitted to the text.
        if (info.GuildDescription == string.Empty)
        {
            m_IntroText.text = string.Format(StringLoc.Loc("tClanDefaultIntro"));
            m_IntroText.pivot = NGUIWidget.Pivot.Center;
        }
        else
        {
            m_IntroText.text = info.GuildDescription;
            m_IntroText.FitLabel();
        }
    }

    private void joinDelegate(GameObject obj)
    {
        CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.GuildJoinRequest(Info.GuildId));
        PanelManagerCtrl.ShowWait();
    }
}
