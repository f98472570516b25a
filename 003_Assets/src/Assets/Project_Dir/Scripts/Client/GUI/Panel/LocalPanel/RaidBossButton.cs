/*
 * Lobby button that opens the raid boss list. Start loads its texture and parks it off screen at x
 * -3000. It then subscribes to onGetBossList and requests the list from the server. The reply
 * fills m_BossList and either moves the button on screen or keeps it hidden. A click opens one of
 * two boss list panels, chosen by isValid, with the cached list.
 */
using UnityEngine;
using System.Collections.Generic;

public class RaidBossButton : MonoBehaviour {

    [SerializeField]
    private NGUITexture m_BossTexture;

    private List<SBossInfo> m_BossList = new List<SBossInfo>();
   
    void Start () {

        if(m_BossTexture != null){
            ResourceManager.LoadTexture(m_BossTexture, "LobbyButton01");
        }

        transform.localPosition = new Vector3(-3000f, 287.5f, 0);

        MenuObject.Instance.onGetBossList += On_GetBossList;
        CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.GetBossList());
	}
    void OnDestroy()
    {
        MenuObject.Instance.onGetBossList -= On_GetBossList;
    }
    void OnClick()
    {       
        if ( !PlayerInfomation.Instance.isValid)
        {
            PanelManagerCtrl.BringIn("BossList_Panel", SwitchType.Move);
            PanelManagerCtrl.GetPanelComponent<Panel_BossList>("BossList_Panel").Init(m_BossList);
        }
        else {
            PanelManagerCtrl.BringIn("BossList2_Panel", SwitchType.Move);
            PanelManagerCtrl.GetPanelComponent<Panel_BossList>("BossList2_Panel").Init(m_BossList);
        }
    }
    public void Set(mapBossInfo bossInfo)
    {
        // Replaces the cached list with the values of the map, so it always matches the latest
        // reply.
        m_BossList.Clear();
        foreach (var boss in bossInfo)
        {
            m_BossList.Add(boss.Value);
        }
    }
    private void On_GetBossList(mapBossInfo bossMap)
    {
        Set(bossMap);
        // The button is shown only when MissionState is at least 112 and either isValid is true or
        // the boss list is non-empty; in every other case it stays at x -3000.
        if (PlayerInfomation.Instance.MissionState >= 112)
        {
            if (PlayerInfomation.Instance.isValid)
            {
                transform.localPosition = new Vector3(-1248.5f, 287.5f, 0);
            }
            else if( bossMap.Count > 0)
            {
                transform.localPosition = new Vector3(-1248.5f, 287.5f, 0);
            }

            else
            {
                transform.localPosition = new Vector3(-3000f, 287.5f, 0);
            }
        }
        else
           transform.localPosition = new Vector3(-3000f, 287.5f, 0);
    }
}
