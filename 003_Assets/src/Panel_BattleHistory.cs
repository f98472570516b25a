/*
 * Shows the player's battle reports, attack and defence merged, newest first, one page at a time.
 * Start caches the two report dictionaries, builds a fixed pool of m_MaxNum rows, sends a read
 * request per report, wires the paging buttons, computes the page count and fills page 1. That
 * order matters because FillPage needs the cache, the pool and m_AllPage. Paging reuses the same
 * rows and hides those past the end. ReportSort orders reports by fighttime, latest first.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;

public class Panel_BattleHistory : MonoBehaviour
{
    #region Public
    #region CONST
    #endregion
    #region SerializeField
    [SerializeField]
    GameObject m_BattleInfo;
    [SerializeField]
    NGUIPanel m_DragPanel;
    [SerializeField]
    NGUIGrid m_Grid;
    [SerializeField]
    XUIButton m_PrevBtn;
    [SerializeField]
    XUIButton m_NextBtn;
    [SerializeField]
    NGUILabel m_PrevLabel;
    [SerializeField]
    NGUILabel m_Nextlabel;
    [SerializeField]
    int m_MaxNum;
    [SerializeField]
    float strength;
    [SerializeField]
    GameObject m_pageObject;
		
    #endregion
    #region Unity function
    void Start()
    {
		Panel_TopUI.Instance.SetBackPanel("Arena_Panel");
		ResetLocalData();
		InitAllBattleRecord();
		SendReadBattleReport();
		AddBtnClickDelegate();
		CalculationMaxPage();
		FillPage(false);
		MenuObject.Instance.onCombatStart += On_CombatStart;
		MenuObject.Instance.onCreatePVPRoom += On_CreatePVPRoom;
    }
	
	void OnDestroy()
	{
		MenuObject.Instance.onCombatStart -= On_CombatStart;
		MenuObject.Instance.onCreatePVPRoom -= On_CreatePVPRoom;
	}

    #endregion
    #endregion
    #region Private
    int m_AllPage;
    /// <summary>
    /// Set in ResetLocalData; CalculationMaxPage and FillPage read reports only through these two
    /// fields.
    /// </summary>
    Dictionary<Int64, SBattlefieldReport> m_TempAttackReport;
    Dictionary<Int64, SBattlefieldReport> m_TempDefenceReport;
    #region Private Function
	
	void ResetLocalData()
	{
		m_TempAttackReport = PlayerInfomation.Instance.AttackReport;
		m_TempDefenceReport = PlayerInfomation.Instance.DefenceReport;
	}
	
    void AddBtnClickDelegate()
    {
        m_PrevBtn.AddClickDelegate(PrevDelegate);
        m_NextBtn.AddClickDelegate(NextDelegate);
    }

    void CalculationMaxPage()
    {
        // Ceiling division: 7 attack plus 5 defence reports with m_MaxNum 5 gives 12 / 5 = 2, plus
        // 1 for the remainder, so 3 pages. m_MaxNum must be above 0.
        m_AllPage = (m_TempAttackReport.Count + m_TempDefenceReport.Count) / m_MaxNum + ( ((m_TempAttackReport.Count + m_TempDefenceReport.Count) % m_MaxNum == 0) ? 0 : 1 );
    }

    void SendReadBattleReport()
    {
        Dictionary<Int64, SBattlefieldReport> attackList = PlayerInfomation.Instance.AttackReport;
        Dictionary<Int64, SBattlefieldReport> defenceList = PlayerInfomation.Instance.DefenceReport;
        foreach(KeyValuePair<Int64, SBattlefieldReport> temp in attackList)
        {
            int flag = temp.Value.flag & 2;
            // Each report is marked read; the second argument is true for attack reports and false
            // for defence reports.
            CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.ReadBattlefieldReport(temp.Value.id, true));
        }
        foreach(KeyValuePair<Int64, SBattlefieldReport> temp in defenceList)
        {
            int flag = temp.Value.flag & 2;
            CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.ReadBattlefieldReport(temp.Value.id, false));
        }
    }

    void InitAllBattleRecord()
    {
        // Rows are created once, m_MaxNum of them; FillPage only refills or hides them.
        for (int i = 0; i < m_MaxNum; i++)
        {
            InitBattleRecord();
        }
    }

    List<GameObject> m_BattleRecordList = new List<GameObject>();
    void InitBattleRecord()  //將資料先放進去
    {
        GameObject tObj = GameObject.Instantiate(m_BattleInfo) as GameObject;
        BattleInfoItem battleInfo = tObj.GetComponent<BattleInfoItem>();
        
        tObj.transform.parent  = m_Grid.transform;
        tObj.transform.localPosition = Vector3.zero;
        tObj.transform.localScale = Vector3.one;
        // Links the row to the drag panel so dragging on a row scrolls the list.
        tObj.AddComponent("NGUIDragPanelContents");
        tObj.GetComponent<NGUIDragPanelContents>().draggablePanel = m_DragPanel.GetComponent<NGUIDraggablePanel>() as NGUIDraggablePanel;

        m_BattleRecordList.Add(tObj);

    }




    /// <summary>
    /// Page numbers are 1-based; the checks in Prev and Next keep the page within 1..m_AllPage.
    /// </summary>
    int m_CurrentPage = 1;

    void PrevDelegate(GameObject tObj)
    {
        if (m_CurrentPage > 1)
        {
            m_CurrentPage--;
            FillPage(false);
        }
    }

    void NextDelegate(GameObject tObj)
    {
        if (m_CurrentPage < m_AllPage)
        {
            m_CurrentPage++;
            // Forward paging passes true so MoveDisPage starts the scroll from an offset.
            FillPage(true);
        }
    }

    void FillPage(bool flag)
    {
        m_PrevLabel.text = m_CurrentPage.ToString();
        m_Nextlabel.text = m_AllPage.ToString();

        // The merged list is rebuilt and sorted again on each call, so it follows the current
        // contents of the cached dictionaries.
        List<SBattlefieldReport> battletReport = new List<SBattlefieldReport>();

        Dictionary<Int64, SBattlefieldReport> attackList = m_TempAttackReport;
        Dictionary<Int64, SBattlefieldReport> defenceList = m_TempDefenceReport;
        foreach (KeyValuePair<Int64, SBattlefieldReport> temp in attackList)
        {
            battletReport.Add(temp.Value);
        }
        foreach (KeyValuePair<Int64, SBattlefieldReport> temp in defenceList)
        {
            battletReport.Add(temp.Value);
        }

        ReportSort rs = new ReportSort();
        battletReport.Sort(rs);

        int battleReportCount = battletReport.Count;
        int battleReportIndex;
        for (int i = 0; i < m_MaxNum; i++)
        {
            // Row i of page p shows report (p - 1) * m_MaxNum + i. With m_MaxNum 5 and 12 reports,
            // page 3 uses indices 10 and 11 and hides rows 2 to 4.
            battleReportIndex = (m_CurrentPage - 1) * m_MaxNum + i;

            if (battleReportIndex < battleReportCount)
            {
                GameObject battleItem = m_BattleRecordList[i];
                NGUITools.SetActive(battleItem, true);

                BattleInfoItem battleInfo = battleItem.GetComponent<BattleInfoItem>();
                battleInfo.Set(battletReport[battleReportIndex]);
                m_BattleRecordList[i].name = "A:" + (i + 1);
            }
            else
            {
                GameObject battleItem = m_BattleRecordList[i];
                NGUITools.SetActive(battleItem, false);
            }


        }

        m_Grid.Reposition();

        // The page object's name comes straight after the last row's: A:(m_MaxNum + 1).
        int pageIndex = m_MaxNum + 1;
        m_pageObject.name = "A:" + pageIndex;
        ShowPage(battletReport);

        MoveDisPage(flag);
    }
    void ShowPage(List<SBattlefieldReport> battletReport)
    {
        m_PrevBtn.isEnabled = true;
        m_NextBtn.isEnabled = true;

        if (m_CurrentPage == 1)
        {
            m_PrevBtn.isEnabled = false;
        }
        if (m_CurrentPage == m_AllPage)
        {
            m_NextBtn.isEnabled = false;
        }
        // The page object's visibility depends on the total report count, not on how many rows
        // this page fills.
        if (battletReport.Count < m_MaxNum)
        {
            NGUITools.SetActive(m_pageObject, false);
        }
        else
        {
            NGUITools.SetActive(m_pageObject, true);
        }
    }
    void MoveDisPage(bool flag)
    {
        // With flag false the panel springs back to the origin. With flag true it is first moved
        // by -1560 minus its current y, which puts it at y -1560, and then springs to the origin,
        // so the new page scrolls in.
        if (!flag)
        {
            SpringPanel.Begin(m_DragPanel.gameObject, new Vector3(0, 0, 0), strength);
        }
        else
        {
            m_DragPanel.GetComponent<NGUIDraggablePanel>().MoveRelative(new Vector3(0, -1560 - m_DragPanel.cachedTransform.localPosition.y, 0));
            SpringPanel.Begin(m_DragPanel.gameObject, new Vector3(0, 0, 0), strength);
        }
    }

    void On_CreatePVPRoom()
    {
        // Unlike the Panel_Arena handler, this one hides the wait indicator and opens the
        // preparation panel directly, then calls Set(1) on it.
        PanelManagerCtrl.HideWait();
        PanelManagerCtrl.BringIn("PVPPrepare_Panel", SwitchType.Move);
        PanelManagerCtrl.GetPanelComponent<Panel_PVPPrepare>("PVPPrepare_Panel").Set(1);
    }
	
	void On_CombatStart(int mapID)
	{
		PanelManagerCtrl.BringIn ("Ingame_Panel", SwitchType.Fade);
		Panel_TopUI.Instance.Hide(0.5f);
	}
    #endregion
    #endregion
}
public class ReportSort : IComparer<SBattlefieldReport>
{
    #region IComparer<SBattlefieldReport> Members
    /// <summary>
    /// Sorts by fighttime, latest first: pre 100 against b 200 returns 1, so 200 sorts ahead.
    /// List.Sort is not stable, so reports with equal fighttime may appear in any order.
    /// </summary>
    int IComparer<SBattlefieldReport>.Compare(SBattlefieldReport pre, SBattlefieldReport b)
    {
        if (pre.fighttime < b.fighttime)
        {
            return 1;
        }
        else if (pre.fighttime == b.fighttime)
        {
            return 0;
        }
        else if (pre.fighttime > b.fighttime)
        {
            return -1;
        }
        return 0;
    }
    #endregion
}
