/*
 * Drives the always-present top bar. It shows the player's name, level, experience, money, gold,
 * energy with a countdown, tickets, bag fill, summon count and VIP look, and sends tab and field
 * clicks to panels through PanelManagerCtrl. Displays read PlayerInfomation.Instance whenever
 * MenuObject.Instance raises the update events subscribed in Start and removed in OnDestroy, so
 * both singletons must exist across that span. Hiding is a position swap: hidden parks the
 * transform at y 3000, shown puts it at the origin, and m_IsHide records which so the hardware
 * back handler acts only while shown. Tab state lives in the buttons' NGUICheckbox flags, numbered
 * 1 to 7 by SetTab, SwitchTab and GetTab.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Panel_TopUI : MonoBehaviour
{

    [SerializeField]
    private NGUIButton m_VIPText; 
    
    #region Guade
    
    /// <summary>
    /// Set in Awake and cleared in OnDestroy; a second copy waking replaces the reference, and
    /// destroying either copy sets it to null.
    /// </summary>
    public static Panel_TopUI Instance = null;

    /// <summary>
    /// Experience bar; SetEXPBar writes EXP divided by NeedExp into it.
    /// </summary>
    [SerializeField]
    private NGUISlider m_Slider;

    #endregion

    #region TabButton

    [SerializeField]
    private XUIButton m_CardHomeBtn;

    [SerializeField]
    private XUIButton m_QuestBtn;

    [SerializeField]
    private XUIButton m_CatchBtn;

    [SerializeField]
    private XUIButton m_ShopBtn;

    [SerializeField]
    private XUIButton m_ArenaBtn;

    [SerializeField]
    private XUIButton m_SocialBtn;

    [SerializeField]
    private XUIButton m_MoreBtn;

    [SerializeField]
    private XUIButton m_StoreBtn;

    [SerializeField]
    private XUIButton m_BackBtn;

    [SerializeField]
    private XUIButton m_OptionBtn;

    #endregion

    #region UI_Component

    [SerializeField]
    private NGUILabel m_NameText;

    [SerializeField]
    private NGUILabel m_LevelText;

    [SerializeField]
    private NGUILabel m_ExpText;

    [SerializeField]
    private NGUISprite m_VIPSprite;

    [SerializeField]
    private NGUILabel m_viplabel;

    [SerializeField]
    private XUIButton m_VIPButton;

    [SerializeField]
    private NGUILabel m_CoinText;

    [SerializeField]
    private XUIButton m_CoinTextField;

    [SerializeField]
    private NGUILabel m_GoldText;

    [SerializeField]
    private XUIButton m_GoldTextField;

    [SerializeField]
    private NGUILabel m_EnergyText;

    [SerializeField]
    private NGUILabel m_EnergyTimeText;

    [SerializeField]
    private XUIButton m_EnergyTextField;

    [SerializeField]
    private XUIButton m_TicketNumField;

    [SerializeField]
    private NGUILabel m_TicketNumText;

    [SerializeField]
    private NGUILabel m_GoldTicketNumText;

    [SerializeField]
    private NGUILabel m_TicketAllNumText;

    [SerializeField]
    private GameObject m_SummonNumField;

    [SerializeField]
    private NGUILabel m_SummonNumText;

    [SerializeField]
    private NGUILabel m_BagCapacityText;

    [SerializeField]
    private XUIButton m_BagCapacityField;

    #endregion

    #region PrivatData

    /// <summary>
    /// Target of the back button. Start and ClickQuestDelegate set it to StartNew_Panel, which
    /// makes back ask to log out; an empty string makes back switch to tab 1; any other name is
    /// brought in directly.
    /// </summary>
    private string m_BackPanelName;

    /// <summary>
    /// True while parked at y 3000; Awake starts it true, so the bar stays hidden until Show runs,
    /// and On_BackButton ignores input while it is true.
    /// </summary>
    private bool m_IsHide;

    #endregion

    private void Awake()
    {
        Instance = this;

        // Starts in the hidden position; ShowCoroutine moves it to the origin.
        transform.localPosition = new Vector3(0, 3000, 0);
        m_IsHide = true;
    }

    private void OnDestroy()
    {
        Instance = null;


        // Each removal mirrors a subscription in Start, including both onBagUpdate handlers and
        // the two events sharing On_UpdateFP; a handler left out here would stay bound on
        // MenuObject after this object is gone.
        MenuObject.Instance.onUpdateTicket -= On_UpdateTicket;
        MenuObject.Instance.onBagUpdate -= On_UpdateTicket;
        MenuObject.Instance.onMoneyUpdate -= On_UpdateMoney;
        MenuObject.Instance.onUserLoginOK -= On_UserLogin;
        MenuObject.Instance.onBagUpdate -= On_UpdateBagCapacity;

        MenuObject.Instance.onEnergyUpdate -= On_UpdateEnergy;

        MenuObject.Instance.onExpUpdate -= On_UpdateExp;

        MenuObject.Instance.onUpdateFriendPoint -= On_UpdateFP;
        MenuObject.Instance.onCrystalUpdate -= On_UpdateFP;

        MenuObject.Instance.onUpdateVIPinfo -= On_UpdateVIP;

        MenuObject.Instance.onNicknameUpdate -= On_UpdateNickname;

        // Pairs with the Register call at the end of Start.
        InputManager.Instance.UnRegister(On_BackButton);
    }

    void Start()
    {
        #region TapButtonEvent

        m_CardHomeBtn.AddClickDelegate(ClickCardDelegate);

        m_QuestBtn.AddClickDelegate(ClickQuestDelegate);

        m_CatchBtn.AddClickDelegate(ClickCatchDelegate);

        m_ArenaBtn.AddClickDelegate(ClickArenaDelegate);

        m_ShopBtn.AddClickDelegate(ClickShopDelegate);

        m_StoreBtn.AddClickDelegate(ClickStoreDelegate);

        // The pre-responders can clear PreClickValid on the arena or catch button while the
        // tutorial state is below their thresholds.
        m_ArenaBtn.AddPreResponder(PreClickArenaDelegate);
        m_CatchBtn.AddPreResponder(PreClickCatchDelegate);

        m_BackBtn.AddClickDelegate(BackDelegate);

        m_OptionBtn.AddClickDelegate(OptionDelegate);

        #endregion

        m_EnergyTextField.AddClickDelegate(ClickEnergyDelegate);
        m_TicketNumField.AddClickDelegate(ClickTicketDelegate);
        m_BagCapacityField.AddClickDelegate(ClickBagCapacityDelegate);

        m_GoldTextField.AddClickDelegate(ClickGoldDelegate);
        m_CoinTextField.AddClickDelegate(ClickCoinDelegate);
        m_VIPButton.AddClickDelegate(ClickVIPDelegate);

        m_MoreBtn.AddClickDelegate(ClickMoreDelegate);

        (m_QuestBtn.GetComponent<NGUICheckbox>()).isChecked = true;

        // With Quest checked just above, back starts in logout-confirm mode.
        SetBackPanel("StartNew_Panel");

        #region EventRegister

        // onBagUpdate drives both the ticket and the bag-capacity displays, and On_UpdateFP serves
        // both friend-point and crystal changes because the summon count combines both values.
        MenuObject.Instance.onUserLoginOK += On_UserLogin;
        MenuObject.Instance.onBagUpdate += On_UpdateTicket;
        MenuObject.Instance.onUpdateTicket += On_UpdateTicket;
        MenuObject.Instance.onMoneyUpdate += On_UpdateMoney;

        MenuObject.Instance.onBagUpdate += On_UpdateBagCapacity;

        MenuObject.Instance.onEnergyUpdate += On_UpdateEnergy;

        MenuObject.Instance.onExpUpdate += On_UpdateExp;

        MenuObject.Instance.onUpdateFriendPoint += On_UpdateFP;
        MenuObject.Instance.onCrystalUpdate += On_UpdateFP;

        MenuObject.Instance.onUpdateVIPinfo += On_UpdateVIP;

        MenuObject.Instance.onNicknameUpdate += On_UpdateNickname;
        #endregion

        InputManager.Instance.Register(On_BackButton);

        // Only the VIP look is refreshed here; the other displays keep their layout values until
        // onUserLoginOK fires and On_UserLogin refreshes them all.
        On_UpdateVIP();
    }

    private void SetEXPBar()
    {
        // Float division, e.g. EXP 150 and NeedExp 600 give 0.25; a NeedExp of zero yields
        // Infinity or NaN rather than an exception.
        m_Slider.sliderValue = (float)PlayerInfomation.Instance.EXP / (float)PlayerInfomation.Instance.NeedExp;
    }

    void Update()
    {
        // Runs every frame. At full energy the countdown shows a fixed 05:00; otherwise it shows
        // the time left until EnergyUpdateTime.
        if (PlayerInfomation.Instance.Energy >= PlayerInfomation.Instance.EnergyMax)
        {
            m_EnergyTimeText.text = "05:00";
        }
        else
        {
            string tiemnow = SyncTime.Now.ToString("HH:mm");

            TimeSpan diff = SyncTime.GetLeftTime(PlayerInfomation.Instance.EnergyUpdateTime);
            // An EnergyUpdateTime already passed gives a negative span, shown as 00:00.
            if (diff.TotalSeconds < 0)
            {
                tiemnow = "00:00";
            }
            else
            {
                // Prints the span's Minutes and Seconds components, each padded to two digits,
                // e.g. 3 min 7 s gives 03:07.
                tiemnow = string.Format("{0:00}:{1:00}", diff.Minutes, diff.Seconds);
            }

            m_EnergyTimeText.text = tiemnow;
        }
    }

    #region Interface
    public void SetBackPanel(string backPanel)
    {
        m_BackPanelName = backPanel;
    }

    public void Hide(float delay = 0)
    {
        // A delay of exactly zero hides at once; any other value defers the same move through
        // HideCoroutine.
        if (delay == 0.0f)
        {
            transform.localPosition = new Vector3(0, 3000, 0);
            m_IsHide = true;
        }
        else
        {
            StartCoroutine(HideCoroutine(delay));
        }
    }

    /// <summary>
    /// Hide and Show coroutines are not stopped when another starts, so a pending one still applies
    /// its position when its wait ends.
    /// </summary>
    IEnumerator HideCoroutine(float delay)
    {
        yield return new WaitForSeconds(delay);

        transform.localPosition = new Vector3(0, 3000, 0);
        m_IsHide = true;
    }

    public void Show(float delay = 0)
    {
        // Unlike Hide, this always goes through a coroutine, even for a zero delay.
        StartCoroutine(ShowCoroutine(delay));
    }

    public void SetTab(int idx)
    {
        // Only marks a tab's checkbox and forces no click: 1 Quest, 2 Arena, 3 Catch, 4 CardHome,
        // 5 Shop, 6 Social, 7 Store; any other value does nothing.
        switch (idx)
        {
            case 1:
                (m_QuestBtn.GetComponent<NGUICheckbox>()).isChecked = true;
                break;
            case 2:
                (m_ArenaBtn.GetComponent<NGUICheckbox>()).isChecked = true;
                break;
            case 3:
                (m_CatchBtn.GetComponent<NGUICheckbox>()).isChecked = true;
                break;
            case 4:
                (m_CardHomeBtn.GetComponent<NGUICheckbox>()).isChecked = true;
                break;
            case 5:
                (m_ShopBtn.GetComponent<NGUICheckbox>()).isChecked = true;
                break;
            case 6:
                (m_SocialBtn.GetComponent<NGUICheckbox>()).isChecked = true;
                break;
            case 7:
                (m_StoreBtn.GetComponent<NGUICheckbox>()).isChecked = true;
                break;
            default:
                break;
        }
    }

    public void SwitchTab(int idx)
    {
        // Same numbering as SetTab, but each case also calls ForceClick on that button;
        // BackDelegate uses index 1.
        switch (idx)
        {
            case 1:
                (m_QuestBtn.GetComponent<NGUICheckbox>()).isChecked = true;
                m_QuestBtn.ForceClick();
                break;
            case 2:
                (m_ArenaBtn.GetComponent<NGUICheckbox>()).isChecked = true;
                m_ArenaBtn.ForceClick();
                break;
            case 3:
                (m_CatchBtn.GetComponent<NGUICheckbox>()).isChecked = true;
                m_CatchBtn.ForceClick();
                break;
            case 4:
                (m_CardHomeBtn.GetComponent<NGUICheckbox>()).isChecked = true;
                m_CardHomeBtn.ForceClick();
                break;
            case 5:
                (m_ShopBtn.GetComponent<NGUICheckbox>()).isChecked = true;
                m_ShopBtn.ForceClick();
                break;
            case 6:
                (m_SocialBtn.GetComponent<NGUICheckbox>()).isChecked = true;
                m_SocialBtn.ForceClick();
                break;
            case 7:
                (m_StoreBtn.GetComponent<NGUICheckbox>()).isChecked = true;
                m_StoreBtn.ForceClick();
                break;
            default:
                break;
        }
    }

    public int GetTab()
    {
        // Checks in the fixed order Quest, Arena, Catch, CardHome, Shop, Social, Store and returns
        // the first checked index, or 0 if none is checked; More, Back and Option have no index.
        if ((m_QuestBtn.GetComponent<NGUICheckbox>()).isChecked)
            return 1;
        else if ((m_ArenaBtn.GetComponent<NGUICheckbox>()).isChecked)
            return 2;
        else if ((m_CatchBtn.GetComponent<NGUICheckbox>()).isChecked)
            return 3;
        else if ((m_CardHomeBtn.GetComponent<NGUICheckbox>()).isChecked)
            return 4;
        else if ((m_ShopBtn.GetComponent<NGUICheckbox>()).isChecked)
            return 5;
        else if ((m_SocialBtn.GetComponent<NGUICheckbox>()).isChecked)
            return 6;
        else if ((m_StoreBtn.GetComponent<NGUICheckbox>()).isChecked)
            return 7;

        return 0;
    }

    public void SetQuestTab()
    {
        m_StoreBtn.GetComponent<NGUICheckbox>().isChecked = true;
    }

    public void SetArenaTab()
    {
        m_ArenaBtn.GetComponent<NGUICheckbox>().isChecked = true;
    }

    public void SetShopTab()
    {
        m_ShopBtn.GetComponent<NGUICheckbox>().isChecked = true;
    }
    #endregion

    #region Private Interface

    IEnumerator ShowCoroutine(float delay)
    {

        yield return new WaitForSeconds(delay);

        // The origin is the shown position.
        transform.localPosition = new Vector3(0, 0, 0);
        m_IsHide = false;
    }

    #endregion

    #region UI_Delegate
    void ClickCardDelegate(GameObject obj)
    {
        // Opening card home, catch, shop, arena, store or social clears both LastQuestID fields to
        // 0; the quest tab leaves them as they are.
        PanelManagerCtrl.BringIn("CardHome_Panel", SwitchType.Move);
        (m_CardHomeBtn.GetComponent<NGUICheckbox>()).isChecked = true;

        PlayerInfomation.Instance.LastQuestID = 0;
        PlayerInfomation.Instance.LastQuestID_Hard = 0;
    }

    void ClickQuestDelegate(GameObject obj)
    {
        PanelManagerCtrl.BringIn("Quest_Panel", SwitchType.Move);

        // Returning to quests puts back into logout-confirm mode again.
        SetBackPanel("StartNew_Panel");
    }

    void ClickCatchDelegate(GameObject obj)
    {
        PanelManagerCtrl.BringIn("CatchMain_Panel", SwitchType.Move);

		PlayerInfomation.Instance.LastQuestID = 0;
		PlayerInfomation.Instance.LastQuestID_Hard = 0;
    }

    void ClickShopDelegate(GameObject obj)
    {
        PanelManagerCtrl.BringIn("Shop_Panel", SwitchType.Move);
        
		PlayerInfomation.Instance.LastQuestID = 0;
		PlayerInfomation.Instance.LastQuestID_Hard = 0;
    }

    void ClickArenaDelegate(GameObject obj)
    {
        PanelManagerCtrl.BringIn("Arena_Panel", SwitchType.Move);
        
		PlayerInfomation.Instance.LastQuestID = 0;
		PlayerInfomation.Instance.LastQuestID_Hard = 0;
    }

    void ClickStoreDelegate(GameObject obj)
    {
        PanelManagerCtrl.ShowDialog("VipAllInfo_Dlg");
        PlayerInfomation.Instance.LastQuestID = 0;
        PlayerInfomation.Instance.LastQuestID_Hard = 0;
    }

    void PreClickArenaDelegate(GameObject obj)
    {
        // Below tutorial state 28 the arena is held back: a plot dialog loads tutorial content 699
        // and PreClickValid is cleared on the clicked button.
        if (PlayerInfomation.Instance.TutorialState < 28)
        {
            PanelManagerCtrl.ShowDialog("Plot_Dlg");
            PanelManagerCtrl.GetDialogComponent<Panel_Plot>("Plot_Dlg").LoadText(TutorialManager.GetContent(699));
            obj.GetComponent<XUIButton>().PreClickValid = false;
        }

    }

    void PreClickCatchDelegate(GameObject obj)
    {
        // Same gate for catch, with threshold 21 and content 698.
        if (PlayerInfomation.Instance.TutorialState < 21)
        {
            PanelManagerCtrl.ShowDialog("Plot_Dlg");
            PanelManagerCtrl.GetDialogComponent<Panel_Plot>("Plot_Dlg").LoadText(TutorialManager.GetContent(698));
            obj.GetComponent<XUIButton>().PreClickValid = false;
        }
    }


    void ClickSocialDelegate(GameObject obj)
    {
        PanelManagerCtrl.BringIn("Social_Panel", SwitchType.Move);
        
		PlayerInfomation.Instance.LastQuestID = 0;
		PlayerInfomation.Instance.LastQuestID_Hard = 0;
    }

    void BackDelegate(GameObject obj)
    {
        // The cached panel is cleared before any branch runs.
        PanelManagerCtrl.cachedPanel = string.Empty;

        // Before Start sets the field it is null, which matches neither literal and falls through
        // to BringIn.
        if (m_BackPanelName == string.Empty)
            SwitchTab(1);
        else if (m_BackPanelName == "StartNew_Panel")
        {
            // Logout asks for confirmation; BackPopupDelegate acts only on OK.
            PanelManagerCtrl.ShowConfirm(StringLoc.Loc("cLogout"), BackPopupDelegate);
        }
        else
        {
            PanelManagerCtrl.BringIn(m_BackPanelName, SwitchType.Move);
        }
    }

    void OptionDelegate(GameObject obj)
    {
        PanelManagerCtrl.ShowDialog("Option_Dlg");
    }

    void ClickEnergyDelegate(GameObject obj)
    {
        PanelManagerCtrl.ShowDialog("EnergyAdd_Dlg");
        PanelManagerCtrl.GetDialogComponent<Panel_EnergyAdd>("EnergyAdd_Dlg").Set(30001);
    }

    void ClickTicketDelegate(GameObject obj)
    {
    }

    void ClickGoldDelegate(GameObject obj)
    {
        PanelManagerCtrl.BringIn("Charge_Panel", SwitchType.Move);
        // SetTab rather than SwitchTab marks the store tab without the ForceClick that SwitchTab
        // adds.
        SetTab(7);
    }

    void ClickCoinDelegate(GameObject obj)
    {
        PanelManagerCtrl.BringIn("Mall_Panel", SwitchType.Move);
        // Mall tab 2 here and tab 4 for bag capacity; both leave the top bar marked on tab 7.
        PanelManagerCtrl.GetPanelComponent<Panel_Mall>("Mall_Panel").SetTab(2);
        SetTab(7);
    }

    void ClickBagCapacityDelegate(GameObject obj)
    {
        PanelManagerCtrl.BringIn("Mall_Panel", SwitchType.Move);
        PanelManagerCtrl.GetPanelComponent<Panel_Mall>("Mall_Panel").SetTab(4);
        SetTab(7);
    }

    void ClickVIPDelegate(GameObject obj)
    {
    }

    void ClickMoreDelegate(GameObject _Obj)
    {
        PanelManagerCtrl.BringIn("More_Panel", SwitchType.Move);
    }
    #endregion

    #region PopupEvent

    void BackPopupDelegate(PopupEndResult res)
    {
        // Any result other than OK leaves the session running.
        if (res == PopupEndResult.OK)
        {
            // The hide lands 0.5 s later, after the rest of this method has run.
            Hide(0.5f);
            GUI_PopUp dlg = PanelManagerCtrl.GetDialogComponent<GUI_PopUp>("Popup_Dlg");
            // Parks the popup at x -3000, the same position-based hiding this class uses for
            // itself.
            dlg.gameObject.transform.localPosition = new Vector3(-3000, 0, 0);
            MenuObject.Instance.LogIn = false;
            // The logout request is sent before Shutdown is called on the same module.
            CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.UserLogout());
            CS_Main.Instance.g_commModule.Shutdown();
            PanelManagerCtrl.BringIn(m_BackPanelName, SwitchType.Fade);
            // Application.Quit ends a player build but is ignored in the Unity editor, where the
            // fade and delayed hide still play out.
            Application.Quit();
        }
    }

    void EnergyPopupDelegate(PopupEndResult res)
    {

    }
    #endregion

    #region Event
    void On_UserLogin()
    {
        // Refreshes every display from PlayerInfomation after login; SetEXPBar runs here and again
        // inside On_UpdateExp.
        m_NameText.text = PlayerInfomation.Instance.NickName;
        SetEXPBar();

        m_NameText.FitLabel();

        On_UpdateTicket();

        On_UpdateMoney();

        On_UpdateBagCapacity();

        On_UpdateEnergy();

        On_UpdateExp();

        On_UpdateVIP();

        On_UpdateFP();
    }

    void On_UpdateTicket()
    {
        m_TicketNumText.text = PlayerInfomation.Instance.CatchTicket.ToString();
        m_GoldTicketNumText.text = PlayerInfomation.Instance.GoldTicket.ToString();
        // Catch and gold tickets are summed, e.g. 2 and 3 give 5; a total of 0 hides the total
        // label's parent object, any other total shows it.
        int allticket = PlayerInfomation.Instance.CatchTicket + PlayerInfomation.Instance.GoldTicket;
        m_TicketAllNumText.text = allticket.ToString();
        if (allticket == 0)
        {
            m_TicketAllNumText.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            m_TicketAllNumText.transform.parent.gameObject.SetActive(true);
        }
    }

    void On_UpdateMoney()
    {
        m_CoinText.text = PlayerInfomation.Instance.Money.ToString();
        m_GoldText.text = PlayerInfomation.Instance.Gold.ToString();
    }

    void On_UpdateBagCapacity()
    {
        string temp = "[ef9404]";

        // Switches to the warning tag once four or fewer slots remain: Count 46 with capacity 50
        // gives 50 >= 50, warning; Count 45 gives 49, normal. The text reads tag, count, [-],
        // slash, capacity, e.g. 45/50.
        if (PlayerInfomation.Instance.BagData.Count + 4 >= PlayerInfomation.Instance.BagCapacity)
            temp = "[ff0000]";


        m_BagCapacityText.text = String.Format("{0}{1}[-]/{2}",
            temp,
            PlayerInfomation.Instance.BagData.Count,
            PlayerInfomation.Instance.BagCapacity);
    }

    void On_UpdateEnergy()
    {
        // At or above EnergyMax the current value is wrapped in a color tag, the same state in
        // which Update shows the fixed 05:00.
        if (PlayerInfomation.Instance.Energy >= PlayerInfomation.Instance.EnergyMax)
        {
            m_EnergyText.text = String.Format("[ff0000]{0}[-]/{1}",
                PlayerInfomation.Instance.Energy,
                PlayerInfomation.Instance.EnergyMax);
        }
        else
        {
            m_EnergyText.text = String.Format("{0}/{1}",
                PlayerInfomation.Instance.Energy,
                PlayerInfomation.Instance.EnergyMax);
        }
    }

    void On_UpdateExp()
    {
        // Shows the experience still needed, e.g. NeedExp 600 minus EXP 150 gives 450, through the
        // fNextExp format.
        m_ExpText.text = string.Format(StringLoc.Loc("fNextExp"), (PlayerInfomation.Instance.NeedExp - PlayerInfomation.Instance.EXP));
        m_LevelText.text = String.Format(StringLoc.Loc("fLv"), PlayerInfomation.Instance.Level);

        SetEXPBar();
    }

    void On_UpdateVIP()
    {
        // A zero or negative VIP level gets the bb02 sprites and a mid-grey label; any positive
        // level gets bb01 and another tint. All three button states are set together so hover and
        // press show the same sprite.
        if (PlayerInfomation.Instance.VIPLevel <= 0)
        {
            NGUIImageButton sprit = m_StoreBtn.GetComponent<NGUIImageButton>();
            sprit.normalSprite = "bb02";
            sprit.pressedSprite = "bb02";
            sprit.hoverSprite = "bb02";

            m_VIPSprite.spriteName = "bb02";
            m_viplabel.color = new Color(0.5019608f, 0.5019608f, 0.5019608f);
        }
        else
        {
            NGUIImageButton sprit = m_StoreBtn.GetComponent<NGUIImageButton>();
            sprit.normalSprite = "bb01";
            sprit.pressedSprite = "bb01";
            sprit.hoverSprite = "bb01";

            m_VIPSprite.spriteName = "bb01";
            m_viplabel.color = new Color(0.99607843f, 0.73333335f, 0);
        }
    }
    void On_UpdateFP()
    {
		m_SummonNumText.text = (PlayerInfomation.Instance.FriendPoint / GameEnum.FPSummonPrice + PlayerInfomation.Instance.Crystal / GameEnum.BPSummonPrice).ToString();
        // The test compares the printed text, so the field hides only when the summed quotients
        // format as 0.
        if (m_SummonNumText.text == "0")
        {
            m_SummonNumField.SetActive(false);
        }
        else
        {
            m_SummonNumField.SetActive(true);
        }

    }
    void On_UpdateNickname()
    {
        m_NameText.text = PlayerInfomation.Instance.NickName;
        m_NameText.FitLabel();
    }

    void On_BackButton()
    {
        // Hardware back is ignored while hidden; otherwise it acts like the back button, whose
        // handler does not use its argument, so null is passed.
        if (m_IsHide)
            return;

        BackDelegate(null);
    }
    #endregion

    public bool IsVipFunction(VIPType type)
    {
        // Returns true at once above GameEnum.MinVIP. Otherwise it finds the lowest level from 1
        // up to the table's count whose value for type is above zero, prompts with that level in a
        // confirm whose OK opens Charge_Panel, and returns false; level stays 0 if none qualifies.
        if (PlayerInfomation.Instance.VIPLevel > GameEnum.MinVIP)
            return true;
        int level = 0;
        for (int i = 1; i <= DataManager.Instance.VIPnewVIPData.Count; i++)
            if (GetVIPNumber(type, i) > 0)
            {
                level = i;
                break;
            }
        // BattleScroll uses a message carrying only the level; other types also name the feature.
        if (type == VIPType.BattleScroll)
        {
            string text = string.Format(StringLoc.Loc("tOpenVipInfo2"), level.ToString());
            PanelManagerCtrl.ShowConfirm(text, OpenVIP);
        }
        else
        {
            string text = string.Format(StringLoc.Loc("tOpenVipInfo"), level.ToString(), GetVipFunctionName(type));
            PanelManagerCtrl.ShowConfirm(text, OpenVIP);
        }

        return false;
    }
    void OpenVIP(PopupEndResult Result)
    {
        if (Result == PopupEndResult.OK)
            PanelManagerCtrl.BringIn("Charge_Panel", SwitchType.Fade);	
    }
    
    public float GetVIPNumber(VIPType type, int level)
    {
        int max = 0;
        // Returns 0 when level is not a key of VIPnewVIPData or type matches no branch. Skill
        // ignores the row and returns the player's SkillTrainingMax, but only when level exists.
        if (!DataManager.Instance.VIPnewVIPData.ContainsKey(level))
            return 0;
        VIPnewVIPData vdata = DataManager.Instance.VIPnewVIPData[level];
        if (type == VIPType.FastEnd)
            return vdata.FastEnd;
        else if (type == VIPType.BossQuest)
            return vdata.BossQuest;
        else if (type == VIPType.LostIsLand)
            return vdata.LostIsLand;
        else if (type == VIPType.GoldSkill)
            return vdata.GoldSkill;
        else if (type == VIPType.BattleScroll)
            return vdata.BattleScroll;
        else if (type == VIPType.Silverdrop)
            return vdata.Silverdrop;
        else if (type == VIPType.FriendPoint)
            return vdata.FriendPoint;
        else if (type == VIPType.crystal)
            return vdata.crystal;
        else if (type == VIPType.HonourCoin)
            return vdata.HonourCoin;
        else if (type == VIPType.VipShop)
            return vdata.VipShop;
        else if (type == VIPType.Skill)
            return PlayerInfomation.Instance.SkillTrainingMax;
        return max;
    }
    public float GetCurrentVIPNumber(VIPType type)
    {
        // A VIP level with no table row yields 0.
        return GetVIPNumber(type, PlayerInfomation.Instance.VIPLevel);
    }
    string GetVipFunctionName(VIPType type)
    {
        if (type == VIPType.FastEnd)
            return StringLoc.Loc("UI_VIPInfoFastEnd");
        else if (type == VIPType.BossQuest)
            return StringLoc.Loc("UI_VIPInfoBossQuest");
        else if (type == VIPType.LostIsLand)
            return StringLoc.Loc("UI_VIPInfoLostIsLand");
        else if (type == VIPType.GoldSkill)
            return StringLoc.Loc("tVIPGoldSkill");
        else if (type == VIPType.BattleScroll)
            return StringLoc.Loc("UI_VIPInfoBattleScroll");
        else if (type == VIPType.Silverdrop)
            return StringLoc.Loc("UI_VIPInfoSilverdrop");
        else if (type == VIPType.FriendPoint)
            return StringLoc.Loc("UI_VIPInfoFriendPoint");
        else if (type == VIPType.crystal)
            return StringLoc.Loc("UI_VIPInfocrystal");
        else if (type == VIPType.HonourCoin)
            return StringLoc.Loc("UI_VIPInfoHonourCoin");
        else if (type == VIPType.VipShop)
            return StringLoc.Loc("UI_VIPInfoVipShop");
        else if (type == VIPType.Skill)
            return StringLoc.Loc("UI_VIPInfoSkill");
        // Types with no branch get an empty name.
        return string.Empty;
    }
    public void OverVip(VIPType type)
    {
        // Either branch shows a VipInfoFuntion confirm whose OK opens VipAllInfo_Dlg; the test
        // reads the value for the level from GetNextVIPLevel.
        if (GetVIPNumber(type, GetNextVIPLevel()) >= 1)
        {
            string text = string.Format(StringLoc.Loc("VipInfoFuntion"), GetVipFunctionName(type));
            PanelManagerCtrl.ShowConfirm(text, StringLoc.Loc("tRoyaltyBenefits"), StringLoc.Loc("OK"), SwitchCharge);
        }
        else
        {
            int level = 0;
            for (int i = 1; i <= DataManager.Instance.VIPnewVIPData.Count; i++)
                if (GetVIPNumber(type, i) > 0)
                {
                    level = i;
                    break;
                }
            string text = string.Format(StringLoc.Loc("VipInfoFuntion"), GetVipFunctionName(type));
            PanelManagerCtrl.ShowConfirm(text, StringLoc.Loc("tRoyaltyBenefits"), StringLoc.Loc("OK"), SwitchCharge);
        }        
    }
    void SwitchCharge(PopupEndResult Result)
    {
        if (Result == PopupEndResult.OK)
            PanelManagerCtrl.ShowDialog("VipAllInfo_Dlg");
    }
    int GetNextVIPLevel()
    {
        // Clamped to VipMaxLevel: level 3 with max 10 gives 4, level 10 gives 10.
        int level = PlayerInfomation.Instance.VIPLevel + 1;
        level = level <= PlayerInfomation.Instance.VipMaxLevel ? level : PlayerInfomation.Instance.VipMaxLevel;
        return level;
    }
}
