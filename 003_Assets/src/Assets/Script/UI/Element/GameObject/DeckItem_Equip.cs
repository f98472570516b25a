/*
 * Card row that adds drag, click and drop behaviour plus a stats panel whose visibility flag is
 * shared by every instance. Set fills the CardStats on the stats panel before reapplying that
 * flag. Holding drags a copy of the card, clicking picks a detail dialog by job type, and dropping
 * a card from bag 1 sends a swap request.
 */
using UnityEngine;

public class DeckItem_Equip : DeckItem
{
    [SerializeField]
    private NGUIPanel m_StatsPanel;
    private static bool m_ShowStats = false;
    public bool isShowDetail = true;

	protected override void Start ()
    {
        base.Start();
        OnStats(m_ShowStats);
	}

    //显示属性
    public override void Set(CardInfo cardInfo)
    {
        base.Set(cardInfo);
        // This class reads m_StatsPanel without a null check here and in OnStats, so it must be
        // assigned in the inspector.
        m_StatsPanel.GetComponent<CardStats>().Set(cardInfo);
        OnStats(m_ShowStats);

    }

    void OnHold()
    {
        if (DragManager.Instance == null)
        {
            return;
        }
        if (Card == null)
        {
            return;
        }

        //武将卡牌已装配后
        if (Card.Info.BagID == 1)
        {
            return;
        }
        if (TutorialManager.Instance.StateFlag == 1106)
            return;
        SoundManager.Instance.uiSounds.Play("UI_EquipCard", gameObject);
        // A new card instance is dragged, so the row's own card stays in place.
        GameObject dragIcon = Instantiate(ResourceManager.Instance.CardPrefab) as GameObject;
        dragIcon.GetComponent<CardItem>().Set(Card.Info);
        DragManager.Instance.SetDragObject(dragIcon);
    }

    void OnClick()
    {
        if (Card != null && isShowDetail)
        {
            // Job type 3 opens CardDetail_Dlg with ShowFind, types 4 to 6 open it with
            // ShowJokeType, and any other type opens CardDetailManage_Dlg.
            if (Card.Info.Data.JobType == 3)
            {
                PanelManagerCtrl.ShowDialog("CardDetail_Dlg");
                PanelManagerCtrl.GetDialogComponent<Panel_CardDetail>("CardDetail_Dlg").Set(Card.Info);
                PanelManagerCtrl.GetDialogComponent<Panel_CardDetailManage>("CardDetail_Dlg").ShowFind();
            }
            else if (Card.Info.Data.JobType == 4 || Card.Info.Data.JobType == 5 || Card.Info.Data.JobType == 6)
            {
                PanelManagerCtrl.ShowDialog("CardDetail_Dlg");
                PanelManagerCtrl.GetDialogComponent<Panel_CardDetail>("CardDetail_Dlg").Set(Card.Info);
                PanelManagerCtrl.GetDialogComponent<Panel_CardDetailManage>("CardDetail_Dlg").ShowJokeType();
            }
            else
            {
                PanelManagerCtrl.ShowDialog("CardDetailManage_Dlg");
                PanelManagerCtrl.GetDialogComponent<Panel_CardDetail>("CardDetailManage_Dlg").Set(Card.Info);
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

        CardInfo info = DragManager.Instance.dragItem.GetComponent<CardItem>().Info;
        // Only a dropped card from bag 1 sends a swap, from bag 1 at its slot to bag 2 with slot
        // 65535; any other card is just released.
        if (info.BagID == 1)
        {
            CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.SwapItem(1, (uint)info.bagSlot, 2, 65535));
        }
        DragManager.Instance.SetDragObject(null);
    }

    void OnStats(bool show)
    {
        if (Card != null)
        {
            m_StatsPanel.enabled = show;
        }
        else
        {
            m_StatsPanel.enabled = false;
        }

        m_ShowStats = show;

    }
}
