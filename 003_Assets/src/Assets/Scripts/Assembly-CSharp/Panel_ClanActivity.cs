/*
 * Wires the quest button to bring in ClanQuest_Panel with a move transition, and loads the
 * Clan_PVE texture into the icon when Start runs.
 */
using UnityEngine;

public class Panel_ClanActivity : MonoBehaviour
{
    [SerializeField]
    private XUIButton m_QuestBtn;
    [SerializeField]
    private XUIButton m_BossBtn;
    [SerializeField]
    private XUIButton m_ClanWarBtn;
    [SerializeField]
    private NGUITexture m_Icon; 
    void Start()
    {
        m_QuestBtn.AddClickDelegate(questDelegate);
        ResourceManager.LoadTexture(m_Icon, "Clan_PVE"); 
    }
    void questDelegate(GameObject obj)
    {
        PanelManagerCtrl.BringIn("ClanQuest_Panel", SwitchType.Move);
    }
    void Update()
    {
    }
}
