/*
 * Opens the EnergyAdd_Dlg dialog with m_ItemID when clicked, but only if the battle-scroll VIP
 * check passes; BuyItem does the same once a popup ends with OK.
 */
using UnityEngine;

public class AddBattleNumItem : MonoBehaviour
{
    public int m_ItemID;

	// Use this for initialization
	void Start () {
	
	}
	
    void OnClick()
    {
        if (!Panel_TopUI.Instance.IsVipFunction(VIPType.BattleScroll))
            return;
        PanelManagerCtrl.ShowDialog("EnergyAdd_Dlg");
        PanelManagerCtrl.GetDialogComponent<Panel_EnergyAdd>("EnergyAdd_Dlg").Set(m_ItemID);
    }
    private void BuyItem(PopupEndResult result)
    {
        if (result == PopupEndResult.OK)
        {
            PanelManagerCtrl.ShowDialog("EnergyAdd_Dlg");
            PanelManagerCtrl.GetDialogComponent<Panel_EnergyAdd>("EnergyAdd_Dlg").Set(m_ItemID);
        }
    }
}
