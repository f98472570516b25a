using UnityEngine;
using System;

public class DeckItem_LostIslandPVP:DeckItem_Select
{
    [SerializeField] XUIButton m_ActivateBtn;
	[SerializeField] GameObject m_InDeahGroup;
	
	bool m_IsDead = false;
	
	
	protected override void Start()
    {
        base.Start();
    }
	
    protected override void OnDestroy()
    {
        base.OnDestroy();
    }

    public override bool CanSelect()
    {
		if(m_IsDead)
		{
			return false;
		}
		
		return true;
    }

    public override void Set(CardInfo cardInfo)
    {
        base.Set(cardInfo);

		m_IsDead = !cardInfo.LostIslandValid;
		
		if(!m_IsDead)
		{
			m_InDeahGroup.SetActive(false);
		}
		else
		{
			m_InDeahGroup.SetActive(true);
		}
    }
	
	void ActivateDelegate(GameObject obj)
	{
		if(m_IsDead)
		{
			m_ActivateBtn.PreClickValid = false;
		}
		
		DoActivate();
	}

	void DoActivate()
	{
        int leftminute = (int)(SyncTime.GetLeftTime(Card.Info.Attribute[(int)ECardAttribute.ECDA_PVPWaitTime]).TotalMinutes);
		
		int flag = 0;
		
		if(PlayerInfomation.Instance.VIPLevel > 0)
		    flag = leftminute;
		
        if (flag >= 0)
		{
		    PanelManagerCtrl.ShowConfirm(string.Format(StringLoc.Loc("cSkipPVPCooldown"), DataManager.Instance.CooldownCostData.GetCost(CooldownType.PVP, leftminute)), On_CooldownPopupEnd );
		}
		else
		{
		    PanelManagerCtrl.ShowConfirm(string.Format(StringLoc.Loc("cSkipPVPCooldown"), 0), On_CooldownPopupEnd );
		}
	}

    void On_CooldownPopupEnd(PopupEndResult res)
	{
		if(res == PopupEndResult.OK)
		{	
			CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.SpeedUpCardPvPCooldown((byte)Card.Info.BagID, (uint)Card.Info.bagSlot));
			    
			PanelManagerCtrl.ShowWait();
		}
	}
}
