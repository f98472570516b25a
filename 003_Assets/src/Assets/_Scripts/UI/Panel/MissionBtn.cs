/*
 * Lobby button that opens the mission dialog and shows a badge for missions in state 1. Init hides
 * the button unless the player's mission-state level exists in LevelData with a BaseID of at least
 * MinStartBaseMapID. Only a visible button loads its texture and subscribes to the mission events.
 * A click sends a request, and the reply event calls Set, which hands the missions to
 * Panel_Mission.
 */
using System.Collections.Generic;
using UnityEngine;

public class MissionBtn : MonoBehaviour
{

    [SerializeField]
    private GameObject m_HideObj;
    [SerializeField]
    private GameObject m_NumObject;
    [SerializeField]
    private NGUILabel m_MissionNum;
    [SerializeField]
    private NGUITexture m_MissionTexture;

    /// <summary>
    /// Minimum BaseID of the player's mission-state level for the button to stay visible; it can be
    /// set per instance in the inspector.
    /// </summary>
    public int MinStartBaseMapID = 20;


    private List<SMissionControlInfo> m_MissionMapList = new List<SMissionControlInfo>();

    void Start()
    {
        Init();
    }

    private void Init()
    {
        if (DataManager.Instance.LevelData.ContainsKey(PlayerInfomation.Instance.MissionState))
        {
            if (DataManager.Instance.LevelData[PlayerInfomation.Instance.MissionState].BaseID < MinStartBaseMapID)
            {
                gameObject.SetActive(false);
                return ;
            }
        }
        else
        {
            gameObject.SetActive(false);
            return;
        }
        ResourceManager.LoadTexture(m_MissionTexture, "LobbyButton02");
        On_MissionUpdate();
        MenuObject.Instance.onMissionUpdate += On_MissionUpdate;
        MenuObject.Instance.onGetCurrentMission += Set;
    }


    /// <summary>
    /// Also runs when Init returned early without subscribing; removing a handler that was never
    /// added has no effect on a C# event.
    /// </summary>
    void OnDestroy()
    {
        MenuObject.Instance.onMissionUpdate -= On_MissionUpdate;
        MenuObject.Instance.onGetCurrentMission -= Set;
    }

    /// <summary>
    /// Nothing opens here; the dialog is opened by Set when the server's reply raises
    /// onGetCurrentMission.
    /// </summary>
    void OnClick()
    {
        if (m_HideObj != null)
        {
            NGUITools.SetActive(m_HideObj, false);
        }

        PanelManagerCtrl.ShowWait();
        CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.GetMissionControlMap());
    }
    void Set(mapMissionControl missionMap)
    {
        // Cleared first so that opening the dialog again does not append to the previous list.
        m_MissionMapList.Clear();
        foreach(KeyValuePair<long,SMissionControlInfo> kp in missionMap)
        {
            m_MissionMapList.Add(kp.Value);
        }

        PanelManagerCtrl.ShowDialog("Mission_Dlg");
        PanelManagerCtrl.GetDialogComponent<Panel_Mission>("Mission_Dlg").Set(m_MissionMapList);
    }

    /// <summary>
    /// The badge counts tracked missions whose state is 1. For example, three tracked missions with
    /// two in state 1 show "2", and a count of 0 hides the badge.
    /// </summary>
    void On_MissionUpdate()
    {
        int cout = 0;
        foreach (KeyValuePair<long, SMissionTrackInfo> kp in PlayerInfomation.Instance.MissionInfo)
        {
            SMissionTrackInfo info = kp.Value;

            if (info.state.Get() == 1)
            {
                cout++;
            }
        }

        if (cout > 0)
        {
            NGUITools.SetActive(m_NumObject, true);
            m_MissionNum.text = cout.ToString();
        }
        else
        {
            NGUITools.SetActive(m_NumObject, false);
        }
    }
}
