/*
 * Shows the PvP leaderboard ten ranks per page in one of two modes held in m_ELeaderboardType.
 * Mode 1 requests the band of up to ten ranks ending at the player's own rank, and mode 0 requests
 * pages from rank 1. Each request shows a wait indicator, and the reply arrives through
 * MenuObject.onGetLeaderboardList into On_RequestOK. That handler makes m_RequestPage the current
 * page, fills the rows and redraws the player's own entry. Paging buttons appear only in mode 0
 * and stop at page 10.
 */
using UnityEngine;
using System.Collections.Generic;
using Mobage;

public class Panel_PVPRanking : MonoBehaviour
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
    /// Computed once in Init and reused whenever NearClick switches back to mode 1.
    /// </summary>
    private int startRank;
    private int EndRank;
    /// <summary>
    /// m_CurrentPage is the page on screen. m_RequestPage is the page in flight, copied over only
    /// when a reply arrives.
    /// </summary>
    int m_CurrentPage = 1;
    int m_RequestPage = 1;
    ELeaderboardType m_ELeaderboardType = new ELeaderboardType(0);
    private void Start()
    {
        m_RankLabel.text = StringLoc.Loc("tNear");
        m_Close.AddClickDelegate(ClickClose);
        m_NearBtn.AddClickDelegate(NearClick);
        m_NextPageBtn.AddClickDelegate(ClickNextDelegate);
        m_PrevPageBtn.AddClickDelegate(ClickPrevDelegate);
        MenuObject.Instance.onGetLeaderboardList += On_RequestOK;
        Init();
        // Called at once with an empty list, so all rows hide and the player's own entry is drawn
        // before the server replies.
        On_RequestOK(m_ELeaderboardType, new List<PlayerInfo>());

    }
    void Init()
    {
        // With PVPRank 25 the band is 16..25 and the request page is 24/10+1 = 3. With PVPRank 4,
        // startRank would be -5 and is clamped to 1.
        startRank = PlayerInfomation.Instance.PVPRank - 9;
        if (startRank <= 0)
            startRank = 1;
        EndRank = PlayerInfomation.Instance.PVPRank;
        m_ELeaderboardType.Set(1);
        m_RequestPage = (PlayerInfomation.Instance.PVPRank-1) / 10 + 1;
        m_RankLabel.text = StringLoc.Loc("tTop");
        CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.RequestPvPLeaderboard(m_ELeaderboardType, startRank, EndRank));
        PanelManagerCtrl.ShowWait();
    }


    void OnDestroy()
    {
        MenuObject.Instance.onGetLeaderboardList -= On_RequestOK;
    }



    void ClickNextDelegate(GameObject obj)
    {
        // Page n covers ranks (n-1)*10+1 to 10n, so page 3 asks for 21..30. m_CurrentPage changes
        // only when the reply arrives.
        m_RequestPage = m_CurrentPage + 1;
        CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.RequestPvPLeaderboard(m_ELeaderboardType, (m_RequestPage - 1) * 10 + 1, 10 * m_RequestPage));
        PanelManagerCtrl.ShowWait();
    }

    void ClickClose(GameObject obj)
    {
        PanelManagerCtrl.DestroyDialog("PVPRanking_Dlg");
    }

    void ClickPrevDelegate(GameObject obj)
    {
        // Prev is visible only when the current page is above 1, so the requested page is at least
        // 1.
        m_RequestPage = m_CurrentPage - 1;
        CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.RequestPvPLeaderboard(m_ELeaderboardType, (m_RequestPage - 1) * 10 + 1, 10 * m_RequestPage));
        PanelManagerCtrl.ShowWait();
    }

    void On_RequestOK(ELeaderboardType leaderboardType, List<PlayerInfo> playerlist)
    {
        m_CurrentPage = m_RequestPage;
        PanelManagerCtrl.HideWait();
        int count = 0;
        // Rows beyond the returned list are hidden. Entries beyond the number of rows are not
        // shown.
        for (int i = 0; i < m_Items.Count; i++)
        {
            if (i >= playerlist.Count)
            {
                m_Items[i].gameObject.SetActive(false);
                continue;
            }
            m_Items[i].gameObject.SetActive(true);
            m_Items[i].Set(playerlist[i]);
            count++;
        }

        // 显示自己的排名
        NGUITools.SetActive(m_MyRankItem.gameObject, false);
        NGUITools.SetActive(m_MyRankItem.gameObject, true);
        // The player's own entry is built from local data, and the deck is copied into a new
        // dictionary.
        PlayerInfo tPlayer = new PlayerInfo();
        tPlayer.PVPRank = PlayerInfomation.Instance.PVPRank;
        tPlayer.PVPScore = PlayerInfomation.Instance.PVPPoint;
        tPlayer.Name = PlayerInfomation.Instance.NickName;
        tPlayer.Deck = new Dictionary<int, CardInfo>();
        foreach( var c in PlayerInfomation.Instance.DeckData )
        {
            tPlayer.Deck.Add(c.Key, c.Value);
        }

        m_MyRankItem.gameObject.SetActive(true);
        m_MyRankItem.Set(tPlayer);
        if (m_ELeaderboardType.Get() == 1)
        {
            m_NextPageBtn.gameObject.SetActive(false);
            m_PrevPageBtn.gameObject.SetActive(false);
        }
        else
        {
            // Next is shown only below page 10 and after a full page of ten; a shorter page means
            // the board has ended.
            m_NextPageBtn.gameObject.SetActive(m_CurrentPage<10&&playerlist.Count == 10 && m_CurrentPage < 10);
            m_PrevPageBtn.gameObject.SetActive(m_CurrentPage > 1);
        }
        m_Grid.Reposition();
        m_DragPanel.ResetPosition();
    }

    /// <summary>
    /// Toggles between the two modes. An unranked player (rank 0) in mode 0 gets a popup instead of
    /// the own-rank band.
    /// </summary>
    void NearClick(GameObject obj)
    {
        
        if (m_ELeaderboardType.Get() == 0 && PlayerInfomation.Instance.PVPRank == 0)
        {
            PanelManagerCtrl.ShowPopup(StringLoc.Loc("tYouNoRank"));
            return;
        }

        if (m_ELeaderboardType.Get() == 1)
        {
            m_ELeaderboardType.Set(0);
            // Switching to mode 0 always starts at page 1, ranks 1..10.
            m_RequestPage = 1;
            m_RankLabel.text = StringLoc.Loc("tNear");
            CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.RequestPvPLeaderboard(m_ELeaderboardType, (m_RequestPage - 1) * 10+1, 10 * m_RequestPage));
            Debug.LogError("Send Message:" + m_ELeaderboardType+ "Start:"+((m_RequestPage - 1) * 10 + 1) + "End:"+(10 * m_RequestPage));
             PanelManagerCtrl.ShowWait();
        }
        else
        {
            m_ELeaderboardType.Set(1);
            // Returns to the band computed in Init. The page is recomputed the same way Init does
            // it.
            m_RequestPage = (PlayerInfomation.Instance.PVPRank - 1) / 10 + 1;
            m_RankLabel.text = StringLoc.Loc("tTop");
            CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.RequestPvPLeaderboard(m_ELeaderboardType, startRank, EndRank));
            PanelManagerCtrl.ShowWait();
        }

    }
}
