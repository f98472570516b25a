using UnityEngine;

// An enhance item of Panel_CardEnhance: a click asks how many of it to feed to its card.
public class BagItem_Enhance : BagItem
{
    public CardInfo Card { get; set; }

    void OnClick()
    {
        if (PlayerInfomation.Instance.BankBagData.GetNum(ID) == 0)
            return;
        PanelManagerCtrl.ShowDialog("ConfirmEnhance_Dlg");
        PanelManagerCtrl.GetDialogComponent<Panel_ConfirmEnhance>("ConfirmEnhance_Dlg").Set(Card, ID);
    }
}
