using UnityEngine;
using System;

public class DeckItem_SelectPVP:DeckItem_Select
{
	[SerializeField] XUIButton m_ActivateBtn;
	[SerializeField] NGUILabel m_CoolDownTimeText;
	[SerializeField] GameObject m_InCoolDownGroup;
	
	bool m_IsCoolDown = false;
	
	
	protected override void Start()
    {
        base.Start();
		
		MenuObject.Instance.onSkipPVPCooldown += On_SkipCooldown;
    }
	
    protected override void OnDestroy()
    {
        base.OnDestroy();
		
		MenuObject.Instance.onSkipPVPCooldown -= On_SkipCooldown;
    }

    void Update()
	{
		if(m_IsCoolDown)
		{
			TimeSpan cooldown = SyncTime.GetLeftTime(Card.Info.Attribute[(int)ECardAttribute.ECDA_PVPWaitTime]);
			if(cooldown.TotalSeconds <= 0)
			{
				m_IsCoolDown = false;
				m_InCoolDownGroup.SetActive(false);
				return;
			}
			
			if(cooldown.TotalHours >= 1)
			{
				m_CoolDownTimeText.text = string.Format(StringLoc.Loc("fPlayerCooldown1"), cooldown.Hours);
			}
			else
			{
				m_CoolDownTimeText.text = string.Format(StringLoc.Loc("fPlayerCooldownM1"), cooldown.Minutes, cooldown.Seconds);	
			}
		}
	}
	
	public override bool CanSelect()
	{
		if(m_IsCoolDown)
		{
			DoActivate();
			return false;
		}
		
		return true;
    }

    public override void Set(CardInfo cardInfo)
    {
        base.Set(cardInfo);

		m_IsCoolDown = !cardInfo.PVPValid;
		
		if(!m_IsCoolDown)
		{
			m_InCoolDownGroup.SetActive(false);
		}
		else
		{
			m_InCoolDownGroup.SetActive(true);
			TimeSpan cooldown = SyncTime.GetLeftTime(cardInfo.Attribute[(int)ECardAttribute.ECDA_PVPWaitTime]);
			if(cooldown.TotalHours >= 1)
			{
				m_CoolDownTimeText.text = string.Format(StringLoc.Loc("fPlayerCooldown"), cooldown.Hours);
			}
			else
			{
				m_CoolDownTimeText.text = string.Format(StringLoc.Loc("fPlayerCooldownM"), cooldown.Minutes, cooldown.Seconds);	
			}
		}
    }
	
	void ActivateDelegate(GameObject obj)
	{
		if(m_IsCoolDown)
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
	
	void On_SkipCooldown()
	{
		if(!m_IsCoolDown)
			return;
		
		if(Card.Info.BagID == (int)EBagType.EBT_DeckCard)
		{
		    Set( PlayerInfomation.Instance.DeckData[Card.Info.bagSlot] );
		}
		else
		{
		    Set( PlayerInfomation.Instance.BagData[Card.Info.bagSlot] );
		}
	}
}
