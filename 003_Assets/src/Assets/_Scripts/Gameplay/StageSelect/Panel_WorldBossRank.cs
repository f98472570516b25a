/*
 * Shows a world boss leaderboard in pages of ten rows. Set hooks the result event, requests the
 * current page's rank range, then renders an empty result at once. The Next and Prev buttons
 * request the neighbouring page. On_RequestOK commits the requested page as current, fills the
 * rows and decides which paging buttons to show. OnDestroy removes the handler.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class Panel_WorldBossRank : MonoBehaviour
{
    [SerializeField]
    List<RankItem> m_Items;
    [SerializeField]
    XUIButton m_NextPageBtn;
    [SerializeField]
    XUIButton m_PrevPageBtn;
    [SerializeField]
    XUIButton m_Close;
    [SerializeField]
    NGUIGrid m_Grid;
    [SerializeField]
    NGUIDraggablePanel m_DragPanel;
    [SerializeField]
    RankItem m_MyRankItem;
    /// <summary>
    /// m_CurrentPage is the page on screen. m_RequestPage is the page asked for, and it becomes
    /// current only when a result arrives.
    /// </summary>
    private int m_CurrentPage = 1;
    private int m_RequestPage = 1;
    private ELeaderboardType m_ELeaderboardType = new ELeaderboardType(0);
    private long m_WorldBossID;

    void Start()
    {
        m_Close.AddClickDelegate(ClickClose);
        m_NextPageBtn.AddClickDelegate(ClickNextDelegate);
        m_PrevPageBtn.AddClickDelegate(ClickPrevDelegate);
    }

    public void Set(long BossID)
    {
        MenuObject.Instance.onRequestWorldBossLeaderboardOK += On_RequestOK;
        m_WorldBossID = BossID;          
        // Page p covers ranks (p-1)*10+1 to 10*p; page 3, for example, asks for ranks 21 to 30.
        CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.RequestWorldBossLeaderboard(m_ELeaderboardType, m_WorldBossID, ((m_RequestPage - 1) * 10) + 1, 10 * m_RequestPage));
        PanelManagerCtrl.ShowWait();
        // The empty result hides every row and both paging buttons. It also calls HideWait, which
        // hides the wait indicator shown one line earlier.
        On_RequestOK(m_ELeaderboardType, new vectorPvPLeaderBoardInfos());
    }

    void OnDestroy()
    {
        MenuObject.Instance.onRequestWorldBossLeaderboardOK -= On_RequestOK;
    }

    void ClickNextDelegate(GameObject obj)
    {
        // Pages are computed from the page on screen, not from any earlier request still pending.
        m_RequestPage = m_CurrentPage + 1;
        CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.RequestWorldBossLeaderboard(m_ELeaderboardType, m_WorldBossID, ((m_RequestPage - 1) * 10) + 1, 10 * m_RequestPage));
        PanelManagerCtrl.ShowWait();
    }

    void ClickClose(GameObject obj)
    {
        PanelManagerCtrl.DestroyDialog("WorldBoss_Dlg");
    }

    void ClickPrevDelegate(GameObject obj)
    {
        m_RequestPage = m_CurrentPage - 1;
        CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.RequestWorldBossLeaderboard(m_ELeaderboardType, m_WorldBossID, ((m_RequestPage - 1) * 10) + 1, 10 * m_RequestPage));
        PanelManagerCtrl.ShowWait();
    }

    private void On_RequestOK(ELeaderboardType leaderboardType, vectorPvPLeaderBoardInfos playerlist)
    {
        // The leaderboardType argument is not checked, so any result commits the requested page.
        m_CurrentPage = m_RequestPage;
        PanelManagerCtrl.HideWait();

        int on_screen = 0;
        for (int i = 0; i < m_Items.Count; i++)
        {
            // Rows beyond the returned count are hidden, so a short last page shows only its
            // entries.
            if (i >= playerlist.Count)
            {
        		m_Items[i].gameObject.SetActive(false);
                continue;
            }

            PlayerInfo tInfo = new PlayerInfo();
            tInfo.Name = ((SPvPLeaderBoardInfo)playerlist[i]).nickname;
            tInfo.PVPRank = ((SPvPLeaderBoardInfo)playerlist[i]).rank;
            tInfo.PVPScore = ((SPvPLeaderBoardInfo)playerlist[i]).score;
            m_Items[i].gameObject.SetActive(true);
            // Damage is carried in the PVPScore field and shown under the "tDam" label.
            m_Items[i].Set(tInfo, StringLoc.Loc("tDam"));
            on_screen++;
        }

        NGUITools.SetActive(m_MyRankItem.gameObject, false);

        // Next appears only below page 10 and only after a full page of 10 rows, which limits the
        // view to 100 ranks. A page 4 with 7 rows hides it.
        m_NextPageBtn.gameObject.SetActive(m_CurrentPage < 10 && (playerlist.Count == 10));
        m_PrevPageBtn.gameObject.SetActive(m_CurrentPage > 1);

        m_Grid.Reposition();
        // Scrolls the list back to its start after each page change.
        m_DragPanel.ResetPosition();
    }
}
