/*
 * Drives a card's skill screen, where the user selects one of the card's skills, equips it into a
 * slot, levels it up, pays to end its cooldown, or goes to the mall to buy training capacity.
 * SetCard fills the skill items from the card data, and Start wires the button clicks and
 * MenuObject events, then selects the first item. Start reads m_CardInfo through that selection,
 * so SetCard has to run first. Skill IDs are read in two parts: ID / 100 keys SkillLearnMap and
 * matches items to equipped skills, while ID % 100 below 10 gates level-up. Server replies come
 * back through MenuObject events, which rebuild the items and reselect the current skill.
 */
using UnityEngine;
using System.Collections.Generic;

public class Panel_CardSkill : MonoBehaviour
{
	[SerializeField]
	private CardItem m_Card;
	[SerializeField]
	private List<EquipSkillSlot> m_CardSkillSlot;
	[SerializeField]
	private List<SkillItem_Learn> m_Items;
	[SerializeField]
	private Transform m_SelectSprite;
	
	[SerializeField]
	private Panel_SkillInfo m_InfoPanel;
	[SerializeField]
	private XUIButton m_EquipBtn;
	[SerializeField]
	private XUIButton m_LevelUpBtn;
	[SerializeField]
	private XUIButton m_FinishBtn;
	[SerializeField]
	private NGUILabel m_HintText;
	[SerializeField]
	private NGUILabel m_TrainingNumStatusText;
	[SerializeField]
	private XUIButton m_TrainingUpgradeBtn;
	
	[SerializeField]
	private Transform m_VfxLevelUpSkill;
	
	private CardInfo m_CardInfo;
	private int m_SelectedSkillID;
	private int m_CurrentType = 1;
	/// <summary>
	/// -1 means there is no target slot, and EquipDelegate then opens the slot-choice dialog
	/// instead of sending a request.
	/// </summary>
	private int m_SelectedSlot = -1;
	
	private Vector3 m_LevelUpPos;
	/// <summary>
	/// Set on each skill click to 150 units below the selected item, and applied to the equip
	/// button by CheckEnable.
	/// </summary>
	private Vector3 m_EquipPos;
	
	private void Start()
	{
		m_LevelUpPos = m_LevelUpBtn.transform.localPosition;
		Panel_TopUI.Instance.SetBackPanel(PanelManagerCtrl.cachedPanel);
		foreach (EquipSkillSlot ess in m_CardSkillSlot)
		{
			ess.GetComponent<XUIButton>().AddClickDelegate(new NGUIEventListener.VoidDelegate(EquipSlotClickDelegate));
		}
		foreach (SkillItem_Learn tItem in m_Items)
		{
			tItem.GetComponent<XUIButton>().AddClickDelegate(new NGUIEventListener.VoidDelegate(SkillClickDelegate));
		}
		m_EquipBtn.AddClickDelegate(new NGUIEventListener.VoidDelegate(EquipDelegate));
		m_LevelUpBtn.AddClickDelegate(new NGUIEventListener.VoidDelegate(LevelUpDelegate));
		m_FinishBtn.AddClickDelegate(new NGUIEventListener.VoidDelegate(FinishDelegate));
		m_TrainingUpgradeBtn.AddClickDelegate(new NGUIEventListener.VoidDelegate(BuySlotDelegate));
		
		// Each handler added here is removed in OnDestroy, so the singleton holds no delegates
		// into a destroyed panel.
		MenuObject.Instance.onEquipCardSkill += On_EquipSkillOK;
		MenuObject.Instance.onUpdateTrainingNum += On_TrainingNumUpdate;
		MenuObject.Instance.onLevelUpSkill += On_LevelUpSkill;
		
		MenuObject.Instance.OnNoEnoughCoin += On_NoEnoughCoin;
		MenuObject.Instance.OnNoEnoughGold += On_NoEnoughGold;
		
		MenuObject.Instance.onLevelUpSkillResultFail +=onLevelUpSkillResultFail;
		// Selecting the first item fills the info panel and button states before any click.
		SkillClickDelegate(m_Items[0].gameObject);
		
		On_TrainingNumUpdate();
	}
	
	private void OnDestroy()
	{
		MenuObject.Instance.onEquipCardSkill -= On_EquipSkillOK;
		MenuObject.Instance.onUpdateTrainingNum -= On_TrainingNumUpdate;
		MenuObject.Instance.onLevelUpSkill -= On_LevelUpSkill;
		
		MenuObject.Instance.OnNoEnoughCoin -= On_NoEnoughCoin;
		MenuObject.Instance.OnNoEnoughGold -= On_NoEnoughGold;
		
		MenuObject.Instance.onLevelUpSkillResultFail -=onLevelUpSkillResultFail;
	}
	
	public void SetCard(CardInfo info)
	{
		m_CardInfo = info;
		m_Card.Set(m_CardInfo);
		
		int tIndex = 0;
		// The index into info.Data.Skill is also the index into m_Items, so m_Items needs at least
		// as many entries as the card has skill entries.
		foreach (int skillID in info.Data.Skill)
		{
			// A zero entry marks an empty skill position, and its item is hidden.
			if (skillID == 0)
			{
				m_Items[tIndex].gameObject.SetActive(false);
			}
			else
			{
				// A learned skill is found by its group (ID / 100), and the item then shows the
				// learned ID from the map, which can differ from the base ID in the card data.
				if (info.SkillLearnMap.ContainsKey(skillID / 100))
				{
					SkillLearnInfo tInfo = info.SkillLearnMap[skillID / 100];
					m_Items[tIndex].Set(tInfo.ID);
					m_Items[tIndex].SetState(tInfo);
					m_Items[tIndex].setCardInfo(info);
				}
				else
				{
					m_Items[tIndex].Set(skillID);
					m_Items[tIndex].SetEnable(false);
					// An unlearned skill is shown disabled and locked with tIndex * 5, so the item
					// at index 2 gets 10.
					m_Items[tIndex].SetLock(tIndex * 5);
				}
			}
			tIndex++;
		}
	}
	
	private void SkillClickDelegate(GameObject obj)
	{
		// The first click reveals the detail panel and hides the hint text.
		if (!m_InfoPanel.gameObject.active)
		{
			NGUITools.SetActive(m_InfoPanel.gameObject, true);
			m_HintText.enabled = false;
		}
		SkillItem tItem = obj.GetComponent<SkillItem>();
		m_InfoPanel.ShowDetail(tItem.SkillID, m_CardInfo);
		
		m_SelectedSkillID = tItem.SkillID;
		
		// The +2 on z moves the selection marker along the depth axis relative to the clicked
		// item.
		m_SelectSprite.localPosition = obj.transform.localPosition + new Vector3(0,0,2);
		
		// For an item at (100, 50, 0), the equip button goes to (100, -100, -8).
		m_EquipPos = obj.transform.localPosition + Vector3.down * 150f;
		m_EquipPos.z = -8;
		
		CheckEnable();
	}
	
	/// <summary>
	/// A click records the slot, and if the slot holds a skill it selects the item with that exact
	/// ID. That selection runs CheckEnable, which recomputes m_SelectedSlot from the card's skills.
	/// </summary>
	private void EquipSlotClickDelegate(GameObject obj)
	{
		EquipSkillSlot tESS = obj.GetComponent<EquipSkillSlot>();
		m_SelectedSlot = tESS.SlotID;
		
		if (tESS.SkillID > 0)
		{
			foreach (SkillItem_Learn tItem in m_Items)
			{
				if (tItem.SkillID == tESS.SkillID)
				{
					SkillClickDelegate(tItem.gameObject);
					return;
				}
			}
		}
	}
	
	private void EquipDelegate(GameObject obj)
	{
		// With a known slot the request goes straight to the server, and the reply arrives through
		// onEquipCardSkill. Otherwise a dialog lets the user pick the slot.
		if (m_SelectedSlot != -1)
		{
			CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.EquipCardSkill((byte)m_CardInfo.BagID, (uint)m_CardInfo.bagSlot, (uint)m_SelectedSlot, m_SelectedSkillID));
			PanelManagerCtrl.ShowWait();
		}
		else
		{
			PanelManagerCtrl.ShowDialog("EquipSkill_Dlg");
			PanelManagerCtrl.GetDialogComponent<Panel_EquipSkill>("EquipSkill_Dlg").SetCard(m_CardInfo, m_SelectedSkillID);
		}
	}
	
	private void LevelUpDelegate(GameObject obj)
	{
		PanelManagerCtrl.ShowDialog("LevelUpSkill_Dlg");
		PanelManagerCtrl.GetDialogComponent<Panel_SkillLevelUp>("LevelUpSkill_Dlg").Set(m_CardInfo, m_SelectedSkillID);
	}
	
	private void FinishDelegate(GameObject obj)
	{
		// The remaining cooldown is truncated to whole minutes (90.5 becomes 90) before the cost
		// lookup. The map lookup needs the selected skill to be learned, and CheckEnable shows
		// this button only for a learned skill in cooldown.
		int cost = DataManager.Instance.CooldownCostData.GetCost(CooldownType.Skill, (int)SyncTime.GetLeftTime(m_CardInfo.SkillLearnMap[m_SelectedSkillID / 100].Cooldown).TotalMinutes);
		PanelManagerCtrl.ShowConfirm(string.Format(StringLoc.Loc("cFinishSkillTraining"), cost) , new PopUpEndEvent(On_FinishPopupDelegate));
	}
	
	private void On_FinishPopupDelegate(PopupEndResult res)
	{
		if (res == PopupEndResult.OK)
		{
			// A second, waiting confirmation must also return OK before the speed-up request is
			// sent.
			PanelManagerCtrl.ShowWaitingConfirm(StringLoc.Loc("cFinishedSkill"), 5, new PopUpEndEvent(On_FinishPopupDelegateFunction));
		}
	}
	
	private void On_FinishPopupDelegateFunction(PopupEndResult res)
	{
		if (res == PopupEndResult.OK)
		{
			CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.SpeedUpSkillCooldown((byte)m_CardInfo.BagID, (uint)m_CardInfo.bagSlot, m_SelectedSkillID, new ESkillSpeedUpType(0)));
			PanelManagerCtrl.ShowWait();
		}
	}
	
	private void BuySlotDelegate(GameObject obj)
	{
		// Opens the same mall tab as the training-full dialog.
		PanelManagerCtrl.BringIn("Mall_Panel", SwitchType.Move);
		PanelManagerCtrl.GetPanelComponent<Panel_Mall>("Mall_Panel").SetTab(4);
		Panel_TopUI.Instance.SetTab(7);
	}
	
	private void On_EquipSkillOK()
	{
		// The card is reloaded from the bag or the deck by its slot, so the view reflects the
		// equip result before it is rebuilt.
		if (m_CardInfo.BagID == (int)EBagType.EBT_CARD)
		{
			m_CardInfo = PlayerInfomation.Instance.BagData[m_CardInfo.bagSlot];
		}
		else if (m_CardInfo.BagID == (int)EBagType.EBT_EQUIP)
		{
			m_CardInfo = PlayerInfomation.Instance.DeckData[m_CardInfo.bagSlot];
		}
		SetCard(m_CardInfo);
		LogManager.Log_Error("On_EquipCardSkill:" + m_SelectedSkillID);
		// Reselection matches by group (ID / 100), because SetCard may now show a different
		// learned ID for the same skill.
		if (m_SelectedSkillID > 0)
		{
			foreach (SkillItem_Learn tItem in m_Items)
			{
				if (tItem.SkillID / 100 == m_SelectedSkillID / 100)
				{
					SkillClickDelegate(tItem.gameObject);
					break;
				}
			}
		}
	}
	
	private void On_TrainingNumUpdate()
	{
		// For example, 3 used of 5 shows "3/5".
		m_TrainingNumStatusText.text = string.Format("{0}/{1}", PlayerInfomation.Instance.SkillTrainingNum, PlayerInfomation.Instance.SkillTrainingMax);
	}
	
	/// <summary>
	/// Sets the visibility of the level-up, finish and equip buttons and picks the target slot. For
	/// ID 1203, the group is 12 and 3 &lt; 10, so a learned skill shows level-up, or finish while
	/// in cooldown. For ID 1210 neither button shows.
	/// </summary>
	private void CheckEnable()
	{
		if (m_SelectedSkillID == 0)
		{
			return;
		}
		SkillData tData = DataManager.Instance.SkillData[m_SelectedSkillID];
		bool tLevelUpEnable = false;
		bool tCooldown = false;
		
		if (m_SelectedSkillID % 100 < 10 && m_CardInfo.SkillLearnMap.ContainsKey(m_SelectedSkillID/100))
		{
			if (m_CardInfo.SkillLearnMap[m_SelectedSkillID / 100].IsInCoolDown)
			{
				tCooldown = true;
			}
			else
			{
				tLevelUpEnable = true;
			}
		}
		
		m_LevelUpBtn.gameObject.SetActive(tLevelUpEnable);
		m_FinishBtn.gameObject.SetActive(tCooldown);
		
		// Equip is offered only for a learned skill, at the position computed on the skill click.
		if (m_CardInfo.SkillLearnMap.ContainsKey(m_SelectedSkillID/100))
		{
			m_EquipBtn.gameObject.SetActive(true);
			m_EquipBtn.transform.localPosition = m_EquipPos;
		}
		else
		{
			m_EquipBtn.gameObject.SetActive(false);
		}
		
		// Scans the first three skill entries. If the selected group is already equipped, that
		// slot is chosen and equip is hidden. Otherwise the last empty slot wins, so {0, 501, 0}
		// gives slot 2, and -1 remains when none is empty.
		m_SelectedSlot = -1;
		for (int i = 0; i < 3; i++)
		{
			if (m_CardInfo.Skill[i] / 100 == m_SelectedSkillID / 100)
			{
				m_SelectedSlot = i;
				m_EquipBtn.gameObject.SetActive(false);
				break;
			}
			if (m_CardInfo.Skill[i] == 0)
			{
				m_SelectedSlot = i;
			}
		}
	}
	
	/// <summary>
	/// Plays the level-up effect for the skill named by the server. _idx is taken from the incoming
	/// ID before that ID is replaced by the displayed item's ID in the same group.
	/// </summary>
	private void On_LevelUpSkill(int tSkillID)
	{
		bool tLevelUpEnable = false;
		bool tCooldown = false;
		{
			int _idx = tSkillID % 100;
			foreach (SkillItem_Learn tItem in m_Items)
			{
				if (tItem.SkillID / 100 == tSkillID / 100)
				{
					tSkillID = tItem.SkillID;
					break;
				}
			}
			if (_idx < 10 && m_CardInfo.SkillLearnMap.ContainsKey(tSkillID / 100))
			{
				if (m_CardInfo.SkillLearnMap[tSkillID / 100].IsInCoolDown)
				{
					tCooldown = true;
				}
				else
				{
					tLevelUpEnable = true;
				}
			}
		}
		
		if (tLevelUpEnable && !tCooldown)
		{
			Transform tTF = (Instantiate(m_VfxLevelUpSkill) as Transform);
			Transform tP = this.transform;
			// The effect goes under the item with the exact matching ID, or under the panel when
			// no item matches, and it takes that parent's layer.
			for (int i = 0, imax = m_Items.Count; i < imax; i++)
			{
				if (m_Items[i].SkillID == tSkillID)
				{
					tP = m_Items[i].transform;
				}
			}
			tTF.parent = tP;
			tTF.localPosition = new Vector3(0,0, - 15);
			tTF.localScale = Vector3.one;
			tTF.gameObject.layer = tP.gameObject.layer;
		}
	}
	
	private void On_NoEnoughCoin()
	{
		// Any open Popup_Dlg is closed first, so the localized coin error replaces it. OK leads to
		// mall tab 2.
		EServerErrorType tet = new EServerErrorType(36);
		PanelManagerCtrl.DestroyDialog("Popup_Dlg");
		PanelManagerCtrl.ShowConfirm(EServerErrorTypeLoc.GetLocalizedString(tet), StringLoc.Loc("tGetMoneyCoin"), StringLoc.Loc("OK"),new PopUpEndEvent(onLessCoinPopupOpenMall));
	}
	
	private void On_NoEnoughGold()
	{
		// Same flow as the coin case, but OK leads to the charge panel.
		EServerErrorType tet = new EServerErrorType(37);
		PanelManagerCtrl.DestroyDialog("Popup_Dlg");
		PanelManagerCtrl.ShowConfirm(EServerErrorTypeLoc.GetLocalizedString(tet), StringLoc.Loc("tGetMoneyGold"), StringLoc.Loc("OK"), new PopUpEndEvent(onLessGoldPopupOpenCharge));
	}
	
	private void onLessCoinPopupOpenMall(PopupEndResult res)
	{
		if (res == PopupEndResult.OK)
		{
			PanelManagerCtrl.BringIn("Mall_Panel", SwitchType.Move);
			PanelManagerCtrl.GetPanelComponent<Panel_Mall>("Mall_Panel").SetTab(2);
			Panel_TopUI.Instance.SetTab(7);
		}
	}
	
	private void onLessGoldPopupOpenCharge(PopupEndResult res)
	{
		if (res == PopupEndResult.OK)
		{
			PanelManagerCtrl.BringIn("Charge_Panel", SwitchType.Move);
			Panel_TopUI.Instance.SetTab(7);
		}
	}
	
	private void onLevelUpSkillResultFail(EServerErrorType result)
	{
		int code = result.Get();
		// Code 112 has its localized text formatted with SkillTrainingMax and offers the mall. Any
		// other code shows a plain popup.
		if (code == 112)
		{
			PanelManagerCtrl.ShowConfirm(string.Format(EServerErrorTypeLoc.GetLocalizedString(result), PlayerInfomation.Instance.SkillTrainingMax),
			                             StringLoc.Loc("tGotoMall1"),
			                             StringLoc.Loc("Cancel"),
			                             new PopUpEndEvent(SkillTrainingFull));
		}
		else
		{
			PanelManagerCtrl.ShowPopup(EServerErrorTypeLoc.GetLocalizedString(result), null);
		}
	}
	
	private void SkillTrainingFull(PopupEndResult result)
	{
		if (result == PopupEndResult.OK)
		{
			PanelManagerCtrl.BringIn("Mall_Panel", SwitchType.Move);
			PanelManagerCtrl.GetPanelComponent<Panel_Mall>("Mall_Panel").SetTab(4);
			Panel_TopUI.Instance.SetTab(7);
		}
	}
}
