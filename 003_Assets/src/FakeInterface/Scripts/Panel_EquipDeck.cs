/*
 * Equipment screen for one card, held in the static m_MainCardInfo, or for no card. It lists the
 * player's bag equipment filtered by type tab and, when a card is set, by the card's job type. It
 * also shows the card's equipped items in five slot views and lists material items from the item
 * bank. Set builds everything: SetTab fills m_EquipmenuInfoList and hands the saved comparer to
 * the order button, and OnOrderChange sorts that list and pushes the filtered result to
 * m_EquipDeck. MenuObject events for equip success and item destruction, subscribed in Start and
 * removed in OnDestroy, keep the list, slot views and bag counter current.
 */
using UnityEngine;
using System.Collections.Generic;

public class Panel_EquipDeck : MonoBehaviour
{
    // 排序按钮
    [SerializeField]
    OrderEquipMenuButton m_OrderBtn;

    [SerializeField]
    XUIButton m_ShowStats ;
	[SerializeField]
	NGUILabel m_StatsText;
    // 装备背包数量
	[SerializeField]
	NGUILabel m_EquipBagText;

    // 装备Slot
    [SerializeField]
    EquipSelectDeck m_EquipDeck;

    // 装备栏page按钮
	[SerializeField]
	NGUICheckbox[] m_CheckBoxList;

    // 武将装备栏里的武将装备栏
	[SerializeField]
    List<EquipEqiuipmentSlot> m_EquipmentSlots;

    /// <summary>
    /// Effect prefab that is cloned onto a slot view after a successful equip.
    /// </summary>
    [SerializeField]
    Transform m_SelectEffect;

    // 当前选中的装备类型
    public int CurrShowEquipType;

    // 装备栏的装备
    private List<EquipmentInfo> m_EquipmenuInfoList ;

    /// <summary>
    ///  当前选中的卡片
    /// </summary>
    public static CardInfo m_MainCardInfo ;


    /// <summary>
    ///  武将装备栏
    /// </summary>
    [SerializeField]
    GameObject m_MyEquipmentObj ;

    /// <summary>
    ///  源材料栏
    /// </summary>
    [SerializeField]
    GameObject m_MyMatirialObj ;

    /// <summary>
    ///  装备栏的装备
    /// </summary>
    [SerializeField]
    GameObject m_BagEquipItemPrefab ;

    /// <summary>
    ///  生成装备列表
    /// </summary>
    [SerializeField]
    NGUIGrid m_MatirialListGrid ;

	/// <summary>
	/// Material item views created by CreateMatirialList; the list is cleared at the start of each
	/// rebuild.
	/// </summary>
	private List<BagItem> m_BagList = new List<BagItem>();
	
	/// <summary>
	/// Set by Set, so Start skips its default setup when a caller has already called Set before
	/// Start ran.
	/// </summary>
	private bool isInit = false;

	void Start ()
	{
        Panel_TopUI.Instance.SetBackPanel("CardHome_Panel");

		AddMenuObject();

		// Re-reads the card from the player's data by bag and slot, so the screen shows the card's
		// current equipment: BagID 1 uses DeckData and BagID 2 uses BagData. A missing entry or no
		// card falls back to Set(null), which is the no-card view.
		if(isInit == false)
		{
			if(m_MainCardInfo!=null )
			{
				if( m_MainCardInfo.BagID == 1 && PlayerInfomation.Instance.DeckData.ContainsKey(m_MainCardInfo.bagSlot))
				{
					Set(PlayerInfomation.Instance.DeckData[m_MainCardInfo.bagSlot]);
				}else if (m_MainCardInfo.BagID == 2 && PlayerInfomation.Instance.BagData.ContainsKey(m_MainCardInfo.bagSlot))
				{
					Set(PlayerInfomation.Instance.BagData[m_MainCardInfo.bagSlot]);
				}else {
					Set(null);
				}
			}else {
				Set(null);
			}
		}
	}

	void OnDestroy()
	{
		RemoveMenuObject();
	}

	void AddBtnDelegate()
	{
		// Checkbox order does not follow equipment type: boxes 0 to 4 select types 0, 1, 3, 4 and
		// 2.
		m_CheckBoxList[0].onStateChange += ClickTab1Delegate;
		m_CheckBoxList[1].onStateChange += ClickTab2Delegate;
		m_CheckBoxList[2].onStateChange += ClickTab3Delegate;
		m_CheckBoxList[3].onStateChange += ClickTab4Delegate;
		m_CheckBoxList[4].onStateChange += ClickTab5Delegate;
	}

	void AddMenuObject()
	{
        MenuObject.Instance.onEquipmentEquipOK += onEquipmentEquipOK;
        MenuObject.Instance.onNotifyItemDestroy += OnNotifyItemDestroy;
	}
	
	void RemoveMenuObject()
	{
        MenuObject.Instance.onEquipmentEquipOK -= onEquipmentEquipOK;
        MenuObject.Instance.onNotifyItemDestroy -= OnNotifyItemDestroy;

	}



    void OnNotifyItemDestroy(byte bagID, int slot)
    {
        if (bagID == 1)
        {
            
        }
        else if (bagID == 4)
        {
            // Only removals from bag 4 touch the list. The first entry with the destroyed slot is
            // removed from both the deck view and the list.
            for (int i = 0; i != m_EquipmenuInfoList.Count; ++i)
            {
                if (m_EquipmenuInfoList[i].bagSlot == slot)
                {
                    m_EquipDeck.ReveEquip(m_EquipmenuInfoList[i]);
                    m_EquipmenuInfoList.RemoveAt(i);
                    break;
                }
            }
        }

        // The counter turns red with NGUI colour markup when the bag is at or over capacity. For
        // example, 50 items with capacity 50 gives [ff0000]50[-]/50.
        if (PlayerInfomation.Instance.EquipmentBagData.Count >= PlayerInfomation.Instance.BagRealEquipCapacity)
        {
            m_EquipBagText.text = "[ff0000]" + PlayerInfomation.Instance.EquipmentBagData.Count + "[-]/" + PlayerInfomation.Instance.BagRealEquipCapacity;
        }
        else
        {
            m_EquipBagText.text = PlayerInfomation.Instance.EquipmentBagData.Count + "/" + PlayerInfomation.Instance.BagRealEquipCapacity;
        }
    }

    #region 穿戴装备

    /// <summary>
    /// Handles a confirmed equip by resolving the card by bag: 2 uses BagData, 1 uses DeckData, and
    /// any other value logs an error and stops. It then refreshes the slot view from the card's
    /// equipment at equipslot. That same equipment object, compared with ==, is removed from the
    /// list and the deck view. The success effect is shown whenever the card was found, even if the
    /// slot was empty.
    /// </summary>
    void onEquipmentEquipOK(int cardBagID, int cardBagSlot, int equipBagSlot, int equipslot)
    {
        CardInfo tCardInfo = null as CardInfo;



        if (cardBagID == 2)
        {
            tCardInfo = PlayerInfomation.Instance.BagData[cardBagSlot];
        }
        else if (cardBagID == 1)
        {
            tCardInfo = PlayerInfomation.Instance.DeckData[cardBagSlot];
        }
        else
        {
            Debug.LogError("CardbagID is error");
            return;
        }

        if (tCardInfo.Equipments.ContainsKey(equipslot))
        {
            UpdateEquipEquipment(tCardInfo.Equipments[equipslot], equipslot);

            // 如果装备已经装备在卡片身上的话 就把装备从装备背包移除

            for (int i = 0; i < m_EquipmenuInfoList.Count; ++i)
            {
                if (m_EquipmenuInfoList[i] == tCardInfo.Equipments[equipslot])
                {
                    // 隐藏EquipSelect中的装备框
                    m_EquipDeck.ReveEquip(m_EquipmenuInfoList[i]);

                    // 将装备数据从装备栏里移除
                    m_EquipmenuInfoList.RemoveAt(i);

                    break;
                }
            }
        }
        else
        {
            Debug.LogError("Equipments Slot is error");
        }

        ShowPutEquipSuccess(equipslot);


    }

    /// <summary>
    ///  創建装备栏的装备
    /// </summary>
    void UpdateEquipEquipment(EquipmentInfo tEquipmentInfo, int equipslot)
    {
        // Equip slot numbers map to slot views out of order: 1→0, 2→4, 3→1, 4→2, 5→3. Any other
        // value updates no view, but the sound still plays. ShowPutEquipSuccess uses the same
        // mapping.
        if (equipslot == 3)// 长剑
        {
            m_EquipmentSlots[1].Set(tEquipmentInfo);
        }
        else if (equipslot == 1)// 巨盾
        {
            m_EquipmentSlots[0].Set(tEquipmentInfo);
        }
        else if (equipslot == 2)// 鎧甲
        {
            m_EquipmentSlots[4].Set(tEquipmentInfo);
        }
        else if (equipslot == 4)//食指指环
        {
            m_EquipmentSlots[2].Set(tEquipmentInfo);
        }
        else if (equipslot == 5)//头盔
        {
            m_EquipmentSlots[3].Set(tEquipmentInfo);
        }

        // 播放装备声音
        SoundManager.Instance.uiSounds.Play("UI_EquipCard", gameObject);
    }

    #endregion


    #region 装备类别

    ///////////////////////////////////////////////////
    /// 设置显示装备类别
    ///////////////////////////////////////////////////
    void ClickTab1Delegate(bool val)
    {
        // Acts only when a box becomes checked and the shown type changes. Unchecking the previous
        // box or checking the same one again causes no rebuild.
        if (val && CurrShowEquipType != 0)
        {
            SetTab(0);
        }
    }
    void ClickTab2Delegate(bool val)
    {
        if (val && CurrShowEquipType != 1)
        {
            SetTab(1);
        }
    }
    void ClickTab3Delegate(bool val)
    {
        if (val && CurrShowEquipType != 3)
        {
            SetTab(3);
        }
    }
    void ClickTab4Delegate(bool val)
    {
        if (val && CurrShowEquipType != 4)
        {
            SetTab(4);
        }
    }
    void ClickTab5Delegate(bool val)
    {
        if (val && CurrShowEquipType != 2)
        {
            SetTab(2);
        }
    }

    /// <summary>
    /// 设置当前装备栏显示
    /// </summary>
    /// <param name="fEquipType">Equip type.</param>
    void SetTab(int fEquipType)
    {
        CurrShowEquipType = fEquipType;

        // The list is rebuilt from scratch on each call, using a snapshot of the bag's values.
        m_EquipmenuInfoList.Clear();

        List<EquipmentInfo> list = new List<EquipmentInfo>(PlayerInfomation.Instance.EquipmentBagData.Values);

        for (int i = 0; i < list.Count; ++i)
        {
            // Type 0 means no type filter; other types must match the equipment's EquipType from
            // DataManager. With a card set, items must also share the card's JobType and not be
            // fragments. With no card, every item of the type is listed.
            if (CurrShowEquipType == 0)
            {
                if (m_MainCardInfo == null)
                {
                    m_EquipmenuInfoList.Add(list[i]);
                }
                else if (m_MainCardInfo.Data.JobType == list[i].Data.JobType && list[i].IsFragment == false)
                {
                    m_EquipmenuInfoList.Add(list[i]);
                }
            }
            else if (CurrShowEquipType == DataManager.Instance.EquipmentData[list[i].ID].EquipType)
            {
                if (m_MainCardInfo == null)
                {
                    m_EquipmenuInfoList.Add(list[i]);
                }
                else if (m_MainCardInfo.Data.JobType == list[i].Data.JobType && list[i].IsFragment == false)
                {
                    m_EquipmenuInfoList.Add(list[i]);
                }
            }
        }

        // Hands the saved comparer to the order button. The sorting and the push into m_EquipDeck
        // happen in OnOrderChange.
        m_OrderBtn.SetOrder(PlayerInfomation.Instance.EquipComparer);

    }

    /// <summary>
    ///  创建当前装备栏的装备
    /// </summary>
    void CreateEquipEquipmentItem()
    {
        // 如果卡牌栏没有卡片就退出
        if (m_MainCardInfo == null)
        {
            return;
        }

        // Fills slot views from the card's equipment dictionary, which is keyed by equip slot
        // number. Views for slots the card has no entry for are not touched.
        foreach (KeyValuePair<int, EquipmentInfo> emItr in m_MainCardInfo.Equipments)
        {
            int equipslot = emItr.Key;

            EquipmentInfo tEquipmentInfo = emItr.Value;

            UpdateEquipEquipment(tEquipmentInfo, equipslot);
        }
    }

    #endregion

    void ShowStatsDelegate(GameObject fObj)
    {
        
    }
	
	void OnOrderChange(EquipCompare cmp,EquipmenuFilter fEF)
	{
		// Stores the chosen comparer on PlayerInfomation so later SetTab calls reuse it, sorts the
		// whole list, then gives the deck view only the entries the filter's Predicate accepts.
		PlayerInfomation.Instance.EquipComparer = cmp;

		m_EquipmenuInfoList.Sort(PlayerInfomation.Instance.EquipComparer);

		m_EquipDeck.Init(m_EquipmenuInfoList.FindAll(x => fEF.Predicate(x)));
    }

	public void Set(CardInfo fCardInfo)
	{
		// The card goes into the static field that Start also reads.
		m_MainCardInfo = fCardInfo;
		
		isInit = true;
		
		AddBtnDelegate();
		// 初始化武将装备栏

		m_EquipmenuInfoList = new List<EquipmentInfo>();

        // Subscribed before SetTab, so an order change raised while the tab is being set up
        // reaches OnOrderChange.
        m_OrderBtn.onOrderChange += OnOrderChange;

        SetTab(CurrShowEquipType);


		if(PlayerInfomation.Instance.EquipmentBagData.Count >= PlayerInfomation.Instance.BagRealEquipCapacity)
		{
			m_EquipBagText.text = "[ff0000]" + PlayerInfomation.Instance.EquipmentBagData.Count + "[-]/" + PlayerInfomation.Instance.BagRealEquipCapacity;
		}
		else
		{
			m_EquipBagText.text = PlayerInfomation.Instance.EquipmentBagData.Count + "/" + PlayerInfomation.Instance.BagRealEquipCapacity;
		}
		

        CreateEquipEquipmentItem();

        CreateMatirialList();

        // With no card, the equipment slot group is hidden and the material list shown; with a
        // card it is the reverse.
        if (m_MainCardInfo == null)
        {
            NGUITools.SetActive(m_MyEquipmentObj, false);

            NGUITools.SetActive(m_MyMatirialObj, true);
        }
        else
        {
            NGUITools.SetActive(m_MyEquipmentObj, true);

            NGUITools.SetActive(m_MyMatirialObj, false);
        }
	}

	void ShowPutEquipSuccess(int tIndex)
	{
		Transform tTrans = null;
		if (tIndex == 3)// 长剑
        {
            tTrans = m_EquipmentSlots[1].transform;
        }
        else if (tIndex == 1)// 巨盾
        {
            tTrans = m_EquipmentSlots[0].transform;
        }
        else if (tIndex == 2)// 鎧甲
        {
            tTrans = m_EquipmentSlots[4].transform;
        }
        else if (tIndex == 4)//食指指环
        {
            tTrans = m_EquipmentSlots[2].transform;
        }
        else if (tIndex == 5)//头盔
        {
            tTrans = m_EquipmentSlots[3].transform;
        }
        else
        {
            return;
        }

        // Clones the effect under the slot view at unit scale, placed 15 units toward negative z
        // in the slot's local space.
        Transform effect = GameObject.Instantiate(m_SelectEffect) as Transform;
        effect.parent = tTrans;
        effect.localPosition = new Vector3(0, 0, -15);
        effect.localScale = Vector3.one;
	}

    void CreateMatirialList()
    {
        //  過濾出裝備的源材料
        List<BankItem> list = new List<BankItem>(PlayerInfomation.Instance.BankBagData.BagData.Values);

        List<BankItem> tConsumItemList = new List<BankItem>();

        for (int i = 0; i < list.Count; ++i)
        {
            BankItem bankItem = list[i];

            // Items without an ItemData entry are skipped. Of the rest, only those whose ItemType
            // equals GameEnum.BagItemType become materials.
            if (DataManager.Instance.ItemData.ContainsKey(bankItem.ID))
            {
                UseItemData itemData = DataManager.Instance.ItemData[bankItem.ID];
                
                if (itemData.ItemType == GameEnum.BagItemType)
                {
                    tConsumItemList.Add(bankItem);
                }
            }
        }
		
		m_BagList.Clear();

        for (int i = 0; i < tConsumItemList.Count; ++i)
        {
            GameObject tObj = GameObject.Instantiate(m_BagEquipItemPrefab) as GameObject;

            tObj.transform.parent = m_MatirialListGrid.transform;
            tObj.transform.localScale = Vector3.one;
            tObj.transform.localPosition = Vector3.zero;

            // Names each view by zero-padded index and item id; for example, index 7 and id 123
            // give "matirial 007:   123".
            tObj.name = string.Format("matirial {0:000}:   {1}", i, tConsumItemList[i].ID);

            int num = PlayerInfomation.Instance.BankBagData.GetNum(tConsumItemList[i].ID);
            BagItem tEquipBagItem = tObj.GetComponent<BagItem>();
            tEquipBagItem.Set(tConsumItemList[i].ID, num);
			
			m_BagList.Add(tEquipBagItem);
        }

        // Repositions once after all views are added, so the grid lays them out together.
        m_MatirialListGrid.Reposition();
    }
	
	// 进入装备压缩面板
	public void On_splitComposeAck(byte bagID, uint slot)
	{
		// Rebuilds the list for the current tab before the panel is moved away.
		SetTab(CurrShowEquipType);
		
		// Moves the panel 3000 units down instead of deactivating it, which keeps it and its
		// subscriptions alive while the compound dialog is open. OnFinised moves it back.
		base.transform.localPosition = Vector3.down*3000; 
		Panel_TopUI.Instance.Hide(0);
		
		PanelManagerCtrl.ShowDialog("EquipmentCompound_Dlg");
		
		// Looks up the acknowledged slot in the equipment bag. Its item id is passed to the
		// compound dialog, with OnFinised as the completion callback.
		EquipmentInfo equip = PlayerInfomation.Instance.EquipmentBagData[(int)slot];
		
		PanelManagerCtrl.GetDialogComponent<Panel_EquipmentCompound>("EquipmentCompound_Dlg").Set(equip.ID,OnFinised);
		
	}
	
	void OnFinised()
	{
		base.transform.localPosition = Vector3.zero;
		Panel_TopUI.Instance.Show(0); 
		// Restores the panel and top bar, then destroys the dialog named "EquipmentSelect_Dlg".
		PanelManagerCtrl.DestroyDialog("EquipmentSelect_Dlg");
		
	}
	
}
