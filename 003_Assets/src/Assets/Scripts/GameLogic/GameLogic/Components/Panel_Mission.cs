/*
 * Shows a mission dialog with a fixed list of mission items. The current-mission event turns its
 * map into a list, and Set writes up to the first four entries into the items. Mission update and
 * accept events then refresh each item from PlayerInfomation.MissionInfo, matched by the item's
 * dbID. Closing tweens the content back to its start transform before destroying the dialog, and
 * OnDestroy removes the five handlers added in Start.
 */
using UnityEngine;
using System.Collections.Generic;

public class Panel_Mission : MonoBehaviour
{

    [SerializeField]
    private XUIButton m_Close;
	
    [SerializeField]
    private GameObject m_Prefab;

    [SerializeField]
    private NGUIGrid m_Grid;

    [SerializeField]
    private GameObject m_Content;
	
    [SerializeField]
    private Transform m_EndTrans;

    [SerializeField]
    private Transform m_StartTrans;

	[SerializeField]
	private List<MissionItem> m_ListMission = new List<MissionItem>();
	

	void Start()
	{
        m_Close.AddClickDelegate(CloseDelegate);

		MenuObject.Instance.onMissionUpdate += On_MissionUpdate;
		MenuObject.Instance.onAcceptMission += OnAcceptMission; 
		MenuObject.Instance.OnMissionControlInfoUpdate += OnMissionControlInfoUpdate;
		MenuObject.Instance.onGetCurrentMission += On_MissionControlUpdate;
        MenuObject.Instance.onCloseSearchDlg += onCloseSearchDlg;
	}
	
    void OnDestroy()
    {
        MenuObject.Instance.onMissionUpdate -= On_MissionUpdate;
        MenuObject.Instance.onAcceptMission -= OnAcceptMission; 
        MenuObject.Instance.OnMissionControlInfoUpdate -= OnMissionControlInfoUpdate;
        MenuObject.Instance.onGetCurrentMission -= On_MissionControlUpdate;
        MenuObject.Instance.onCloseSearchDlg -= onCloseSearchDlg;
    }

    void Update()
    {
        
    }
	
	/// <summary>
	/// Only entries 0 to 3 are applied; later entries are counted but skipped, e.g. six infos fill
	/// four items.
	/// </summary>
	public void Set(List<SMissionControlInfo> MissionInfoList)
	{
        int i = 0;
        foreach (var item in MissionInfoList)
        {
            if (i <= 3)
                m_ListMission[i].Set(item);
            i++;
        }
        m_Grid.Reposition();
	}
	

	void CloseDelegate(GameObject tObject)
	{
		CameraTool.Lock(true);
		// The camera stays locked during the 0.2 s tween and is unlocked in OnFinishedClosePanel
		// after the dialog is destroyed.
		TweenTransform tTransform = TweenTransform.Begin(m_Content.gameObject, 0.2f, m_StartTrans);
		tTransform.onFinished += OnFinishedClosePanel;
	}
    void onCloseSearchDlg()
    {
        PanelManagerCtrl.DestroyDialog("Mission_Dlg");
    }
    void OnFinishedClosePanel(NGUITweener nTweeer)
    {
        PanelManagerCtrl.DestroyDialog("Mission_Dlg");
		CameraTool.Lock(false);
    }
	
	void OnMissionControlInfoUpdate(SMissionControlInfo missionControl)
	{
		
	}
	
	void On_MissionControlUpdate(mapMissionControl missionMap)
	{
		List<SMissionControlInfo> tList = new List<SMissionControlInfo>();
		foreach(var it in missionMap){
			tList.Add(it.Value);
		}
        Set(tList);
	}
	
	void On_MissionUpdate()
	{
		// Items with a tracking record for their dbID receive it; the rest refresh through Updata.
		foreach(var it in m_ListMission){
			if(PlayerInfomation.Instance.MissionInfo.ContainsKey(it.m_SMissionControlInfo.dbID)){
				it.SetSMissionTrackInfo(PlayerInfomation.Instance.MissionInfo[it.m_SMissionControlInfo.dbID]);
			}
			else{
				it.Updata();
			}
		}
	}
	
	void OnAcceptMission(long missionDBID)
	{
		// Stops at the first item whose dbID matches; a match without a tracking record is logged
		// as an error.
		for(int i = 0; i < m_ListMission.Count; i++)
		{
			MissionItem tItem = m_ListMission[i];
			if(tItem.m_SMissionControlInfo.dbID == missionDBID){
				if(PlayerInfomation.Instance.MissionInfo.ContainsKey(tItem.m_SMissionControlInfo.dbID)){
					tItem.SetSMissionTrackInfo(PlayerInfomation.Instance.MissionInfo[tItem.m_SMissionControlInfo.dbID]);
				}
				else{
					LogManager.Log_Error("Panel_Mission_On_MissionAccept error.");
				}
				break ;
			}
		}
	}
}
