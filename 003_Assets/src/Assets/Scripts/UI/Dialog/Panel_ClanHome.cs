/*
 * Drives the clan home screen. Start picks the first tab, fills the header with placeholder text,
 * wires the buttons and tabs, and subscribes to clan events on MenuObject. It then sends a guild
 * data request and shows a wait indicator. The reply comes back through onClanUpdate, which fills
 * the badge, name, member count, level, intro and liveness, then applies the role-dependent
 * buttons. Later events repaint only the labels they touch, and OnDestroy removes exactly the
 * handlers Start added.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class Panel_ClanHome : MonoBehaviour
{
    /// <summary>
    /// Read once in Start and passed to BtnState to pick the first checked tab, so it must be set
    /// before Start runs. Values 0 to 3 check a tab, and any other value leaves every tab
    /// unchecked.
    /// </summary>
    public static int DefaultMapType;

    /// <summary>
    /// Assigned in Awake, so it refers to whichever instance woke last.
    /// </summary>
    public static Panel_ClanHome Instance;

    [SerializeField]
    private NGUILabel m_NameText;
    [SerializeField]
    private NGUILabel m_MemberNumText;
    [SerializeField]
    private NGUILabel m_LevelText;
    [SerializeField]
    private NGUILabel m_LivenessText;
    [SerializeField]
    private NGUILabel m_IntroText;
    [SerializeField]
    private XUIButton m_IntroBtn;
    [SerializeField]
    private NGUITexture m_Icon;
    [SerializeField]
    private XUIButton m_DonateBtn;
    [SerializeField]
    private XUIButton m_LevelUpBtn;
    /// <summary>
    /// Start indexes entries 0 through 5, so the array needs at least six checkboxes. They are
    /// ordered activity, member, info, store, applicant and donation, matching the delegates
    /// attached to them.
    /// </summary>
    [SerializeField]
    private NGUICheckbox[] m_Tabs;
    // Tabs
    [SerializeField]
    private Panel_ClanActivity m_ActivityPanel;
    [SerializeField]
    private Panel_ClanMember m_MemberPanel;
    [SerializeField]
    private Panel_ClanInfo m_InfoPanel;
    [SerializeField]
    private Panel_ClanMarket m_StorePanel;
    [SerializeField]
    private Panel_ClanApplicant m_ApplicantPanel;
    [SerializeField]
    Panel_ClanDonation m_ClanDonationPanel;


    /// <summary>
    /// Set to true by Awake and Hide and to false by Show. Nothing in this class reads it.
    /// </summary>
    bool m_IsHide;


    void Awake()
    {
        Instance = this;
        m_IsHide = true;
    }

    void Start()
    {
        Panel_TopUI.Instance.SetBackPanel(string.Empty);

        // This runs before the onStateChange handlers are attached below, so setting the first tab
        // here does not go through those delegates.
        BtnState(DefaultMapType);

        m_NameText.text = PlayerInfomation.Instance.Clan.ClanName;
        // These are placeholders shown until the guild data reply reaches On_ClanInfoUpdate.
        m_MemberNumText.text = string.Format("{0}/{1}", 0, 0);
        m_LevelText.text = string.Empty;
        m_IntroText.text = string.Empty;
        m_LivenessText.text = string.Empty;
        m_IntroBtn.AddClickDelegate(MakeClanIntroDelegate);
        // The intro button is enabled for every job except Member. On_ClanJobUpdate repeats the
        // same rule when the role changes.
        if (PlayerInfomation.Instance.Clan.MyJob != EGuildJobType.Member)
        {
            m_IntroBtn.isEnabled = true;
        }
        else
        {
            m_IntroBtn.isEnabled = false;
        }

        m_LevelUpBtn.AddClickDelegate(levelUpDelegate);

        m_Tabs[0].onStateChange += tabActivityDelegate;
        m_Tabs[1].onStateChange += tabMemberDelegate;
        m_Tabs[2].onStateChange += tabHistoryDelegate;
        m_Tabs[3].onStateChange += tabStoreDelegate;

        m_Tabs[4].onStateChange += tabApplicantDelegate;
        m_Tabs[5].onStateChange += tabDonateDelegate;

        // Two events share a handler in each pair here: both level-up events go to On_ClanLevelUp,
        // and both member join and removal go to On_MemberUpdate. OnDestroy must mirror every line
        // of this list.
        MenuObject.Instance.onClanUpdate += On_ClanInfoUpdate;
        MenuObject.Instance.onClanLevelUp += On_ClanLevelUp;
        MenuObject.Instance.onClanDonateLevelUp += On_ClanLevelUp;
        MenuObject.Instance.onClanQuit += On_ClanQuit;
        MenuObject.Instance.onClanDesUpdate += On_ClanDesUpdate;
        MenuObject.Instance.onClanUpdateMemberJob += On_ClanJobUpdate;
        MenuObject.Instance.onClanNewMember += On_MemberUpdate;
        MenuObject.Instance.onClanRemoveMember += On_MemberUpdate;

        // The wait indicator shown here is cleared only by On_ClanInfoUpdate, when the reply to
        // this request arrives.
        CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.GuildDataRequest());
        PanelManagerCtrl.ShowWait();
    }

    /// <summary>
    /// Detaches every handler that Start attached, so MenuObject events stop calling into this
    /// destroyed panel.
    /// </summary>
    void OnDestroy()
    {
        MenuObject.Instance.onClanUpdate -= On_ClanInfoUpdate;
        MenuObject.Instance.onClanLevelUp -= On_ClanLevelUp;
        MenuObject.Instance.onClanDonateLevelUp -= On_ClanLevelUp;
        MenuObject.Instance.onClanQuit -= On_ClanQuit;
        MenuObject.Instance.onClanDesUpdate -= On_ClanDesUpdate;
        MenuObject.Instance.onClanUpdateMemberJob -= On_ClanJobUpdate;
        MenuObject.Instance.onClanNewMember -= On_MemberUpdate;
        MenuObject.Instance.onClanRemoveMember -= On_MemberUpdate;
    }
    void MakeClanIntroDelegate(GameObject obj)
    {
        PanelManagerCtrl.ShowDialog("ClanIntro_Dlg");
    }
    /// <summary>
    /// Ignores its argument and recounts from the stored clan state. For example, with 12 members
    /// and a level-3 capacity of 30 it shows "12/30". A level missing from ClanData makes the
    /// indexer throw.
    /// </summary>
    void On_MemberUpdate(GuildMemberInfo info)
    {
        m_MemberNumText.text = string.Format("{0}/{1}", PlayerInfomation.Instance.Clan.MemberList.Count, DataManager.Instance.ClanData[PlayerInfomation.Instance.Clan.Level].Member);
    }

    /// <summary>
    /// Only sends the request. The new level arrives later through onClanLevelUp and is drawn by
    /// On_ClanLevelUp.
    /// </summary>
    void levelUpDelegate(GameObject obj)
    {
        CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.GuildLeaveUp());
        PanelManagerCtrl.ShowWait();
    }

    void tabDonateDelegate(bool val)
    {
        if (val)
        {
            m_ClanDonationPanel.gameObject.SetActive(true);
        }
        else
        {
            m_ClanDonationPanel.gameObject.SetActive(false);
        }
    }
    void tabActivityDelegate(bool val)
    {
        if (val)
        {
            m_ActivityPanel.gameObject.SetActive(true);
        }
        else
        {
            m_ActivityPanel.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// The member and applicant tabs call Init each time they are checked, so their contents
    /// rebuild on every reopen. The other tabs only toggle their panel's active state.
    /// </summary>
    void tabMemberDelegate(bool val)
    {
        if (val)
        {
            m_MemberPanel.gameObject.SetActive(true);
            m_MemberPanel.Init();
        }
        else
        {
            m_MemberPanel.gameObject.SetActive(false);
        }
    }
    void tabHistoryDelegate(bool val)
    {
        if (val)
        {
            m_InfoPanel.gameObject.SetActive(true);
        }
        else
        {
            m_InfoPanel.gameObject.SetActive(false);
        }
    }
    void tabStoreDelegate(bool val)
    {
        if (val)
        {
            m_StorePanel.gameObject.SetActive(true);
        }
        else
        {
            m_StorePanel.gameObject.SetActive(false);
        }
    }
    void tabApplicantDelegate(bool val)
    {
        if (val)
        {
            m_ApplicantPanel.gameObject.SetActive(true);
            m_ApplicantPanel.Init();
        }
        else
        {
            m_ApplicantPanel.gameObject.SetActive(false);
        }
    }
    void On_ClanInfoUpdate(GuildProperty info, vectorGuildMemberInfos MemberDataInfos)
    {
        PanelManagerCtrl.HideWait();
        // When the player no longer has a clan, this switches to the empty-clan panel and returns
        // before any field of info is read.
        if (PlayerInfomation.Instance.Clan == null)
        {
            PanelManagerCtrl.BringIn("ClanHomeEmpty_Panel", SwitchType.Move);
            return;
        }
        // A badge of 0 falls back to ClanBadge1. Any other number is appended to the name, so
        // badge 4 loads "ClanBadge4".
        if (info.GuildBadge == 0)
        {
            ResourceManager.LoadTexture(m_Icon, "ClanBadge1");
        }
        else
        { 
            ResourceManager.LoadTexture(m_Icon, "ClanBadge" + info.GuildBadge.ToString());
        }
        m_NameText.text = info.GuildName;
        // The count comes from the reply's member vector and the capacity from ClanData at the
        // reply's level. On_MemberUpdate uses MemberList instead.
        m_MemberNumText.text = string.Format("{0}/{1}", MemberDataInfos.Count, DataManager.Instance.ClanData[info.GuildLevel].Member);
        m_LevelText.text = info.GuildLevel.ToString();
        if (info.GuildDescription == string.Empty)
        {
            m_IntroText.text = string.Format(StringLoc.Loc("tClanDefaultIntro"));
        }
        else
        {
            m_IntroText.text = info.GuildDescription;
        }
        
        // When no next level exists in ClanData, the clan is at the top level and only the raw
        // liveness is shown. The threshold is looked up with the stored Clan.Level, not
        // info.GuildLevel.
        if (DataManager.Instance.ClanData.ContainsKey(PlayerInfomation.Instance.Clan.Level + 1))
        {
            // For example, with NeedExp 500, a liveness of 620 shows "[3cff00]620[-]/500", where
            // the NGUI color tag turns the number green. A liveness of 300 shows a plain
            // "300/500".
            if (info.GuildLiveness >= DataManager.Instance.ClanData[PlayerInfomation.Instance.Clan.Level].NeedExp)
            {
                m_LivenessText.text = string.Format("[3cff00]{0}[-]/{1}",  info.GuildLiveness, DataManager.Instance.ClanData[PlayerInfomation.Instance.Clan.Level].NeedExp);
            }
            else
            {
                m_LivenessText.text = string.Format("{0}/{1}",  info.GuildLiveness, DataManager.Instance.ClanData[PlayerInfomation.Instance.Clan.Level].NeedExp);
            }
        }
        else
        {
            m_LivenessText.text = info.GuildLiveness.ToString();
        }
        // Resizes the label after the text is set, since the colored and plain forms differ in
        // length.
        m_LivenessText.FitLabel();
        // Applies the role-dependent buttons after each full refresh so they match the current
        // job.
        On_ClanJobUpdate();
    }
    void On_ClanJobUpdate()
    {
        

        // Only a Leader sees the level-up button. The donate button uses one of two fixed
        // positions, x -417.8 when level-up is visible and -612.4 when it is hidden.
        if (PlayerInfomation.Instance.Clan.MyJob == EGuildJobType.Leader)
        {
            m_LevelUpBtn.gameObject.SetActive(true);
            m_DonateBtn.gameObject.transform.localPosition = new Vector3(-417.8278f, 440.2791f, 0);
        }
        else
        {
            m_LevelUpBtn.gameObject.SetActive(false);
            m_DonateBtn.gameObject.transform.localPosition = new Vector3(-612.4412f, 440.2791f, 0);

        }
        if (PlayerInfomation.Instance.Clan.MyJob != EGuildJobType.Member)
        {
            m_IntroBtn.isEnabled = true;
        }
        else
        {
            m_IntroBtn.isEnabled = false;
        }

    }

    /// <summary>
    /// Reads everything from the stored clan state rather than event data and uses the same
    /// liveness rule as On_ClanInfoUpdate. It also redraws the member capacity, because the
    /// capacity depends on the level.
    /// </summary>
    void On_ClanLevelUp()
    {
        m_LevelText.text = PlayerInfomation.Instance.Clan.Level.ToString();
        if (DataManager.Instance.ClanData.ContainsKey(PlayerInfomation.Instance.Clan.Level + 1))
        {
            if (PlayerInfomation.Instance.Clan.Liveness >= DataManager.Instance.ClanData[PlayerInfomation.Instance.Clan.Level].NeedExp)
            {
                m_LivenessText.text = string.Format("[3cff00]{0}[-]/{1}",  PlayerInfomation.Instance.Clan.Liveness, DataManager.Instance.ClanData[PlayerInfomation.Instance.Clan.Level].NeedExp);
            }
            else
            {
                m_LivenessText.text = string.Format("{0}/{1}",  PlayerInfomation.Instance.Clan.Liveness, DataManager.Instance.ClanData[PlayerInfomation.Instance.Clan.Level].NeedExp);
            }
        }
        else
        {
            m_LivenessText.text = PlayerInfomation.Instance.Clan.Liveness.ToString();
        }

        m_MemberNumText.text = string.Format("{0}/{1}", PlayerInfomation.Instance.Clan.MemberList.Count, DataManager.Instance.ClanData[PlayerInfomation.Instance.Clan.Level].Member);
    }

    void On_ClanDesUpdate(string Desc)
    {
        // An empty description falls back to the localized default intro, the same as in
        // On_ClanInfoUpdate.
        if (Desc == string.Empty)
        {
            m_IntroText.text = string.Format(StringLoc.Loc("tClanDefaultIntro"));
        }
        else
        {
            m_IntroText.text = string.Format("{0}", Desc);
        }
    }
    /// <summary>
    /// Acts only when the clan has been cleared, by switching to the empty panel. Otherwise it does
    /// nothing.
    /// </summary>
    void On_ClanQuit()
    {
        if (PlayerInfomation.Instance.Clan == null)
        {

            PanelManagerCtrl.BringIn("ClanHomeEmpty_Panel", SwitchType.Move);
            return;
        }
    }

    /// <summary>
    /// Hiding moves the panel to y 3000 instead of deactivating it, so the object stays active and
    /// its event handlers and coroutines keep running. A delay of exactly 0 applies the move at
    /// once.
    /// </summary>
    public void Hide(float delay)
    {
        if (delay == 0f)
        {
            transform.localPosition = new Vector3(0f, 3000f, 0);
            m_IsHide = true;
        }
        else
        {
            StartCoroutine(HideCoroutine(delay));
        }
    }
    IEnumerator HideCoroutine(float delay)
    {
        yield return new WaitForSeconds(delay);
        transform.localPosition = new Vector3(0f, 3000f, 0);
        m_IsHide = true;
    }
    /// <summary>
    /// Unlike Hide, this has no immediate path for a zero delay. The position changes only when the
    /// coroutine resumes.
    /// </summary>
    public void Show(float delay)
    {
        StartCoroutine(ShowCoroutine(delay));
    }
    IEnumerator ShowCoroutine(float delay)
    {
        yield return new WaitForSeconds(delay);
        transform.localPosition = new Vector3(0f, 0f, 0);
        m_IsHide = false;
    }

    /// <summary>
    /// Each value checks at most one tab. Tabs 4 and 5 cannot be chosen here, and values outside 0
    /// to 3 leave the checkboxes unchanged.
    /// </summary>
    void BtnState(int pState)
    {
        if (pState == 0)
        {
            m_Tabs[0].isChecked = true;
        }
        if (pState == 1)
        {
            m_Tabs[1].isChecked = true;
        }
        if (pState == 2)
        {
            m_Tabs[2].isChecked = true;
        }
        else if (pState == 3)
        {
            m_Tabs[3].isChecked = true;
        }

    }
}
