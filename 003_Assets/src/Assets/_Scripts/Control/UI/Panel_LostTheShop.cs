/*
 * Start subscribes to the MenuObject shop events and asks for the list. Each list answer rebuilds
 * every slot, while buy and unlock answers only update the slots already shown. MAXTYPE fixes the
 * slot count at one per type from 1 to 10, each filled by a listed item or left locked. OnDestroy
 * removes the same handlers, since MenuObject.Instance would otherwise keep calling into the
 * destroyed panel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

// The Lost Island honor shop (LostTheShop_Panel), run as the arena shop (Panel_AreanShop) runs its own: the server's shop list,
// sold-out state bits, refresh and unlock; types with no item get a locked slot.
public class Panel_LostTheShop : MonoBehaviour
{
	[SerializeField] NGUILabel m_Money;
	[SerializeField] NGUILabel m_RefreshMoney;
	[SerializeField] XUIButton m_RefreshBtn;
	[SerializeField] NGUILabel m_RefreshTime;
	[SerializeField] NGUIGrid m_Grid;
	[SerializeField] StoreLostItem m_Prefab;

	/// <summary>
	/// The state bits of the last list answer, held static and overwritten by every list answer.
	/// </summary>
	public static int State;

	const int MAXTYPE = 10;
	/// <summary>
	/// Unix seconds at which the list next refreshes, as the server sends it; Update counts down to
	/// it.
	/// </summary>
	long m_freshTime;
	List<StoreLostItem> ItemList = new List<StoreLostItem>();

	void Start()
	{
		Panel_TopUI.Instance.SetBackPanel("HomeLostIsland_Panel");
		m_RefreshBtn.AddClickDelegate(RefreshDelegate);
		MenuObject.Instance.onRequestLostShopResult += On_RequestLostShopResult;
		MenuObject.Instance.onBuyLostShopItemResult += onBuyLostShopItemResult;
		MenuObject.Instance.onUnlockLostShopResult += onUnlockLostShopResult;
		MenuObject.Instance.onUpdateHonor += onUpdateHonor;
		MenuObject.Instance.OnNoEnoughGold += On_NoEnoughGold;
		// The wait shown here, and the one shown by the refresh button, is hidden in this panel
		// only by On_RequestLostShopResult.
		CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.RequestLostShop());
		PanelManagerCtrl.ShowWait();
	}

	void OnDestroy()
	{
		MenuObject.Instance.onRequestLostShopResult -= On_RequestLostShopResult;
		MenuObject.Instance.onBuyLostShopItemResult -= onBuyLostShopItemResult;
		MenuObject.Instance.onUnlockLostShopResult -= onUnlockLostShopResult;
		MenuObject.Instance.onUpdateHonor -= onUpdateHonor;
		MenuObject.Instance.OnNoEnoughGold -= On_NoEnoughGold;
	}

	void On_NoEnoughGold()
	{
		PanelManagerCtrl.DestroyDialog("Popup_Dlg");
		PanelManagerCtrl.ShowConfirm(EServerErrorTypeLoc.GetLocalizedString(new EServerErrorType(37)), StringLoc.Loc("tGetMoneyGold"), StringLoc.Loc("OK"), onLessGoldPopupOpenCharge);
	}

	/// <summary>
	/// Only OK leads on: it opens the charge panel and selects the mall tab of the top bar.
	/// </summary>
	void onLessGoldPopupOpenCharge(PopupEndResult res)
	{
		if (res == PopupEndResult.OK)
		{
			PanelManagerCtrl.BringIn("Charge_Panel", SwitchType.Move);
			Panel_TopUI.Instance.SetTab((int)GameEnum.TopMenu.Mall);
		}
	}

	void Update()
	{
		TimeSpan left = SyncTime.GetLeftTime(m_freshTime);
		// Hours are total hours, not capped at 24, so 26 hours left shows 26:00:00; a time already
		// reached shows 00:00:00.
		m_RefreshTime.text = left.TotalSeconds > 0 ? string.Format("{0:00}:{1:00}:{2:00}", (int)left.TotalHours, left.Minutes, left.Seconds) : "00:00:00";
	}

	void onUpdateHonor()
	{
		m_Money.text = PlayerInfomation.Instance.LostHonor.ToString();
	}

	void onBuyLostShopItemResult()
	{
		foreach (StoreLostItem item in ItemList)
			item.UpdateBuyState();
	}

	/// <summary>
	/// index is a LostShopData key; the slot whose position index equals that entry's Type is set
	/// to it.
	/// </summary>
	void onUnlockLostShopResult(int index)
	{
		foreach (StoreLostItem item in ItemList)
		{
			if (item.GetPositionIndex() == DataManager.Instance.LostShopData[index].Type)
				item.Set(index);
		}
		m_Grid.Reposition();
	}

	void RefreshDelegate(GameObject obj)
	{
		PanelManagerCtrl.ShowWait();
		CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.RefreshLostShop());
	}

	void On_RequestLostShopResult(vectorInt shoplist, int honor, ulong state, int refreshGold, int unlock, ulong freshTime)
	{
		PanelManagerCtrl.HideWait();
		// A refresh price of 0 disables the button and blanks its price.
		m_RefreshBtn.isEnabled = refreshGold != 0;
		m_RefreshMoney.text = refreshGold == 0 ? string.Empty : refreshGold + GameEnum.GetMoneyType(2);
		m_freshTime = (long)freshTime;
		PlayerInfomation.Instance.LostHonor = honor;
		State = (int)state;
		onUpdateHonor();

		// The list is rebuilt from nothing on each answer, so a refresh replaces every slot.
		foreach (StoreLostItem item in ItemList)
			Destroy(item.gameObject);
		ItemList.Clear();
		List<int> emptyTypes = new List<int>();
		for (int type = 1; type <= MAXTYPE; type++)
			emptyTypes.Add(type);
		foreach (int id in shoplist)
		{
			CreateItem().Set(id);
			// Removing each listed item's type leaves only the types with no item. With items of
			// types 1 and 3, types 2 and 4 to 10 get locked slots, ten slots in all. Remove drops
			// one entry, so a second item of the same type removes nothing.
			emptyTypes.Remove(DataManager.Instance.LostShopData[id].Type);
		}
		foreach (int type in emptyTypes)
			CreateItem().SetIndex(type);
		m_Grid.Reposition();
	}

	StoreLostItem CreateItem()
	{
		StoreLostItem item = NGUITools.AddChild(m_Grid.gameObject, m_Prefab.gameObject).GetComponent<StoreLostItem>();
		ItemList.Add(item);
		return item;
	}
}
