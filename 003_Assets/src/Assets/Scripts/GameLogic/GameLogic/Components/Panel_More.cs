/*
 * Menu whose buttons open option, achievement, daily reward, support, collection, VIP, invite and
 * register screens through PanelManagerCtrl. Start wires the buttons, clears the top UI back
 * target, and keeps the bind button only for guests with UserType 2. For everyone else it hides
 * the bind button and moves the invite button to x = 0. Invite visibility is set once in Start and
 * again on each onInviteOK event.
 */
using UnityEngine;

public class Panel_More : MonoBehaviour {

    [SerializeField]
    private XUIButton m_OptionBtn;

    [SerializeField]
    private XUIButton m_collection;

    [SerializeField]
    private XUIButton m_EventBtn;

    [SerializeField]
    private XUIButton m_AchievementBtn;

    [SerializeField]
    private XUIButton m_DailyReward;

    [SerializeField]
    private XUIButton m_Support;

    [SerializeField]
    private XUIButton m_VIP;

	[SerializeField]
	private XUIButton m_InviteBtn;

    [SerializeField]
    private XUIButton m_BindBtn;
	
	// Use this for initialization
	void Start () {
        m_OptionBtn.AddClickDelegate(ClickDelegateOption);
        m_EventBtn.AddClickDelegate(ClickDelegateEvent);
        m_AchievementBtn.AddClickDelegate(ClickDelegateAchievemen);
        m_DailyReward.AddClickDelegate(ClickDelegateDailyReward);
        m_Support.AddClickDelegate(ClickDelegateSupport);
        m_VIP.AddClickDelegate(ClickVip);
		m_InviteBtn.AddClickDelegate(ClickInvite);
        if(PlayerInfomation.Instance.IsGuest && PlayerInfomation.Instance.UserType == 2)
        {
            m_BindBtn.AddClickDelegate(CilckBind);
        }
        else
        {
            m_InviteBtn.transform.localPosition = new Vector3(0, m_InviteBtn.transform.localPosition.y, m_InviteBtn.transform.localPosition.z);
            NGUITools.SetActive(m_BindBtn.gameObject, false);
        }

		// Handlers that need a way back set it to More_Panel themselves, as the achievement and
		// support handlers do.
		Panel_TopUI.Instance.SetBackPanel(string.Empty);

        m_collection.AddClickDelegate(CollectionDelegate);
		
		MenuObject.Instance.onInviteOK += On_InputOK;
		On_InputOK();
	}
	
	void OnDestroy()
	{
		MenuObject.Instance.onInviteOK -= On_InputOK;
	}

    void ClickDelegateOption(GameObject _Obj)
    {
        PanelManagerCtrl.ShowDialog("Option_Dlg");
    }

    void ClickDelegateEvent(GameObject _Obj)
    {
    }

    void ClickDelegateAchievemen(GameObject _Obj)
    {
		// The count is zeroed before On_UpdateAchievement is raised, so the update carries the
		// cleared count.
		PlayerInfomation.Instance.AchievementNum = 0;
		MenuObject.Instance.On_UpdateAchievement();
        PanelManagerCtrl.BringIn("Achievement_Panel", SwitchType.Move);
		Panel_TopUI.Instance.SetBackPanel("More_Panel");
    }

    void ClickDelegateDailyReward(GameObject _Obj)
    {
        PanelManagerCtrl.ShowDialog("DayRewardNew_Dlg");
        PanelManagerCtrl.GetDialogComponent<Panel_DayRewardNew>("DayRewardNew_Dlg").Init();
    }

    void ClickDelegateSupport(GameObject _Obj)
    {
        PanelManagerCtrl.BringIn("Support_Panel", SwitchType.Move);
		Panel_TopUI.Instance.SetBackPanel("More_Panel");
    }

    void CollectionDelegate(GameObject _Obj)
    {
        PanelManagerCtrl.BringIn("Collection_Panel", SwitchType.Move);
    }

    void ClickDelegateGameCenter(GameObject _Obj)
    {
    }

    void ClickVip(GameObject _Obj)
    {
        PanelManagerCtrl.ShowDialog("VipPackageM_Dlg");
    }
	
	void ClickInvite(GameObject _Obj)
	{
		PanelManagerCtrl.ShowDialog("InputInvite_Dlg");
	}
    
     void CilckBind(GameObject _Obj)
    {
        PanelManagerCtrl.ShowDialog("Register_Dlg");
    }
	
	/// <summary>
	/// All three conditions must hold for the invite button to show: TutorialState 31, level 4 and
	/// an empty referrer show it, while level 5 or any referrer text hides it.
	/// </summary>
	void On_InputOK()
	{
		LogManager.Log_Error("Friendreferrer:" + PlayerInfomation.Instance.Friendreferrer);
		if(PlayerInfomation.Instance.TutorialState > 30		// 31
			            && PlayerInfomation.Instance.Level < 5	// 5
			            && PlayerInfomation.Instance.Friendreferrer.Length == 0)	// leng == 0
			        {
						NGUITools.SetActive(m_InviteBtn.gameObject, true);
			        }
			        else
			        {
						NGUITools.SetActive(m_InviteBtn.gameObject, false);
			        }
	}
}
