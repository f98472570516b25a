/*
 * Shows the Lost Island hub: a row of today's hot items, a countdown, area buttons unlocked by the
 * player's progress, a shop button and a VIP-gated refresh that resets the island. Start
 * subscribes to three MenuObject events (removed in OnDestroy), loads the shop texture and calls
 * Init. Init fills the hot items, wires the buttons and selects an area through ShowBigArea.
 * Selecting an area goes through AreaClickDelegate, which records m_CurrentMapID and points
 * m_LostIsLandInfo at that map. Creating an island game opens the prepare panel with the returned
 * cards.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Panel_HomeLostIsland : MonoBehaviour {

    [SerializeField]
    List<BagItem> m_bagList;

    [SerializeField]
    NGUITexture m_ShopTexture;

    [SerializeField]
    XUIButton m_ShopBtn;

    [SerializeField]
    XUIButton m_RefreshBtn;

    [SerializeField]
    Panel_LostIslandInfo m_LostIsLandInfo;

    [SerializeField]
    List<QuestArea> m_AreaBtn;

    [SerializeField]
    Transform m_tran;

    [SerializeField]
    NGUILabel m_SystemTime;

    [SerializeField]
    GameObject m_Ponit;

    [SerializeField]
    GameObject m_ShowObj1;
    
    /// <summary>
    /// Map shown in the info panel; it starts at the first Lost Island map and is replaced on each
    /// area selection.
    /// </summary>
    public Int32 m_CurrentMapID = (int)EMAP_ID.EMAP_ID_LOSTISLAND_1;

	// Use this for initialization
	void Start () {
        Panel_TopUI.Instance.SetBackPanel("Quest_Panel");
        MenuObject.Instance.onCreateIslandGameOk += onCreateIslandGameOk;
        MenuObject.Instance.onUpdateTodayHot += onUpdateTodayHot;
        MenuObject.Instance.onResetLostIslandResultOK += onResetLostIslandResultOK;
        string shopTextureName = "LostIslandshop";
        ResourceManager.LoadTexture(m_ShopTexture, shopTextureName);
        Init();
	}

    void OnDestroy()
    {
        MenuObject.Instance.onCreateIslandGameOk -= onCreateIslandGameOk;
        MenuObject.Instance.onResetLostIslandResultOK -= onResetLostIslandResultOK;
        MenuObject.Instance.onUpdateTodayHot -= onUpdateTodayHot;
    }

    void Update()
    {
        // Refreshed every frame. Hours come from TotalHours, so a span of 1 day, 2 h, 5 min and 3
        // s shows 26 hours rather than 2.
        System.TimeSpan ts = SyncTime.GetLeftTime1();
        int tsHour = (int)ts.TotalHours;
        m_SystemTime.text = string.Format("{0:00}:{1:00}:{2:00}" , tsHour.ToString(), ts.Minutes, ts.Seconds);
	}

    void onResetLostIslandResultOK()
    {
        // After a reset the view jumps back to the first area button.
        AreaClickDelegate(m_AreaBtn[0].gameObject);
    }
    void onUpdateTodayHot()
    {
        // All hot-item slots are hidden first, so slots left over from a longer earlier list do
        // not stay visible.
        for (int i = 0; i < m_bagList.Count; i++)
        {
            NGUITools.SetActive(m_bagList[i].gameObject, false);
        }
        if (PlayerInfomation.Instance.itemVec == null)
            return;
        int count = 0;
        // One slot per item, in order, each with 1 as the second argument; there must be at least
        // as many slots as items.
        for (int i = 0; i < PlayerInfomation.Instance.itemVec.Count; i++)
        {
            NGUITools.SetActive(m_bagList[i].gameObject, true);
            m_bagList[i].Set((int)PlayerInfomation.Instance.itemVec[i], 1);
            count++;
        }
        // Only one or two items move the row, to a fixed x of 615 or 515; any other count leaves
        // it where it is.
        if (count == 2)
        {
            m_tran.localPosition = new Vector3(515, 20, 0);
        }
        else if (count == 1)
        {
            m_tran.localPosition = new Vector3(615, 20, 0);
        }
    }
    void Init()
    {
        onUpdateTodayHot();
        m_RefreshBtn.AddClickDelegate(RefreshDelegate);
        m_ShopBtn.AddClickDelegate(ShopDelegate);

        for (int i = 0; i < m_AreaBtn.Count; i++)
        {
            m_AreaBtn[i].GetComponent<XUIButton>().AddClickDelegate(AreaClickDelegate);
        }
        // Runs last, after the buttons are wired, to mark reached areas and select one.
        ShowBigArea(50);
    }
    void AreaClickDelegate(GameObject tObj)
    {
        QuestArea questArea = tObj.GetComponent<QuestArea>();
        m_CurrentMapID = questArea.mapID;
        m_LostIsLandInfo.Init(questArea.mapID);
    }
    void RefreshDelegate(GameObject tObj)
    {
        // Refresh is available only with this VIP feature; resetNum counts the resets already
        // used.
        if (!Panel_TopUI.Instance.IsVipFunction(VIPType.LostIsLand))
            return;
        Debug.Log("PlayerInfomation.Instance.resetNum:" + PlayerInfomation.Instance.resetNum + "LostIsLand:" + DataManager.Instance.VIPnewVIPData[PlayerInfomation.Instance.VIPLevel].LostIsLand);

        // Once used resets reach the VIP allowance, the top bar's OverVip handling takes over.
        // Otherwise the confirm text shows the resets left (allowance 3 and resetNum 1 gives 2)
        // and the cost of the next reset.
        if (PlayerInfomation.Instance.resetNum >= Panel_TopUI.Instance.GetCurrentVIPNumber(VIPType.LostIsLand))
        {
            Panel_TopUI.Instance.OverVip(VIPType.LostIsLand);
            return;            
        }
        String confirmMessage = String.Format(StringLoc.Loc("tRefreshLostIsLandTitle"), Panel_TopUI.Instance.GetCurrentVIPNumber(VIPType.LostIsLand) - PlayerInfomation.Instance.resetNum, CostRefreshLostIsLand());
        PanelManagerCtrl.ShowConfirm(confirmMessage, SendMessageRefreshLostIsLand);
    }

    int CostRefreshLostIsLand()
    {
        // Cost is looked up by the number the next reset would be (resetNum + 1). Past the end of
        // the table it falls back to the entry keyed by Count, which assumes keys run from 1 to
        // Count: with 3 entries and resetNum 5, key 6 is missing and key 3's cost is used.
        if (DataManager.Instance.LostLandRefreshData.ContainsKey(PlayerInfomation.Instance.resetNum + 1))
        {
            return DataManager.Instance.LostLandRefreshData[PlayerInfomation.Instance.resetNum + 1].Cost;
        }
        return DataManager.Instance.LostLandRefreshData[DataManager.Instance.LostLandRefreshData.Count].Cost;
    }
    void ShopDelegate(GameObject tObj)
    {
        // The shop's back target is set to this panel before the shop is brought in.
        Panel_TopUI.Instance.SetBackPanel("HomeLostIsland_Panel");
        PanelManagerCtrl.BringIn("LostTheShop_Panel", SwitchType.Fade);
    }
    void SendMessageRefreshLostIsLand(PopupEndResult result)
    {
        // Cancel does nothing; only OK shows the wait indicator and sends the reset request.
        if (result != PopupEndResult.OK) return;

        PanelManagerCtrl.ShowWait();
        CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.ResetLostIsland());
    }
    void ShowBigArea(int bigAreaID)
    {
        // tSelectID ends on the last button, in list order, whose map has been reached, or 0 if
        // none has.
        int tSelectID = 0;
        int tLostIslandID = PlayerInfomation.Instance.LostIslandID;
        for (int i = 0; i < m_AreaBtn.Count; i++)
        {
            if (tLostIslandID == 0)
            {
                m_AreaBtn[i].Set(false, false);
            }
            else
            {
                // An area counts as reached when its mapID is at or below the BaseID of the level
                // that LostIslandID points to; reached buttons get Set(true, false) and the rest
                // Set(false, false).
                int nCompleteMapID = DataManager.Instance.LevelData[tLostIslandID].BaseID;
                if (m_AreaBtn[i].mapID <= nCompleteMapID)
                {
                    m_AreaBtn[i].Set(true,false);
                    tSelectID = i;
                }
                else
                {
                    m_AreaBtn[i].Set(false,false);
                }
            }
        }
        // With no progress at all, the first area is still marked and selected.
        if (tLostIslandID == 0)
        {
            m_AreaBtn[0].Set(true,false);
        }
        // Selection runs through the click handler so the info panel loads, and the checkbox is
        // set by hand because no real click happened.
        AreaClickDelegate(m_AreaBtn[tSelectID].gameObject);
        m_AreaBtn[tSelectID].gameObject.GetComponent<NGUICheckbox>().isChecked = true;
    }

    void onCreateIslandGameOk(vectorItemInfos cardVec)
    {
        PanelManagerCtrl.BringIn("LostIslandPrepare_Panel", SwitchType.Fade);
        Debug.LogError("cardVec"+cardVec.Count);
        PanelManagerCtrl.GetPanelComponent<Panel_LostIsLandPrepare>("LostIslandPrepare_Panel").Set(cardVec);
    }
    void CreateHot()
    {
    }
    public void ShowShop()
    {
        // Does nothing when m_ShowObj1 is not assigned.
        if (m_ShowObj1 != null)
        {
            NGUITools.SetActive (m_ShowObj1, true);
            // m_Ponit scales toward 1.5 times its current size over 0.4 s, eased out and
            // ping-ponging.
            TweenScale.Begin (m_Ponit, 0.4f, m_Ponit.transform.localScale * 1.5f);
            NGUITweener tweener = m_Ponit.GetComponent<NGUITweener>();
            tweener.method = NGUITweener.Method.EaseOut;
            tweener.style = NGUITweener.Style.PingPong;
            StartCoroutine(DelayfiveXiaoshi());
        }   
    }
    IEnumerator DelayfiveXiaoshi()
    {
        yield return null;
        // Waits one frame, then 3 seconds, before hiding m_ShowObj1 again; the m_Ponit tween is
        // not stopped here.
        yield return new WaitForSeconds(3f);
        NGUITools.SetActive(m_ShowObj1, false);
    }
}
