/*
 * On click, opens BossInfo_Dlg and hands it the boss info last passed to Set.
 */
using UnityEngine;

public class WorldBossButton : MonoBehaviour 
{
    private SBossInfo m_BossInfo;

    void OnClick()
    {
        // Until Set is called, a click opens nothing.
        if (m_BossInfo != null)
        {
            PanelManagerCtrl.ShowDialog("BossInfo_Dlg");
            PanelManagerCtrl.GetDialogComponent<Panel_BossInfo>("BossInfo_Dlg").Set(m_BossInfo);
        }
    }

    public void Set(SBossInfo bossInfo)
    {
        m_BossInfo = bossInfo;
    }
}
