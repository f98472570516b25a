/*
 * Shows the home screen lost island button only once PlayerInfomation's hard mission progress
 * reaches GameEnum.StartOpenLostIslandMissionHard, and clicking it brings in HomeLostIsland_Panel.
 * Start subscribes to MenuObject's onSendLostIslandData so later progress updates re-run the
 * check, and OnDestroy removes that handler again.
 */
using UnityEngine;

/// <summary>
/// 主界面lostisland按钮
/// </summary>
public class LostIslandItem : MonoBehaviour 
{
    [SerializeField]
    XUIButton m_LostIsland;

	// Use this for initialization
	void Start () 
    {
        MenuObject.Instance.onSendLostIslandData += onSendLostIslandData;
		Init();
        onSendLostIslandData();
	}

    void OnDestroy()
    {
        MenuObject.Instance.onSendLostIslandData -= onSendLostIslandData;
    }

    void Init()
    {
        m_LostIsland.AddClickDelegate(LostIslandDelegate);
        if (PlayerInfomation.Instance.LostIslandID >= 0)
        {
            onSendLostIslandData();
        }
    }

    void onSendLostIslandData()
    {
        if (PlayerInfomation.Instance.MissionState_Hard >= GameEnum.StartOpenLostIslandMissionHard)
        {
            NGUITools.SetActive(m_LostIsland.gameObject, true);
        }
        else
        {
            NGUITools.SetActive(m_LostIsland.gameObject, false);
        }

    }

    void LostIslandDelegate(GameObject tObj)
    {
        PanelManagerCtrl.BringIn("HomeLostIsland_Panel", SwitchType.Move);
    }

}
