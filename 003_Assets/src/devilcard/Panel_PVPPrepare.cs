/*
 * Drives the PvP preparation screen: it shows the opponent's name, guild and up to four deck
 * cards, lets the player pick up to four attack cards by hand or automatically, and asks the
 * server to start the battle. Button handlers send protocol requests, and replies come back
 * through MenuObject events that refresh the panel or switch to the in-game panel. SetSelect is
 * the shared path for both ways of choosing: it sends the cards to the server and fills the four
 * local slots. m_Started tells OnDestroy whether combat began, so it knows whether to send a quit
 * request.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Mobage;

public class Panel_PVPPrepare : MonoBehaviour
{
    [SerializeField]
    private XUIButton m_BattleBtn;
    [SerializeField]
    private XUIButton m_AutoChooseBtn;
    [SerializeField]
    private XUIButton m_ChooseBtn;
    [SerializeField]
    private GameObject m_ChoosePrefab;
    [SerializeField]
    private XUIButton m_ChangeOpponentBtn;
    [SerializeField]
    private List<CardHolder> m_OppEquipSlots;
    [SerializeField]
    private List<CardHolder> m_MyEquipSlots;
    [SerializeField]
    private NGUILabel m_RankText;
    [SerializeField]
    private NGUILabel m_PointText;
    [SerializeField]
    private NGUILabel m_MoneyText;
    [SerializeField]
    private NGUILabel m_GuildName;
    [SerializeField]
    private GameTimer m_GameTimer;

    /// <summary>
    /// Set only by On_CombatStart and read in OnDestroy.
    /// </summary>
    private bool m_Started;
    /// <summary>
    /// True while the card-select dialog is open, so timer expiry knows to close it first.
    /// </summary>
    private bool isOpenSelectCardPanel;

    // Use this for initialization
    void Start()
    {
        Panel_TopUI.Instance.SetBackPanel("Arena_Panel");

        m_ChangeOpponentBtn.AddClickDelegate(FindBattleDelegate);
        m_BattleBtn.AddClickDelegate(StartBattleDelegate);
        m_ChooseBtn.AddClickDelegate(ChooseDelegate);
        m_AutoChooseBtn.AddClickDelegate(AutoChooseDelegate);

        // These subscriptions must match the removals in OnDestroy, or the singleton would keep
        // calling a destroyed panel.
        MenuObject.Instance.onFindOpponent += On_FindOpponent;
        MenuObject.Instance.onCombatStart += On_CombatStart;
        isOpenSelectCardPanel = false;
        // Called directly so any opponent data already stored is drawn without waiting for an
        // event.
        On_FindOpponent();

        // Battle stays disabled until SetSelect receives a non-empty list.
        m_BattleBtn.isEnabled = false;

        // The countdown runs only once the tutorial state is above 29. When it ends,
        // OpenOtherPanel leaves the screen.
        if (PlayerInfomation.Instance.TutorialState > 29)
        {
            m_GameTimer.gameObject.SetActive(true);
            m_GameTimer.SetTimelong(180);
            m_GameTimer.StartTimer();
            m_GameTimer.onTimeEnd += OpenOtherPanel;
        }
    }

    void OnDestroy()
    {
        MenuObject.Instance.onFindOpponent -= On_FindOpponent;
        MenuObject.Instance.onCombatStart -= On_CombatStart;

        // Leaving the screen before combat started tells the server the player quit the PvP game.
        if (!m_Started)
        {
            CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.QuitPvPGame());
        }
    }

    public void Set(int type)
    {
        m_ChangeOpponentBtn.gameObject.SetActive(false);
    }

    /// <summary>
    /// On timeout, a null result closes an open selection dialog without changing the chosen cards.
    /// The panel then returns to the arena with StartNew_Panel as the back target, and both
    /// last-quest IDs are cleared.
    /// </summary>
    void OpenOtherPanel()
    {
        if (isOpenSelectCardPanel)
        {
            OnChooseEndDelegate(null);
        }
        isOpenSelectCardPanel = false;
        PanelManagerCtrl.BringIn("Arena_Panel", SwitchType.Move);
        Panel_TopUI.Instance.SetBackPanel("StartNew_Panel");
        PlayerInfomation.Instance.LastQuestID = 0;
        PlayerInfomation.Instance.LastQuestID_Hard = 0;
    }

    #region Event
    void AutoChooseDelegate(GameObject obj)
    {
        // Candidates are all deck and bag cards together, sorted by CardCompareLevelAll(true).
        List<CardInfo> orderList = new List<CardInfo>(PlayerInfomation.Instance.DeckData.Values);
        orderList.AddRange(new List<CardInfo>(PlayerInfomation.Instance.BagData.Values));

        orderList.Sort(new CardCompareLevelAll(true));
        List<CardInfo> list = new List<CardInfo>();
        // Takes the first four cards in sort order that are both PvP-valid and battle cards. With
        // six qualifying cards, the top four are chosen. With none, SetSelect gets an empty list
        // and Battle stays disabled.
        foreach (CardInfo c in orderList)
        {
            if (c.PVPValid)
            {
                if (GameEnum.IsBattleCard(c))
                {
                    list.Add(c);
                }
                if (list.Count >= 4)
                    break;
            }
        }

        SetSelect(list);
    }

    void ChooseDelegate(GameObject obj)
    {
        isOpenSelectCardPanel = true;
        List<CardInfo> cardlist = new List<CardInfo>(PlayerInfomation.Instance.DeckData.Values);
        cardlist.AddRange(new List<CardInfo>(PlayerInfomation.Instance.BagData.Values));

        PanelManagerCtrl.ShowDialog("CardSelect_Dlg");
        // The dialog allows up to 4 cards and reports back through OnChooseEndDelegate.
        PanelManagerCtrl.GetDialogComponent<Panel_CardSelect>("CardSelect_Dlg").Init(cardlist, m_ChoosePrefab, 4, StringLoc.Loc("tSelectChoose"), StringLoc.Loc("tSelecttobattle"), PlayerInfomation.Instance.CardComparer, OnChooseEndDelegate, true);
        // The panel is moved 3000 units off screen rather than deactivated, so its subscriptions
        // and timer keep running. OnChooseEndDelegate moves it back.
        transform.localPosition = Vector3.down * 3000;
        Panel_TopUI.Instance.Hide();
    }

    /// <summary>
    /// Always restores the panel and destroys the dialog. A null list means no choice was made, so
    /// the previous selection is kept.
    /// </summary>
    void OnChooseEndDelegate(List<CardInfo> cardlist)
    {
        transform.localPosition = Vector3.zero;
        Panel_TopUI.Instance.Show();
        isOpenSelectCardPanel = false;
        PanelManagerCtrl.DestroyDialog("CardSelect_Dlg");
        if (cardlist == null)
            return;

        SetSelect(cardlist);
    }

    void FindBattleDelegate(GameObject obj)
    {
        // 搜寻对手
        PanelManagerCtrl.ShowWait();
        CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.RequestPvPOpponent());
    }

    void StartBattleDelegate(GameObject obj)
    {
        // Counts filled slots.
        int ezum = 0;
        for (int i = 0; i < m_MyEquipSlots.Count; i++)
        {
            if (m_MyEquipSlots[i].Card != null)
            {
                ezum++;
            }
        }

        // SetSelect fills slots from index 0, so a single card is always in slot 0. A lone card
        // with JobType 1 is rejected with a popup.
        if (ezum == 1 && m_MyEquipSlots[0].Card.Info.Data.JobType == 1)
        {
            PanelManagerCtrl.ShowPopup(StringLoc.Loc("eGS_CardNotmatch"));
            return;
        }

        // The wait indicator stays until the server's combat-start event reaches On_CombatStart.
        PanelManagerCtrl.ShowWait();
        CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.StartPvPGame());
    }
    #endregion



    #region Refresh
    void On_FindOpponent( )
    {
        PanelManagerCtrl.HideWait();
        m_PointText.text = PlayerInfomation.Instance.Opponent.Name;
        // A non-empty clan is shown formatted in a fixed tan color. Otherwise the no-guild text is
        // shown in grey.
        if (PlayerInfomation.Instance.Opponent.Clan.Length > 0)
        {
            m_GuildName.text = string.Format(StringLoc.Loc("tGuildN"), PlayerInfomation.Instance.Opponent.Clan);
            m_GuildName.color = new Color(0.803921580f, 0.678431392f, 0.454901963f);
        }
        else
        {
            m_GuildName.text = string.Format(StringLoc.Loc("tNoGuild"));
            m_GuildName.color = Color.grey;
        }

        // The opponent deck is keyed by slot index 0–3. A missing key leaves that slot empty.
        for (int i = 0; i < 4; ++i)
        {
            if (PlayerInfomation.Instance.Opponent.Deck.ContainsKey(i) == true)
            {
                CardInfo tCard = PlayerInfomation.Instance.Opponent.Deck[i];
                m_OppEquipSlots[i].Set(tCard);
            }
            else
            {
                m_OppEquipSlots[i].MakeEmpty();
            }
        }
    }

    void On_CombatStart(int mapID)
    {
        // Setting m_Started first stops OnDestroy from sending a quit when this panel is replaced
        // by the in-game panel.
        m_Started = true;
        PanelManagerCtrl.BringIn("Ingame_Panel", SwitchType.Fade);
        Panel_TopUI.Instance.Hide(0.5f);
        isOpenSelectCardPanel = false;
    }

    void SetSelect(List<CardInfo> cardlist)
    {
        // The friend-card list is always sent empty.
        vectorPvPAttackCard pvpCards = new vectorPvPAttackCard();
        vectorSPvPFriendCard friendCards = new vectorSPvPFriendCard();
        // Each card is identified to the server only by its bag ID (as a byte) and slot (as a
        // uint).
        foreach (CardInfo c in cardlist)
        {
            SPvPAttackCard att = new SPvPAttackCard();
            att.bagID = (byte)c.BagID;
            att.slot = (uint)c.bagSlot;
            pvpCards.Add(att);
        }

        CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.SetPvPAttackCard(pvpCards, friendCards));

        // Slots past the end of the list are emptied. At most four cards are shown even if more
        // were sent.
        for (int i = 0; i < 4; ++i)
        {
            if (i < cardlist.Count)
            {
                m_MyEquipSlots[i].Set(cardlist[i]);
            }
            else
            {
                m_MyEquipSlots[i].MakeEmpty();
            }
        }
        // After any non-empty selection, auto-choose stays disabled. An empty list only disables
        // Battle.
        if (cardlist.Count > 0)
        {
            m_BattleBtn.isEnabled = true;
            m_AutoChooseBtn.isEnabled = false;
        }
        else
        {
            m_BattleBtn.isEnabled = false;
        }
    }
    #endregion
}
