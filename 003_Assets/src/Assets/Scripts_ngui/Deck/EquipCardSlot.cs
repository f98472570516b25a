/*
 * Deck slot at index m_SlotIdx that takes dropped cards by asking the server to swap bag items,
 * lets its own card be dragged out by holding it, and toggles a stats panel through a static flag
 * shared by all slots.
 */
using UnityEngine;

public class EquipCardSlot : DropSlot {
	
	[SerializeField] NGUIPanel m_StatsPanel;
	[SerializeField] int m_SlotIdx;
	
	static bool m_ShowStats = false;
	
	void OnClick()
	{
		if(Card != null)
		{
			m_CardHolder.OnClick();
		}
	}

    public override void Set (CardInfo info)
    {
        base.Set (info);
        m_StatsPanel.GetComponent<CardStats>().Set(Card.Info);
		OnStats(m_ShowStats);
    }	
    
	public void Show()
	{
	    if (Card != null)
	    {
	        Card.ShowOperabilityIcon();
        }
	}

    public override void MakeEmpty ()
    {
        base.MakeEmpty ();
		m_StatsPanel.enabled = false;
    }

	void OnDrop(GameObject obj)
	{
		if(DragManager.Instance == null)
			return;
		
		if(DragManager.Instance.dragItem == null)
			return;
		
		CardInfo info = DragManager.Instance.dragItem.GetComponent<CardItem>().Info;
		
		// Sends a swap from the dragged card's bag and slot to this deck slot; nothing here
		// changes the slot's contents directly.
		CS_Main.Instance.g_commModule.SendMessageByGameProtocol(
				ProtocolGame_SendRequest.SwapItem((byte)info.BagID, (uint)info.bagSlot, (int)EBagType.EBT_DeckCard, (uint)m_SlotIdx));
		
		DragManager.Instance.SetDragObject(null);
	}
	
	void OnHold()
	{
		if(DragManager.Instance == null)
			return;
		
		// Dragging out is blocked while the tutorial is in its Deck state.
		if(TutorialManager.Instance.StateFlag == (int)TutorialState.Deck)
			return;
			
		if(Card != null)
		{
			// A new card copy becomes the drag object, so the slot's own card stays in place.
			GameObject item = Instantiate(ResourceManager.Instance.CardPrefab) as GameObject;
			item.GetComponent<CardItem>().Set( Card.Info );
	
			DragManager.Instance.SetDragObject(item);
			
			SoundManager.Instance.uiSounds.Play("UI_EquipCard", gameObject);
		}
	}
	
	void OnStats(bool show)
	{
		if(Card != null)
		{
			m_StatsPanel.enabled = show;
		}
		
		m_ShowStats = show;
	}
}
