/*
 * Dialog for using or buying one consumable item chosen by Set. It shows the item's name, count
 * and a usage hint, and enables Use only while the player owns at least one. Use sends a request
 * to the server and waits for MenuObject's use-confirmation event before closing. MenuObject's
 * bag-update event keeps the count current. The dialog closes with a shrink animation from its
 * Close button or from MenuObject's close-panel event. The subscriptions made in Start are removed
 * in OnDestroy.
 */
using UnityEngine;

public class Panel_EnergyAdd : MonoBehaviour {
	
	[SerializeField]
	private NGUILabel m_TitleText;		// 标题字符
	[SerializeField]
	private NGUILabel m_UseInfoText;	// 物品的使用信息
	
	[SerializeField]
	private XUIButton m_UseBtn;		// 使用按钮
	[SerializeField]
	private XUIButton m_BuyBtn;		// 购买按钮
	[SerializeField]
	private XUIButton m_CloseBtn;	   // 关闭按钮
	[SerializeField]
	private BagItem m_Item;		// 物品box

	[SerializeField]
	private NGUIPanel m_Panel;      // 面板

	private int 	 m_buyID;
	private int      currentEnergy;

	void Start () {
		MenuObject.Instance.onBagUpdate+= On_BagUpdate;
		MenuObject.Instance.onClosePanel+= On_ClosePanel;
		MenuObject.Instance.onUseItemOK +=On_UseItemOK;
		
		m_UseBtn.AddClickDelegate(UseDelegate);
		m_BuyBtn.AddClickDelegate(BuyDelegate);
		m_CloseBtn.AddClickDelegate(CloseDelegate);
		
	}
	
	void OnDestroy()
	{
		MenuObject.Instance.onBagUpdate-= On_BagUpdate;
		MenuObject.Instance.onUseItemOK-=On_UseItemOK;
		MenuObject.Instance.onClosePanel -= On_ClosePanel;
	}
	
	private void UseDelegate(GameObject obj)
	{
		// For this item a VIP-based limit applies. Once the use count reaches the player's VIP
		// allowance, the dialog closes and the over-limit notice is shown instead of a request
		// being sent.
		if(m_buyID == GameEnum.AddPVPNumItemID)
		{
			if(PlayerInfomation.Instance.useScrollNum >= Panel_TopUI.Instance.GetCurrentVIPNumber(VIPType.BattleScroll))
			{
				PanelManagerCtrl.DestroyDialog("EnergyAdd_Dlg");
				
				Panel_TopUI.Instance.OverVip(VIPType.BattleScroll);
				return;
			}
		}
		
		currentEnergy = PlayerInfomation.Instance.Energy;
			
		// Bag 3 and the value BankBagData.Get returns for this item identify what to use. The wait
		// indicator stays up until On_UseItemOK hides it.
		CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.UseItem(3,(uint)PlayerInfomation.Instance.BankBagData.Get(m_buyID)));

		PanelManagerCtrl.ShowWait();
		
		// 请求使用物品
	}
	
	// 购买界面
	private void BuyDelegate(GameObject obj)
	{
		PanelManagerCtrl.ShowDialog("Buy_Dlg");
		PanelManagerCtrl.GetDialogComponent<Panel_Buy>("Buy_Dlg").Set(m_buyID);
	}
	
	private void CloseDelegate(GameObject obj)
	{
		LogManager.Log_Debug("close Panel");
		// Scales the panel to zero over 0.2 seconds; the dialog is destroyed only when the tween
		// finishes.
		TweenScale te = TweenScale.Begin(m_Panel.gameObject,0.2f,new Vector3(0,0,0));
		te.onFinished+= closePanel;
	}
	
	void closePanel(NGUITweener tween)
	{
		// Clears the tween's finish handler before destroying the dialog, so the handler does not
		// stay attached to the tween.
		tween.onFinished = null;
		PanelManagerCtrl.DestroyDialog("EnergyAdd_Dlg");
	}
	
	public void Set(int fId)
	{
		m_buyID = fId;
		int num = PlayerInfomation.Instance.BankBagData.GetNum(fId);
		// A count of zero disables the Use button.
		UpdateUseState(num == 0);
		m_Item.Set(m_buyID,num);
		
		// 血瓶
		m_TitleText.text = string.Format(StringLoc.Loc("tEnergyAdd_Title"),DataManager.Instance.ItemData[fId].Name);

		// Three specific item ids get a hint built from the same localized template with a fixed
		// number. Any other id leaves the hint label unchanged.
		if(30001 == fId)
		{
			m_UseInfoText.text = string.Format(StringLoc.Loc("tEnergyAdd_Tipsinfo"),DataManager.Instance.ItemData[fId].Name,50);
		}else if(70003 == fId)
		{
			m_UseInfoText.text = string.Format(StringLoc.Loc("tEnergyAdd_Tipsinfo"),"Arena Battles",5);
			
			m_TitleText.text = string.Format(StringLoc.Loc("tEnergyAdd_Title1"),DataManager.Instance.ItemData[fId].Name);
		}else if(30004 == fId)
		{
			m_UseInfoText.text = string.Format(StringLoc.Loc("tEnergyAdd_Tipsinfo"),DataManager.Instance.ItemData[fId].Name,3);
		}
		
		
	}
	
	private void UpdateUseState(bool isS)
	{
		if(m_UseBtn!=null)
			m_UseBtn.isEnabled = !isS;
	}


	void On_ClosePanel ()
	{
		// Sends an external close request through the same animated close as the Close button.
		CloseDelegate(null);
	}
	
	private void On_UseItemOK ()
	{
		PanelManagerCtrl.HideWait();
		PanelManagerCtrl.DestroyDialog("EnergyAdd_Dlg");
			
		// 请求物品使用成功 关闭界面
	}
	
	private void On_BagUpdate ()
	{
		int num = PlayerInfomation.Instance.BankBagData.GetNum(m_buyID);
		
		// Re-evaluates the Use button and the displayed count whenever the bag changes.
		UpdateUseState(num == 0);
		
		// 背包有物品更新协议 在这里更新使用物品数量
		if(m_Item!=null)
			m_Item.updateBagNum(m_buyID,num);
	}
}
