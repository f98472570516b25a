/*
 * Sets up the charge panel. The VIP button opens the full VIP dialog, the spending reward object
 * is shown according to a GameEnum flag, and MenuObject's onShowVip event opens the VIP info
 * dialog. OnDestroy undoes Start by hiding the charge display and removing the event handler.
 */
using System.Collections.Generic;
using UnityEngine;
using Logic;
using proto;

public class Panel_Charge : MonoBehaviour
{
    [SerializeField]
    List<ChargeItem> m_Items;
    [SerializeField]
    NGUIGrid m_Grid;
    [SerializeField]
    private GameObject SpendingReward; //累计消费奖励;
    [SerializeField]
    private XUIButton m_VIPBtn;

    private void Start()
    {
        m_VIPBtn.AddClickDelegate(VIPBtn);

        NGUITools.SetActive(SpendingReward, GameEnum.SpendingReward);
        MenuObject.Instance.onShowVip += onShowVip;
    }

    void onShowVip()
    {
        PanelManagerCtrl.ShowDialog("VIPInfo_Dlg");
    }
    void VIPBtn(GameObject tObj)
    {
        PanelManagerCtrl.ShowDialog("VipAllInfo_Dlg");
    }
    void OnStart()
    {
        ChargeManager.Instance.ShowCharge(true);
        Panel_TopUI.Instance.SetBackPanel(string.Empty);
    }

    private void OnDestroy()
    {
       ChargeManager.Instance.ShowCharge(false);
       // Without this removal, the singleton's event would still hold a delegate to this destroyed
       // panel.
       MenuObject.Instance.onShowVip -= onShowVip;
    }

    private void UpdateMonthCardLeftDay()
    {

    }
}
