/*
 * Shows the boss leaderboard in two modes and fetches ranges of ranks from the server for each.
 * Every request shows a wait indicator. On_RequestOK is subscribed in Start and removed in
 * OnDestroy. It hides the indicator, makes the requested page current, fills the fixed row items
 * and the player's own row, and sets which page buttons are visible. Start calls Init, which sends
 * the first request in Top mode, and then calls On_RequestOK with an empty list so the rows start
 * hidden.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Panel_BossRanking : MonoBehaviour
{
    [SerializeField]
    private NGUILabel m_RankLabel;
    [SerializeField]
    private List<RankItem> m_Items;
    [SerializeField]
    private XUIButton m_NearBtn;
    [SerializeField]
    private XUIButton m_NextPageBtn;
    [SerializeField]
    private XUIButton m_PrevPageBtn;
    [SerializeField]
    private XUIButton m_Close;

    [SerializeField]
    private NGUIGrid m_Grid;
    [SerializeField]
    private NGUIDraggablePanel m_DragPanel;
    [SerializeField]
    private RankItem m_MyRankItem;

    /// <summary>
    /// m_RequestPage holds the page a pending request asked for; it only becomes m_CurrentPage when
    /// a reply arrives.
    /// </summary>
    private int m_CurrentPage = 1;
    private int m_RequestPage = 1;

    private ELeaderboardType m_ELeaderboardType = new ELeaderboardType(ELeaderboardType.eLeaderboardType_Near);

    int startRank;
    int EndRank;
    // Use this for initialization
    void Start()
    {
        m_RankLabel.text = StringLoc.Loc("tNear");
        m_Close.AddClickDelegate(ClickClose);
        m_NearBtn.AddClickDelegate(NearClick);
        m_NextPageBtn.AddClickDelegate(ClickNextDelegate);
        m_PrevPageBtn.AddClickDelegate(ClickPrevDelegate);
        MenuObject.Instance.onRequestBossLeaderboardOK += On_RequestOK;
        Init();
        On_RequestOK(m_ELeaderboardType, new vectorPvPLeaderBoardInfos());
    }

    void Init()
    {
        // Top mode requests the ten ranks ending at the player's own rank. With rank 25 that is
        // 16–25. With rank 5 the start is clamped, giving 1–5.
        startRank = PlayerInfomation.Instance.bossRank - 9;
        if (startRank <= 0) { startRank = 1; }
        EndRank = PlayerInfomation.Instance.bossRank;

        m_ELeaderboardType.Set(ELeaderboardType.eLeaderboardType_Top);
        // Integer division puts rank 25 on page 3. For rank 0, -1/10 truncates to 0 in C#, so the
        // page is 1.
        m_RequestPage = (PlayerInfomation.Instance.bossRank - 1) / 10 + 1;
        m_RankLabel.text = StringLoc.Loc("tTop");
        CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.RequestBossLeaderboard(m_ELeaderboardType, startRank, EndRank));
        PanelManagerCtrl.ShowWait();
    }

    void OnDestroy()
    {
        MenuObject.Instance.onRequestBossLeaderboardOK -= On_RequestOK;
    }

    void ClickNextDelegate(GameObject obj)
    {
        m_RequestPage = m_CurrentPage + 1;
        // Page p covers ranks (p-1)*10+1 to 10p. From current page 2, this asks for page 3, ranks
        // 21–30.
        CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.RequestBossLeaderboard(m_ELeaderboardType, (m_RequestPage - 1) * 10 + 1, 10 * m_RequestPage));
        PanelManagerCtrl.ShowWait();
    }

    void ClickClose(GameObject obj)
    {
        PanelManagerCtrl.DestroyDialog(GameEnum.PANEL.BossRanking_Dlg);
    }

    void NearClick(GameObject obj)
    {
        // Without a rank, the player cannot switch back to Top from Near; a popup is shown and the
        // mode stays the same.
        if (m_ELeaderboardType.Get() == ELeaderboardType.eLeaderboardType_Near && PlayerInfomation.Instance.bossRank == 0)
        {
            PanelManagerCtrl.ShowPopup(StringLoc.Loc("tYouNoRank"), null);
            return;
        }
        if (m_ELeaderboardType.Get() == ELeaderboardType.eLeaderboardType_Top)
        {
            // Switching from Top to Near always starts again at page 1, ranks 1–10.
            m_ELeaderboardType.Set(ELeaderboardType.eLeaderboardType_Near);
            m_RequestPage = 1;
            m_RankLabel.text = StringLoc.Loc("tNear");
            CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.RequestBossLeaderboard(m_ELeaderboardType, (m_RequestPage - 1) * 10 + 1, 10 * m_RequestPage));
            Debug.LogError("Send Message:" + m_ELeaderboardType + "Start:" + ((m_RequestPage - 1) * 10 + 1) + "End:" + 10 * m_RequestPage);
            PanelManagerCtrl.ShowWait();
        }
        else
        {
            m_ELeaderboardType.Set(ELeaderboardType.eLeaderboardType_Top);
            m_RequestPage = (PlayerInfomation.Instance.bossRank - 1) / 10 + 1;
            m_RankLabel.text = StringLoc.Loc("tTop");
            // startRank and EndRank are reused from Init and not recomputed, so a rank change
            // after the panel opened is not reflected.
            CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.RequestBossLeaderboard(m_ELeaderboardType, startRank, EndRank));
            PanelManagerCtrl.ShowWait();
        }
    }

    void ClickPrevDelegate(GameObject obj)
    {
        // This mirrors ClickNextDelegate. The button is shown only when the current page is above
        // 1, so the request never goes below page 1.
        m_RequestPage = m_CurrentPage - 1;
        CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.RequestBossLeaderboard(m_ELeaderboardType, (m_RequestPage - 1) * 10 + 1, 10 * m_RequestPage));
        PanelManagerCtrl.ShowWait();
    }

    void On_RequestOK(ELeaderboardType leaderboardType, vectorPvPLeaderBoardInfos playerlist)
    {
        m_CurrentPage = m_RequestPage;

        PanelManagerCtrl.HideWait();

        int count = 0;
        // Rows past the reply's length are hidden, and reply entries past m_Items.Count are not
        // shown.
        for (int i = 0; i < m_Items.Count; ++i)
        {
            if (i >= playerlist.Count)
            {
                m_Items[i].gameObject.SetActive(false);
            }
            else
            {
                PlayerInfo playerInfo = new PlayerInfo();
                playerInfo.Name = ((SPvPLeaderBoardInfo)playerlist[i]).nickname;
                playerInfo.PVPRank = ((SPvPLeaderBoardInfo)playerlist[i]).rank;
                playerInfo.PVPScore = ((SPvPLeaderBoardInfo)playerlist[i]).score;
                m_Items[i].gameObject.SetActive(true);
                m_Items[i].Set(playerInfo, StringLoc.Loc("tDam"));
                ++count;
            }
        }

        NGUITools.SetActive(m_MyRankItem.gameObject, false);
        NGUITools.SetActive(m_MyRankItem.gameObject, true);
        PlayerInfo playerInfo2 = new PlayerInfo();
        // The boss rank and score are carried in the PVP fields of PlayerInfo so that RankItem can
        // display them.
        playerInfo2.PVPRank = PlayerInfomation.Instance.bossRank;
        playerInfo2.PVPScore = PlayerInfomation.Instance.bossScore;
        playerInfo2.Name = PlayerInfomation.Instance.NickName;
        m_MyRankItem.gameObject.SetActive(true);
        m_MyRankItem.Set(playerInfo2, StringLoc.Loc("tDam"));

        if (m_ELeaderboardType.Get() == ELeaderboardType.eLeaderboardType_Top)
        {
            m_NextPageBtn.gameObject.SetActive(false);
            m_PrevPageBtn.gameObject.SetActive(false);
        }
        else
        {
            // Next is shown only when a full page of 10 came back and the current page is below
            // 10, which caps Near mode at ranks 1–100.
            m_NextPageBtn.gameObject.SetActive((m_CurrentPage < 10) && (playerlist.Count == 10));
            m_PrevPageBtn.gameObject.SetActive((m_CurrentPage > 1));
        }

        // Lays the rows out again after their active states change, then scrolls the drag panel
        // back to its start.
        m_Grid.Reposition();
        m_DragPanel.ResetPosition();
    }

}
