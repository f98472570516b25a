using UnityEngine;

public class EquipEqiuipmentSlot : DropEquipmentSlot {
	
	[SerializeField] NGUIPanel m_StatsPanel;
	[SerializeField] GameObject m_UpgradeIcon;
	[SerializeField] int m_SlotIdx;
	
	int PutSlot;
	static bool m_ShowStats = false;
	int SwapSlot;
	
	void OnClick()
	{
		if(Equipment != null)
		{
			m_EquipHolder.OnClick();
		}
	}
	
	public override void Set(EquipmentInfo info)
	{
		base.Set(info);
		m_StatsPanel.GetComponent<EquipmentStats>().Set(Equipment.Info);
		ShowUpgradeIcon();
		OnStats(m_ShowStats);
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
		
		if(Panel_EquipDeck.m_MainCardInfo == null)
			return;
		
		if(Panel_EquipDeck.m_MainCardInfo == null)
			return;
		EquipmentInfo info = DragManager.Instance.dragItem.GetComponent<EquipItem>().Info;
		
		SwapSlot  = info.bagSlot;
		
		DragManager.Instance.SetDragObject(null);
	    
		PutSlot = m_SlotIdx;
		EquipmentData data = DataManager.Instance.EquipmentData[info.ID];
		if(data.EquipType == 1)
	    {
	        PutSlot = (int)(EEquipmentPart.EEP_Weapon);
	    }
	    else if(data.EquipType == 3)
	    {
	        PutSlot = (int)(EEquipmentPart.EEP_BonusHorse);
	    }
	    else if(data.EquipType == 4)
	    {
	        if(!Panel_EquipDeck.m_MainCardInfo.Equipments.ContainsKey((int)(EEquipmentPart.EEP_Bonus)))
	            PutSlot = (int)(EEquipmentPart.EEP_Bonus);
	        else if(!Panel_EquipDeck.m_MainCardInfo.Equipments.ContainsKey((int)(EEquipmentPart.EEP_Bonus2)))
	            PutSlot = (int)(EEquipmentPart.EEP_Bonus2);
	    }
		else if(data.EquipType == 2)
		{
			PutSlot = (int)(EEquipmentPart.EEP_Head);
		}
	    
		if(data.JobType != Panel_EquipDeck.m_MainCardInfo.Data.JobType)
		{
			PanelManagerCtrl.ShowPopup(StringLoc.Loc("tNotMatchJob"));
			return;
		}
		
	    if( Panel_EquipDeck.m_MainCardInfo.Equipments.ContainsKey(PutSlot) )
	    {
	    	PanelManagerCtrl.ShowConfirm(StringLoc.Loc("tOverrideEquip"), BoundEquip);
	    }
	    else
	    {
	    	PanelManagerCtrl.ShowConfirm(StringLoc.Loc("tBoundEquip"), BoundEquip);
	    }
	}
	
	void BoundEquip(PopupEndResult result)
	{
		if(result == PopupEndResult.OK)
		{
			PanelManagerCtrl.ShowWait();
		    Debug.LogError(PutSlot+"SwapSlot:"+SwapSlot);
			CS_Main.Instance.g_commModule.SendMessageByGameProtocol(
					ProtocolGame_SendRequest.PutOnEquip((byte)Panel_EquipDeck.m_MainCardInfo.BagID, (uint)Panel_EquipDeck.m_MainCardInfo.bagSlot, new EEquipmentPart(PutSlot), SwapSlot ));
		}
	}
	
	void OnHold()
	{
		if(DragManager.Instance == null)
			return;
		
		if(TutorialManager.Instance.StateFlag == (int)EGameStateFlag.EGSF_CardDeck)
			return;
	}
	
	void OnStats(bool show)
	{
		if(Equipment != null)
		{
			m_StatsPanel.enabled = show;
		}
		
		m_ShowStats = show;
	}
	
	void ShowUpgradeIcon()
	{
		if(Equipment != null)
		{
			if(m_UpgradeIcon != null)
			{
				NGUITools.SetActive(m_UpgradeIcon, false);
				if(Equipment.Info.CanUpgrade)
				{
					NGUITools.SetActive(m_UpgradeIcon, true);
				}
			}
		}
	}
}
