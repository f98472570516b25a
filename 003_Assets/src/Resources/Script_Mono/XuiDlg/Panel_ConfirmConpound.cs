/*
 * Confirms composing an equipment item: the button sends a compose request for the stored item's
 * bag and slot, then shows the wait indicator. On success the confirm dialog closes, the home
 * panel moves 3000 units down, the top bar hides, and the compound dialog opens for the item now
 * in the returned slot. Its finish callback, OnFinised, restores the panel and the top bar. On
 * failure only the confirm dialog closes.
 */
using UnityEngine;
using msg;
public class Panel_ConfirmConpound : MonoBehaviour {

    [SerializeField]
    EquipHolder m_EquipHolder;

    [SerializeField]
    XUIButton m_ConfirmConpoundBtn;

    EquipmentInfo m_EquipmentInfo;

    void Start () {
        m_ConfirmConpoundBtn.AddClickDelegate(ConpoundBtnDelegate);
        MenuObject.Instance.onSplitComposeAck += On_splitComposeAck;
        MenuObject.Instance.on_splitComposeAckFail += on_splitComposeAckFail;
    }
    
    void OnDestroy(){
        MenuObject.Instance.onSplitComposeAck -= On_splitComposeAck;
        MenuObject.Instance.on_splitComposeAckFail -= on_splitComposeAckFail;
    }

    /// <summary>
    /// Must run before the button is pressed, because the request reads the bag and slot from the
    /// stored equipment.
    /// </summary>
    public void Set(EquipmentInfo fEquipmentInfo)
    {
        m_EquipmentInfo = fEquipmentInfo;
        m_EquipHolder.Set(m_EquipmentInfo);
    }

    public void On_splitComposeAck(byte bagID, uint slot){
        PanelManagerCtrl.DestroyDialog("ConfirmCompound_Dlg");
        PanelManagerCtrl.GetPanelComponent<Panel_Home>("CardHome_Panel").transform.localPosition= Vector3.down*3000;
        Panel_TopUI.Instance.Hide(0);
        PanelManagerCtrl.ShowDialog("EquipmentCompound_Dlg");
        EquipmentInfo tInfo = PlayerInfomation.Instance.EquipmentBagData[(int)slot];
        PanelManagerCtrl.GetDialogComponent<Panel_EquipmentCompound>("EquipmentCompound_Dlg").Set(tInfo.ID,OnFinised);
    }
    void on_splitComposeAckFail(){
        PanelManagerCtrl.DestroyDialog("ConfirmCompound_Dlg");
    }

    void OnFinised(){
        PanelManagerCtrl.GetPanelComponent<Panel_Home>("CardHome_Panel").transform.localPosition= Vector3.zero;
        Panel_TopUI.Instance.Show(0);
    }

    void ConpoundBtnDelegate(GameObject fObj)
    {
        CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.splitComposeReq((byte)m_EquipmentInfo.BagID, (uint)m_EquipmentInfo.bagSlot));
        PanelManagerCtrl.ShowWait();
        
    }

}
