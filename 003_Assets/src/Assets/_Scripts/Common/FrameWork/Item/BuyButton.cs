/*
 * On click, opens the Buy_Dlg dialog and hands it this item's ID; an ID of zero or below does
 * nothing.
 */
using UnityEngine;

public class BuyButton : MonoBehaviour
{
    public int ID;
    public int ShowNum;

    void OnClick()
    {
        if (ID > 0)
        {
            PanelManagerCtrl.ShowDialog("Buy_Dlg");
            PanelManagerCtrl.GetDialogComponent<Panel_Buy>("Buy_Dlg").Set(ID);
        }
    }
}
