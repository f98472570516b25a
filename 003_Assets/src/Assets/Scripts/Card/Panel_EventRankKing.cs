/*
 * Shows an event leaderboard in two modes, toggled by one button. Near mode shows up to ten ranks
 * ending at the player's current rank, and Top mode shows ten ranks per page. Each mode change or
 * page click sends a leaderboard request and shows the wait indicator. On_RequestOK, subscribed to
 * the menu's leaderboard event, commits the requested page, fills the rows, rebuilds the player's
 * own row and sets the paging buttons. m_RequestPage holds the page that was asked for until the
 * reply arrives, when it becomes m_CurrentPage.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Panel_EventRankKing : MonoBehaviour
{
    [SerializeField]
    private NGUILabel m_RankLabel;

    [SerializeField]
    private XUIButton m_Close;
    [SerializeField]
    private XUIButton m_NearBtn;

    [SerializeField]
    private List<RankItem> m_Items;

    [SerializeField]
    private XUIButton m_NextPageBtn;
    [SerializeField]
    private XUIButton m_PrevPageBtn;

    [SerializeField]
    private NGUIGrid m_Grid;

    [SerializeField]
    private NGUIDraggablePanel m_DragPanel;

    [SerializeField]
    private RankItem m_MyRankItem;

	private int m_CurrentPage = 1;
	private int m_RequestPage = 1;
    /// <summary>
    /// Init, called from Start, switches this to Near before the first request, so the Top value
    /// only holds until then.
    /// </summary>
    private ELeaderboardType m_ELeaderboardType = new ELeaderboardType(ELeaderboardType.eLeaderboardType_Top);

    private int startRank;
    private int EndRank;

    void Start()
    {
        m_Close.AddClickDelegate(ClickClose);
        m_NearBtn.AddClickDelegate(NearDelegate);

		m_NextPageBtn.AddClickDelegate(ClickNextDelegate);
		m_PrevPageBtn.AddClickDelegate(ClickPrevDelegate);

        MenuObject.Instance.onGetEventLeaderboardList += On_RequestOK;

        Init();
        // Runs the reply handler with an empty list, so every row is hidden and the player's own
        // row is filled before the server answers.
        On_RequestOK(m_ELeaderboardType, new List<PlayerInfo>());
    }

    void Init()
    {
        // The Near window covers up to ten ranks ending at the player's rank: rank 25 gives 16 to
        // 25, and rank 5 gives 1 to 5 after the clamp.
        startRank = Panel_Activity_Info.m_CurrentRank - 9;

        if (startRank <= 0)
        {
            startRank = 1;
        }

        EndRank = Panel_Activity_Info.m_CurrentRank;

        m_ELeaderboardType.Set(ELeaderboardType.eLeaderboardType_Near);
        // The label names the other mode, the one that pressing m_NearBtn switches to.
        m_RankLabel.text = StringLoc.Loc("tTop");

        CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.RequestEventLeaderboard(m_ELeaderboardType, startRank, EndRank));
        PanelManagerCtrl.ShowWait();
    }

    void OnDestroy()
    { 
        MenuObject.Instance.onGetEventLeaderboardList -= On_RequestOK;
    }
     
    void ClickClose(GameObject obj)
    {
        PanelManagerCtrl.DestroyDialog("EventRanking_Dlg");
    }
      
	void ClickNextDelegate(GameObject obj)
	{
		m_RequestPage = m_CurrentPage + 1;
        // Page p asks for ranks (p-1)*10+1 to 10*p, so page 3 requests 21 to 30. m_CurrentPage
        // changes only when the reply arrives.
        CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.RequestEventLeaderboard(m_ELeaderboardType, (m_RequestPage - 1) * 10 + 1, 10 * m_RequestPage));
		PanelManagerCtrl.ShowWait();
	}

	void ClickPrevDelegate(GameObject obj)
	{
		m_RequestPage = m_CurrentPage - 1;
        CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.RequestEventLeaderboard(m_ELeaderboardType, (m_RequestPage - 1) * 10 + 1, 10 * m_RequestPage));
		PanelManagerCtrl.ShowWait();
	}

    void On_RequestOK(ELeaderboardType leaderboardType, List<PlayerInfo> playerlist)
    {
		// Commits the pending page, taking this reply as the answer to the last request sent.
		m_CurrentPage = m_RequestPage;
        PanelManagerCtrl.HideWait();

        int i = 0;
        // Rows beyond the returned count are hidden, so a short page shows only its entries.
        for (i = 0; i < m_Items.Count; i++)
        {
			if (i >= playerlist.Count)
			{
				m_Items[i].gameObject.SetActive(false);
			}
			else
			{
				m_Items[i].gameObject.SetActive(true);
				m_Items[i].Set(playerlist[i], StringLoc.Loc("tEPScore"));
			}
        }

        NGUITools.SetActive(m_MyRankItem.gameObject, true);

        // The player's own row is built locally from the activity rank, event points, nickname and
        // a copy of the deck entries, not from the server list.
        PlayerInfo temp = new PlayerInfo();
        temp.PVPRank = Panel_Activity_Info.m_CurrentRank;
        temp.PVPScore = PlayerInfomation.Instance.EventPoint;
        temp.Name = PlayerInfomation.Instance.NickName;
        temp.Deck = new Dictionary<int, CardInfo>();

		foreach (var it in PlayerInfomation.Instance.DeckData)
		{
			temp.Deck.Add(it.Key, it.Value);
		}

        m_MyRankItem.gameObject.SetActive(true);
		m_MyRankItem.Set(temp, StringLoc.Loc("tEPScore"));


        if (m_ELeaderboardType.Get() == ELeaderboardType.eLeaderboardType_Near)
        {
            m_NextPageBtn.gameObject.SetActive(false);
            m_PrevPageBtn.gameObject.SetActive(false);
        } else
        {
            // Next is shown only below page 10 and after a full page of 10 results. Top paging
            // therefore stops at rank 100 or at the first short page.
            m_NextPageBtn.gameObject.SetActive(m_CurrentPage < 10 && playerlist.Count == 10);
            m_PrevPageBtn.gameObject.SetActive(m_CurrentPage > 1);
        }
        m_Grid.Reposition();
        m_DragPanel.ResetPosition();
    }

    void NearDelegate(GameObject fObj)
    {
        // Going back to Near needs a rank. With m_CurrentRank at 0, a popup is shown and the mode
        // stays Top.
        if (m_ELeaderboardType.Get() == ELeaderboardType.eLeaderboardType_Top && Panel_Activity_Info.m_CurrentRank == 0) {
            PanelManagerCtrl.ShowPopup(StringLoc.Loc("tYouNoRank"), null);
            return;
        }

        if (m_ELeaderboardType.Get() == ELeaderboardType.eLeaderboardType_Near)
        {
            m_ELeaderboardType.Set(ELeaderboardType.eLeaderboardType_Top);
            m_RequestPage = 1;

            m_RankLabel.text = StringLoc.Loc("tNear");
            CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.RequestEventLeaderboard(m_ELeaderboardType, (m_RequestPage - 1) * 10 + 1, 10 * m_RequestPage));

            PanelManagerCtrl.ShowWait();
        }
        else
        {
            m_ELeaderboardType.Set(ELeaderboardType.eLeaderboardType_Near);
            // Stores the page that holds the player's rank: rank 25 gives 24/10+1 = 3. The request
            // itself still uses the Near window computed in Init.
            m_RequestPage = (Panel_Activity_Info.m_CurrentRank-1) / 10 + 1;

            m_RankLabel.text = StringLoc.Loc("tTop");
            CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.RequestEventLeaderboard(m_ELeaderboardType, startRank, EndRank));
            PanelManagerCtrl.ShowWait();
        }
    }
}
