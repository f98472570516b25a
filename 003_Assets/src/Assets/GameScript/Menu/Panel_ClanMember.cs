/*
 * Lists the clan's members with an applicant count and buttons that depend on the player's job.
 * Start wires the buttons and builds the list once; OnEnable subscribes to member, applicant, job
 * and quit events, and OnDisable removes them. Applicant, job, new, updated and removed member
 * events rebuild the whole list through Init, while a single member's info update refreshes only
 * that member's item. Exit and dismiss each ask for confirmation before sending their request.
 */
using UnityEngine;
using System.Collections.Generic;

public class Panel_ClanMember:MonoBehaviour
{
    [SerializeField]
    private XUIButton m_RequestBtn;

    [SerializeField]
    private GameObject m_NewGroup;
    [SerializeField]
    private NGUILabel m_NumText;

    [SerializeField]
    private XUIButton m_ExitBtn;
    [SerializeField]
    private XUIButton m_DismissBtn;

    [SerializeField]
    private NGUICheckbox m_ApplicantTab;

    [SerializeField]
    private GameObject m_ItemPrefab;
    [SerializeField]
    private NGUIGrid m_Grid;
    [SerializeField]
    private NGUIDraggablePanel m_Panel;

    private List<ClanMemberItem> m_Items=new List<ClanMemberItem>();

    // Use this for initialization
    void Start ()
    {
        m_RequestBtn.AddClickDelegate(RequestDelegate);
        m_DismissBtn.AddClickDelegate(DismissDelegate);
        m_ExitBtn.AddClickDelegate(ExitDelegate);

        Init();
    }

    void OnEnable()
    {
        MenuObject.Instance.onClanApplicant+=Init;
        MenuObject.Instance.onClanNewMember+=On_MemberUpdate;
        MenuObject.Instance.onClanUpdateMember+=On_MemberUpdate;
        MenuObject.Instance.onClanRemoveMember+=On_MemberUpdate;
        MenuObject.Instance.onClanQuit+=On_ClanQuit;
        MenuObject.Instance.onClanUpdateMemberJob+=Init;
        MenuObject.Instance.onClanMemberInfoUpdate+=On_ClanMemberInfoUpdate;
    }

    void OnDisable()
    {
        MenuObject.Instance.onClanApplicant-=Init;
        MenuObject.Instance.onClanNewMember-=On_MemberUpdate;
        MenuObject.Instance.onClanUpdateMember-=On_MemberUpdate;
        MenuObject.Instance.onClanRemoveMember-=On_MemberUpdate;
        MenuObject.Instance.onClanQuit-=On_ClanQuit;
        MenuObject.Instance.onClanUpdateMemberJob-=Init;
        MenuObject.Instance.onClanMemberInfoUpdate-=On_ClanMemberInfoUpdate;
    }

    /// <summary>
    /// Destroys every item and rebuilds the list from PlayerInfomation.Instance.Clan.MemberList,
    /// sorted by SortJob, then updates the applicant badge and the buttons. For MyJob 2 with 4
    /// applicants, the badge shows "4" and the request button is enabled. With 0 applicants the
    /// badge is hidden and the button is disabled. MyJob 0 always disables the button.
    /// </summary>
    public void Init()
    {
        foreach(ClanMemberItem item in m_Items)
        {
            // Detached first because Destroy runs at the end of the frame and the grid is
            // repositioned within this same call.
            item.transform.parent=null;
            Destroy(item.gameObject);
        }

        m_Items.Clear();

        List<GuildMemberInfo> tmp=new List<GuildMemberInfo>();
        // The dictionary values are copied into a list so they can be sorted.
        foreach(KeyValuePair<long,GuildMemberInfo> kv in PlayerInfomation.Instance.Clan.MemberList)
        {
            tmp.Add(kv.Value);
        }

        tmp.Sort(SortJob);


        int index=0;
        foreach(GuildMemberInfo info in tmp)
        {
            GameObject obj=Instantiate(m_ItemPrefab) as GameObject;
            ClanMemberItem item=obj.GetComponent<ClanMemberItem>();
            obj.transform.parent=m_Grid.transform;
            obj.transform.localScale=Vector3.one;
            obj.transform.localPosition=Vector3.zero;
            obj.name=string.Format("Item{0:000}",index);
            obj.GetComponent<NGUIDragPanelContents>().draggablePanel = m_Panel;

            item.Set(info);
            m_Items.Add(item);
            index++;
        }
        m_Grid.Reposition();
        
        int num=PlayerInfomation.Instance.Clan.ApplicantList.Count;
        m_NewGroup.SetActive(num>0);
        m_NumText.text=num.ToString();

        if(PlayerInfomation.Instance.Clan.MyJob>=1)
        {
            m_RequestBtn.isEnabled=num!=0;
        }
        else
        {
            m_RequestBtn.isEnabled=false;
        }

        // Job 3 sees the dismiss button instead of exit; every other job sees only exit.
        if(PlayerInfomation.Instance.Clan.MyJob==3)
        {
            m_ExitBtn.gameObject.SetActive(false);
            m_DismissBtn.gameObject.SetActive(true);
        }
        else
        {
            m_DismissBtn.gameObject.SetActive(false);
            m_ExitBtn.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Sends no request; it only checks the applicant tab.
    /// </summary>
    private void RequestDelegate(GameObject obj)
    {
        m_ApplicantTab.isChecked = true;
    }

    private void DismissDelegate(GameObject obj)
    {
        PanelManagerCtrl.ShowConfirm(StringLoc.Loc("cClanDismiss"),onDismissConfirm);
    }

    private void onDismissConfirm(PopupEndResult res)
    {
        if(res==PopupEndResult.OK)
        {
            CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.GuildTerminate());
            PanelManagerCtrl.ShowWait();
        }
    }

    private void ExitDelegate(GameObject obj)
    {
        PanelManagerCtrl.ShowConfirm(StringLoc.Loc("cClanExit"),onExitConfirm);
    }

    private void onExitConfirm(PopupEndResult res)
    {
        if(res==PopupEndResult.OK)
        {
            CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.GuildExit());
            PanelManagerCtrl.ShowWait();
        }
    }

    private void On_MemberUpdate(GuildMemberInfo info)
    {
        Init();
    }

    /// <summary>
    /// Fetches the member's current data from MemberList by id and re-sets only the first matching
    /// item. An id that is not shown changes nothing.
    /// </summary>
    private void On_ClanMemberInfoUpdate(long MemberId)
    {
        for(int i = 0; i < m_Items.Count; i++)
        {
            if(m_Items[i].Info.MemberId == MemberId)
            {
                m_Items[i].Set(PlayerInfomation.Instance.Clan.MemberList[MemberId]);
                break;
            }
        }
    }

    /// <summary>
    /// Only hides the wait indicator that the exit or dismiss confirmation showed; it does not
    /// close this panel.
    /// </summary>
    private void On_ClanQuit()
    {
        PanelManagerCtrl.HideWait();
    }

    /// <summary>
    /// Higher job comes first, and equal jobs sort by name ascending. For example, [Bo job 0, Al
    /// job 0, Cy job 3] sorts to Cy, Al, Bo.
    /// </summary>
    private int SortJob(GuildMemberInfo a,GuildMemberInfo b)
    {
        if(a.MemberJob.Get()>b.MemberJob.Get())
            return -1;
        else if(a.MemberJob.Get()==b.MemberJob.Get())
            return a.MemberName.CompareTo(b.MemberName);
        else if(a.MemberJob.Get()<b.MemberJob.Get())
            return 1;
        return 0;
    }
}
