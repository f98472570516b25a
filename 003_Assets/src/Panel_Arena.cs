/*
 * Drives the arena main screen. It shows rank, points, remaining battles and a tournament
 * countdown, and routes buttons to the shop, history, ranking, team selection and matchmaking
 * screens. Start draws cached PlayerInfomation at once and asks the server for rank data, and the
 * onPlayerRankUpdate and OnUpdatePvpLeftNum handlers redraw the labels. Starting a battle takes
 * server round trips: CreatePvPGame, then onCreatePVPRoom sends RequestPvPOpponent, then
 * onFindOpponent hides the wait indicator and opens PVPPrepare_Panel. Update redraws the countdown
 * and the PVPValue line every frame.
 */
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine;

public class Panel_Arena : MonoBehaviour
{
    #region Public
    #region CONST

    #endregion
    #region SerializeField
    [SerializeField]
    private NGUITexture m_Texture;
    [SerializeField] NGUILabel m_RemainingLabel;
    [SerializeField] XUIButton m_RewardBtn;     //獎勵領取
    [SerializeField] XUIButton m_ArenaShopBtn;	//貨幣商店 
    [SerializeField] XUIButton m_BattleBtn;      //進入戰鬥
    [SerializeField] XUIButton m_HistoryBtn;    //查看戰報介面
    [SerializeField] XUIButton m_RankingBtn;     //排行螢幕
    [SerializeField] XUIButton m_MyTeam;
    [SerializeField] NGUILabel m_TourNameText;
    [SerializeField] NGUILabel m_TourEndTimeText;
    [SerializeField] NGUILabel m_RankText;
    [SerializeField] NGUILabel m_PointText;
    [SerializeField] NGUILabel m_MoneyText;
    [SerializeField] GameObject m_ChoosePrefab;
    [SerializeField] NGUITexture m_ImageTournament;
    [SerializeField] GameObject m_ShowObj1;
    [SerializeField]
    GameObject m_Ponit;

    #endregion
    #region Unity function
    void Start()
    {
        Panel_TopUI.Instance.SetBackPanel("");
        m_RewardBtn.AddClickDelegate(ShowRewardDelegate);
        m_BattleBtn.AddClickDelegate(FindBattleDelegate);
        m_HistoryBtn.AddClickDelegate(ShowHistoryDelegate);
        m_RankingBtn.AddClickDelegate(ShowRankingDelegate);
        m_MyTeam.AddClickDelegate(ShowSelectMyCardList);
        m_ArenaShopBtn.AddClickDelegate(ArenaShopDelegate);
        MenuObject.Instance.onFindOpponent += OnFindOpponent;
        MenuObject.Instance.onPlayerRankUpdate += OnPVPInfoUpdate;
        MenuObject.Instance.onCreatePVPRoom += On_CreatePVPRoom;
        // Cached values are shown at once so the labels are not blank while the RequestPvPRank
        // reply is pending.
        OnPVPInfoUpdate();
        CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.RequestPvPRank());
        MenuObject.Instance.OnUpdatePvpLeftNum += UpdatePvPLeftNum;
        m_TourNameText.text = GameEnum.TournamentName;
        // Placeholder text until CalTime enables the countdown and the first Update overwrites it.
        m_TourEndTimeText.text = "00:00:00";
        CalTime();

        ResourceManager.LoadTexture(m_ImageTournament, "banner");

        UpdatePvPLeftNum();
        ResourceManager.LoadTexture(m_Texture, "ArenaCoin");
    }

    private void UpdatePvPLeftNum()
    {
        // The number gets a green NGUI colour tag while battles remain and a red one at 0 or
        // below, then fills the tPvPLeftNum format.
        if (0 < PlayerInfomation.Instance.pvpLeftNum)
        {
            m_RemainingLabel.text = string.Format(StringLoc.Loc("tPvPLeftNum"), "[00ff00]" + PlayerInfomation.Instance.pvpLeftNum);
        }
        else
        {
            m_RemainingLabel.text = string.Format(StringLoc.Loc("tPvPLeftNum"), "[ff0000]" + PlayerInfomation.Instance.pvpLeftNum);
        }
    }

    void Update()
    {
        if (isShowCountdown)
        {
            TimeSpan Left = SyncTime.GetLeftTime(m_OverArenaTime);
            // Three formats by the size of the remaining time: 45 m 7 s gives 45M:07S, 2 h 5 m 3 s
            // gives 2H:05M:03S, and 1 d 3 h 20 m gives 1D:3H:20M. A past deadline gives 00:00:00.
            if (Left.TotalSeconds < 0)
            {
                m_TourEndTimeText.text = "00:00:00";
            }
            else
            {
                if (Left.TotalDays < 1 && Left.TotalHours < 1) // 剩餘時間不區分「時」，只區分「分,秒」
                {
                    m_TourEndTimeText.text = string.Format("{0:00}M:{1:00}S", Left.Minutes, Left.Seconds);
                }
                else if (Left.TotalDays < 1) // 剩餘時間不區分「日」，只區分「時,分」
                {
                    m_TourEndTimeText.text = string.Format("{0}H:{1:00}M:{2:00}S", Left.Hours.ToString(), Left.Minutes, Left.Seconds);
                }
                else // 剩餘時間除區分「日」外，還區分「時,分」
                {
                    m_TourEndTimeText.text = string.Format("{0}D:{1}H:{2:00}M", ((int)Left.TotalDays).ToString(), Left.Hours, Left.Minutes);
                }
            }
        }

        //重置挑戰次數
        TimeSpan Left1 = SyncTime.GetLeftTime(PlayerInfomation.Instance.pvplastWintime + 7200L);

        // The target is pvplastWintime + 7200. Once it has passed, or when PVPValue is 0, only the
        // count shows, e.g. 3/10. Otherwise the remaining time follows in green, e.g. 3/10
        // 01H:30M. This runs every frame, so it replaces the m_MoneyText that OnPVPInfoUpdate
        // writes.
        if (Left1.TotalSeconds < 0 || PlayerInfomation.Instance.PVPValue == 0)
        {
            m_MoneyText.text = PlayerInfomation.Instance.PVPValue.ToString() + "/10";
        }
        else
        {
            m_MoneyText.text = PlayerInfomation.Instance.PVPValue.ToString() + "/10  " + string.Format("[00ff00]{0:00}H:{1:00}M[-]", (int)Left1.TotalHours, Left1.Minutes);
        }
    }

    void CalTime()
    {
        // Reads the tournament end once, so a later change to TournamentTime shows only if CalTime
        // runs again.
        long time = PlayerInfomation.Instance.TournamentTime;
        isShowCountdown = true;
        m_OverArenaTime = time;
    }

    void OnDestroy()
    {
        // Removes each MenuObject handler added in Start, so the singleton stops invoking this
        // panel after it is destroyed.
        MenuObject.Instance.OnUpdatePvpLeftNum -= UpdatePvPLeftNum;
        MenuObject.Instance.onFindOpponent -= OnFindOpponent;
        MenuObject.Instance.onPlayerRankUpdate -= OnPVPInfoUpdate;
        MenuObject.Instance.onCreatePVPRoom -= On_CreatePVPRoom;
    }
    #endregion
    #endregion
    #region Private
    private int CompareRank;
    private long m_OverArenaTime;
    private bool isShowCountdown;
    #region Private Function
    void ShowRewardDelegate(GameObject obj)
    {
        
    }

    void ArenaShopDelegate(GameObject obj)
    {
        PanelManagerCtrl.BringIn("ArenaShop_Panel", SwitchType.Fade);
    }
    void ShowSelectMyCardList(GameObject obj)
    {
        // Deck cards come first, then bag cards, in the one list handed to the card select dialog.
        List<CardInfo> infoList = new List<CardInfo>(PlayerInfomation.Instance.DeckData.Values);
        List<CardInfo> Baglist = new List<CardInfo>(PlayerInfomation.Instance.BagData.Values);
        infoList.AddRange(Baglist);
        PanelManagerCtrl.ShowDialog("CardSelect_Dlg");
        PanelManagerCtrl.GetDialogComponent<Panel_CardSelect>("CardSelect_Dlg").UpBox();
        PanelManagerCtrl.GetDialogComponent<Panel_CardSelect>("CardSelect_Dlg").Init(infoList, m_ChoosePrefab, infoList.Count*2, StringLoc.Loc("tSelectChoose"), StringLoc.Loc("tSelectMyTeam"), PlayerInfomation.Instance.CardComparer, OnChooseEndDelegate, true);
        // While the dialog is open the panel is moved far off screen instead of being deactivated,
        // and the top UI is hidden; OnChooseEndDelegate puts both back.
        transform.localPosition = Vector3.down * 3000;
        Panel_TopUI.Instance.Hide(0);
    }
    void ShowRankingDelegate(GameObject obj)
    {
        PanelManagerCtrl.ShowDialog("PVPRanking_Dlg");
    }
    void ShowHistoryDelegate(GameObject obj)
    {
        PanelManagerCtrl.BringIn("BattleHistory_Panel", SwitchType.Move);
    }

    void FindBattleDelegate(GameObject obj)
    {
        // With battles left, a game is created on the server. Otherwise a VIP check must pass and
        // item 70003 is looked up in the bank bag: with none held, a purchase popup appears; with
        // some held, EnergyAdd_Dlg opens for that item directly.
        if (PlayerInfomation.Instance.pvpLeftNum > 0)
        {
            PanelManagerCtrl.ShowWait();
            CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.CreatePvPGame());
        }
        else
        {
            if (Panel_TopUI.Instance.IsVipFunction(VIPType.BattleScroll) == false)
                return;

            int count = PlayerInfomation.Instance.BankBagData.GetNum(70003);
            if (count == 0)
                PanelManagerCtrl.ShowPopup(StringLoc.Loc("BuyPvp"), new PopUpEndEvent(BuyPvpEvemt));
            else
            {
                PanelManagerCtrl.ShowDialog("EnergyAdd_Dlg");
                PanelManagerCtrl.GetDialogComponent<Panel_EnergyAdd>("EnergyAdd_Dlg").Set(70003);
            }
        }
    }
    void BuyPvpEvemt(PopupEndResult res)
    {
        if (res == PopupEndResult.OK)
        {
            PanelManagerCtrl.ShowDialog("EnergyAdd_Dlg");
            PanelManagerCtrl.GetDialogComponent<Panel_EnergyAdd>("EnergyAdd_Dlg").Set(70003);
        }
    }
    void OnPVPInfoUpdate()
    {
        m_RankText.text = PlayerInfomation.Instance.PVPRank.ToString();
        m_PointText.text = PlayerInfomation.Instance.PVPPoint.ToString();
        m_MoneyText.text = PlayerInfomation.Instance.PVPValue.ToString() + "/10";
        UpdateRankStyle();
    }

    void UpdateRankStyle()
    {
    }

    void On_CreatePVPRoom()
    {
        // Second matchmaking step: once the room exists, the opponent is requested, and
        // OnFindOpponent completes the chain.
        CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.RequestPvPOpponent ());
    }

    void OnFindOpponent()
    {
        // Hides the wait indicator that FindBattleDelegate showed before switching to the
        // preparation panel.
        PanelManagerCtrl.HideWait ();
        PanelManagerCtrl.BringIn ("PVPPrepare_Panel", SwitchType.Move);
    }

    void OnChooseEndDelegate(List<CardInfo> cardlist)
    {
        // Reverses ShowSelectMyCardList: panel back at the origin, top UI shown, dialog destroyed.
        transform.localPosition = Vector3.zero;
        Panel_TopUI.Instance.Show(0);
        PanelManagerCtrl.DestroyDialog("CardSelect_Dlg");
    }
    public void ShowPvp()
    {
        // Shows m_ShowObj1 and pulses m_Ponit between its scale and 1.5 times that with an eased
        // ping-pong tween; the coroutine later hides m_ShowObj1 again.
        if (m_ShowObj1 != null)
        {
            NGUITools.SetActive(m_ShowObj1, true);
            TweenScale.Begin(m_Ponit, 0.4f, m_Ponit.transform.localScale * 1.5f);
            NGUITweener twenner = m_Ponit.GetComponent<NGUITweener>();
            twenner.method = NGUITweener.Method.EaseOut;
            twenner.style = NGUITweener.Style.PingPong;
            StartCoroutine(DelayfiveXiaoshi());
        }
    }
    IEnumerator DelayfiveXiaoshi()
    {
        // Waits one frame, then five seconds of scaled game time, before hiding the object.
        yield return null;
        yield return new WaitForSeconds(5.0f);
        NGUITools.SetActive(m_ShowObj1, false);
    }
    #endregion
    #endregion
}
