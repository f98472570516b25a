/*
 * Adds touch behaviour to an equipment row: holding starts a drag with a fresh copy of the item,
 * clicking opens a detail dialog, and dropping clears the current drag. A stats panel is toggled
 * by a flag shared across all rows, and both Start and Set reapply that flag so that rows created
 * or refilled later match the last choice.
 */
using UnityEngine;

public class DeckEquip_EquipItem : DeckEquipItem
{
    [SerializeField]
    private NGUIPanel m_StatsPanel;
    /// <summary>
    /// Static, so one row's OnStats call sets the visibility that every row applies on its next
    /// Start or Set.
    /// </summary>
    private static bool m_ShowStats = false;
    public bool isShowDetail = true;


    protected override void Start()
    {
        base.Start();
        OnStats(m_ShowStats);
    }

    //显示属性
    public override void Set(EquipmentInfo equipInfo)
    {
        base.Set(equipInfo);
        OnStats(m_ShowStats);

    }

    /// <summary>
    /// A drag starts only when a drag manager exists, the row holds an item, Panel_EquipDeck has a
    /// main card, the item is neither in bag 1 nor a fragment, and the tutorial state flag is not
    /// 1106.
    /// </summary>
    void OnHold()
    {
        if (DragManager.Instance == null)
        {
            return;
        }
        if (Equip == null)
        {
            return;
        }
        if (Panel_EquipDeck.m_MainCardInfo == null)
        {
            return;
        }
        if (Equip.Info.BagID == 1 ||  Equip.Info.IsFragment == true)
        {
            return;
        }

        if (TutorialManager.Instance.StateFlag == 1106)
            return;

        SoundManager.Instance.uiSounds.Play("UI_EquipCard", gameObject);
        // The dragged object is a new prefab instance, so the row keeps its own item in place.
        GameObject dragIcon = Instantiate(ResourceManager.Instance.EquipPrefab) as GameObject;
        dragIcon.GetComponent<EquipItem>().Set(Equip.Info);
        DragManager.Instance.SetDragObject(dragIcon);
    }

    void OnClick()
    {
        if (Equip != null && isShowDetail)
        {
            // Both fragment branches open EquipDetial1_Dlg whether or not the fragment count is
            // full, while non-fragments use EquipDetial_Dlg.
            if (Equip.Info.IsFragment == true)
            {
                if (Equip.Info.FragmentMax == Equip.Info.FragmentCount)
                {
                    PanelManagerCtrl.ShowDialog("EquipDetial1_Dlg");
                    PanelManagerCtrl.GetDialogComponent<Panel_EquipDetailManage>("EquipDetial1_Dlg").Set(Equip.Info);
                }
                else
                {
                    PanelManagerCtrl.ShowDialog("EquipDetial1_Dlg");
                    PanelManagerCtrl.GetDialogComponent<Panel_EquipDetailManage>("EquipDetial1_Dlg").Set(Equip.Info);
                }
            }
            else
            {
                PanelManagerCtrl.ShowDialog("EquipDetial_Dlg");
                PanelManagerCtrl.GetDialogComponent<Panel_EquipDetailManage>("EquipDetial_Dlg").Set(Equip.Info);
            } 
        }
    }

    void OnDrop()
    {
        if (DragManager.Instance == null)
        {
            return;
        }
        if (DragManager.Instance.dragItem == null)
        {
            return;
        }

        EquipmentInfo info = DragManager.Instance.dragItem.GetComponent<EquipItem>().Info;
        // Whatever item was dragged, the drop only clears the drag here.
        DragManager.Instance.SetDragObject(null);
    }

    void OnStats(bool show)
    {
        if (m_StatsPanel == null)
        {
            return;
        }

        // The panel is forced off while the row holds no item, but the requested value is still
        // stored for other rows.
        if (Equip != null)
        {
            m_StatsPanel.enabled = show;
        }
        else
        {
            m_StatsPanel.enabled = false;
        }

        m_ShowStats = show;

    }

    


    void CompoundEquipment(PopupEndResult Result)
    {
        // Only an OK result sends the split/compose request with the item's bag id and slot, then
        // shows the wait indicator.
        if (Result == PopupEndResult.OK)
        {
           CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.splitComposeReq((byte)Equip.Info.BagID, (uint)Equip.Info.bagSlot));
           PanelManagerCtrl.ShowWait();
        }
    }
}
