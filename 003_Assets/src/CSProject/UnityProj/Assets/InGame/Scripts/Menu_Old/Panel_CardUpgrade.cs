/*
 * Drives card enhancement, where the user picks cards from the bag to feed into a target card and
 * sees the exp gain, predicted level and gold cost before confirming. SetCard shows the target and
 * calls InitCard, which orders the candidates for CardSelectPanel. That panel's onSelectBound
 * decides which picks are allowed and adds a marker effect, and onSelectChange recomputes the
 * preview. BtnClickDelegate checks the selection and gold, asks for confirmation when rare or
 * evolved cards are involved, and OnPopupEnd sends the bag slots. The server's onLevelUpCardOK
 * reply opens the animation panel with the stored selection.
 */
using UnityEngine;
using System.Collections.Generic;

public class Panel_CardUpgrade : MonoBehaviour
{
	[SerializeField]
	private Transform m_CardSlot;
	[SerializeField]
	private CardSelectPanel m_CardSelect;
	[SerializeField]
	private NGUILabel m_NeedGoldText;
	[SerializeField]
	private NGUILabel m_CurrentGoldText;
	[SerializeField]
	private NGUILabel m_CurrentLvText;
	[SerializeField]
	private NGUILabel m_TargetLvText;
	[SerializeField]
	private XUIButton m_ProcessBtn;
	[SerializeField]
	private NGUISlider m_LevelExpBar;
	
	private CardInfo m_CardInfo;
	private List<CardInfo> m_CardList;
	private int m_NeedGold;
	
	[SerializeField]
	private Transform m_SelectEffect;
	/// <summary>
	/// Each accepted selection destroys every effect listed here before adding a new one, so only
	/// the latest marker stays visible.
	/// </summary>
	private List<Transform> allEffect = new List<Transform>();

	[SerializeField]
	private NGUISprite m_AddSprite;
	[SerializeField]
	private NGUILabel m_AddExpLevelUp;
	[SerializeField]
	private NGUILabel m_AddExp;
	
	private void Start()
	{
		m_NeedGoldText.text = "0";
		Panel_TopUI.Instance.SetBackPanel( PanelManagerCtrl.cachedPanel );
		m_CardSelect.onSelectChange += OnSelectChange;
		m_CardSelect.onSelectBound += OnSelectBound;
		m_ProcessBtn.AddClickDelegate(new NGUIEventListener.VoidDelegate(BtnClickDelegate));
		MenuObject.Instance.onLevelUpCardOK += On_UpgradeSuccess;
	}
	
	/// <summary>
	/// At max level the bar is full. Otherwise EXP 30 with NeedExp 120 gives 0.25 and the label
	/// "30/120". Nothing is updated when no bar is assigned.
	/// </summary>
	private void SetExpBar()
	{
		if (m_LevelExpBar != null)
		{
			if (m_CardInfo.Level == m_CardInfo.MaxLevel)
			{
				m_LevelExpBar.sliderValue = 1f;
			}
			else
			{
				m_LevelExpBar.sliderValue = (float)m_CardInfo.EXP / (float)m_CardInfo.NeedExp;
			}
			m_AddExpLevelUp.text = m_CardInfo.EXP + "/" + m_CardInfo.NeedExp;
		}
	}
	
	private void OnDestroy()
	{
		MenuObject.Instance.onLevelUpCardOK -= On_UpgradeSuccess;
	}
	
	public void SetCard(CardInfo info)
	{
		// Each call makes a new card instance under m_CardSlot.
		GameObject tmp = Instantiate(ResourceManager.Instance.CardPrefab) as GameObject;
		CardItem tItem = tmp.GetComponent<CardItem>();
		tItem.Set(info);
		tmp.transform.parent = m_CardSlot;
		tmp.transform.localPosition = Vector3.zero;
		tmp.transform.localScale = Vector3.one;
		
		m_CardInfo = info;
		m_CurrentLvText.text = info.Level.ToString();
		m_TargetLvText.text = info.Level.ToString();
		SetExpBar();
		// "###,###" shows 12345 as "12,345" and shows zero as an empty string.
		m_CurrentGoldText.text = string.Format("{0:###,###}", PlayerInfomation.Instance.Money);
		
		InitCard();
	}
	
	/// <summary>
	/// Skips the target card itself by reference. Same-element cards of rarity 2 or less come first
	/// and all others after, each group sorted by rarity and then level, both ascending.
	/// </summary>
	private void InitCard()
	{
		List<CardInfo> list = new List<CardInfo>();
		List<CardInfo> cardInfoList = new List<CardInfo>();
		foreach (KeyValuePair<int, CardInfo> pair in PlayerInfomation.Instance.BagData)
		{
			if (pair.Value != m_CardInfo)
			{
				if (pair.Value.Data.Rarity <= 2 
					&& DataManager.Instance.CardData[pair.Value.ID].Element == DataManager.Instance.CardData[m_CardInfo.ID].Element)
				{
					list.Add(pair.Value);
				}
				else
				{
					cardInfoList.Add(pair.Value);
				}
			}
		}
		
		list.Sort((CardInfo a, CardInfo b) => {
			
			if (a.Data.Rarity != b.Data.Rarity)
			{
				return a.Data.Rarity.CompareTo(b.Data.Rarity);
			}
			else
			{
				return a.Level.CompareTo(b.Level);
			}
		});
		cardInfoList.Sort((CardInfo a, CardInfo b) => {
			
			if (a.Data.Rarity != b.Data.Rarity)
			{
				return a.Data.Rarity.CompareTo(b.Data.Rarity);
			}
			else
			{
				return a.Level.CompareTo(b.Level);
			}
		});
		for (int i = 0; i < cardInfoList.Count; i++)
		{
			list.Add(cardInfoList[i]);
		}
		
		m_CardSelect.Init(list);
	}
	
	private void OnSelectChange(List<CardInfo> cardList)
	{
		m_ProcessBtn.isEnabled = true;
		m_NeedGold = 0;
		int tAddExp = 0;
		
		foreach (CardInfo tCard in cardList)
		{
			tAddExp = tAddExp + CalculateExp1(tCard);
		}
		m_AddExp.text =	"+" + tAddExp + "Exp";
		// Predicts the level by spending the gained exp level by level. With NeedExp 100 and EXP
		// 40, 150 gained clears 60, leaving 90 against GetNeedExp of the next level. The loop
		// stops when exp runs short or MaxLevel is reached.
		int num = m_CardInfo.NeedExp - m_CardInfo.EXP;
		int tTargetLv = m_CardInfo.Level;
        while (tAddExp > 0)
        {
            if (tAddExp >= num)
            {
                tAddExp -= num;
                ++tTargetLv;
                if (tTargetLv >= m_CardInfo.MaxLevel)
                {
                    break;
                }
                num = CardInfo.GetNeedExp(tTargetLv);
            }
            else
            {
                break;
            }
        }
		m_TargetLvText.text = tTargetLv.ToString();
		// Each card costs 50 + (level - 1) * 5, so level 1 costs 50 and level 11 costs 100.
		foreach (CardInfo tCard in cardList)
		{
			m_NeedGold = m_NeedGold + (50 + (tCard.Level - 1) * 5);
		}
		m_CurrentGoldText.text = string.Format("{0:#,#}", PlayerInfomation.Instance.Money);
		m_NeedGoldText.text = string.Format("{0:###,###}", m_NeedGold);
		// The gold text turns red when the cost exceeds the player's money.
		if (m_NeedGold <= PlayerInfomation.Instance.Money)
		{
			m_CurrentGoldText.color = Color.white;
		}
		else
		{
			m_CurrentGoldText.color = Color.red;
		}
		
		m_CardList = cardList;
	}
	
	private void OnSelectBound(DeckItem_Select tDs, bool isSelect)
	{
		// A card with the target's ID can always be toggled. Any other card must share the
		// target's element and have a JobType other than 3.
		if(tDs.Card.Info.ID == m_CardInfo.ID)
		{
			tDs.SelectBound(isSelect);
			for(int count = 0;count < allEffect.Count;count ++)
			{
				if(allEffect[count] != null)
				{
					Destroy(allEffect[count].gameObject);
				}
			}
			Transform tmp = (Instantiate(m_SelectEffect) as Transform);
			tmp.parent = tDs.transform;
			tmp.localPosition = new Vector3(0, 0, -15);
			tmp.localScale = Vector3.one;
			allEffect.Add(tmp);
		}
		else
		{
			if (DataManager.Instance.CardData[tDs.Card.Info.ID].Element == DataManager.Instance.CardData[m_CardInfo.ID].Element
			    && DataManager.Instance.CardData[tDs.Card.Info.ID].JobType != 3)
			{
				tDs.SelectBound(isSelect);
				for(int count = 0;count < allEffect.Count;count ++)
				{
					if(allEffect[count] != null)
					{
						Destroy(allEffect[count].gameObject);
					}
				}
				Transform tmp = (Instantiate(m_SelectEffect) as Transform);
				tmp.parent = tDs.transform;
				tmp.localPosition = new Vector3(0, 0, -15);
				tmp.localScale = Vector3.one;
				allEffect.Add(tmp);
			}
		}
	}
	
	private void BtnClickDelegate(GameObject obj)
	{
		// Checks run in order: nothing selected, not enough gold, then fewer than three cards
		// while the tutorial flag equals 406. Each failure shows a popup and stops.
		if (m_CardList == null || m_CardList.Count == 0)
		{
			PanelManagerCtrl.ShowPopup(StringLoc.Loc("tSelectCardMoreOne"), null);
			return;
		}
		
		if (m_NeedGold > PlayerInfomation.Instance.Money)
		{
			PanelManagerCtrl.ShowPopup( StringLoc.Loc("tNotEnoughMoney"), null );
			return;
		}
		
		if (m_CardList.Count < 3 &&
			TutorialManager.Instance.StateFlag == 406)
		{
			PanelManagerCtrl.ShowPopup( StringLoc.Loc("tSelectCardMoreThree"), null );
			return;
		}
		
		// Rare cards are checked before evolved ones, so at most one confirmation is shown.
		if (FindRarityCard())
		{
			PanelManagerCtrl.ShowConfirm(StringLoc.Loc("tRarityCardForUpgrade"), SureUpgrade);
		}
		else if (FindEvolvCard())
		{
			PanelManagerCtrl.ShowConfirm(StringLoc.Loc("tEvolvCardForUpgrade"), SureUpgrade);
		}
		else
		{
			OnPopupEnd(PopupEndResult.OK);
		}
	}
	
	/// <summary>
	/// True if any selected card has evolved at least once.
	/// </summary>
	private bool FindEvolvCard()
	{
		foreach (DeckItem_Select item in m_CardSelect.SelectItems)
		{
			if (item.Card.Info.EvolveLevel >= 1)
			{
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// True if any selected card has rarity 3 or higher.
	/// </summary>
	private bool FindRarityCard()
	{
		foreach (DeckItem_Select item in m_CardSelect.SelectItems)
		{
			if (item.Card.Info.Data.Rarity >= 3)
			{
				return true;
			}
		}
		return false;
	}
	
	private void SureUpgrade(PopupEndResult res)
	{
		if (res == PopupEndResult.OK)
		{
			OnPopupEnd(res);
		}
	}
	
	private void OnPopupEnd(PopupEndResult res)
	{
		if (res == PopupEndResult.OK)
		{
			// The request lists the bag slots of the selected items, with the target given by its
			// bag and slot.
			vectorInt nums = new vectorInt();
			foreach (DeckItem_Select item in m_CardSelect.SelectItems)
			{
				nums.Add(item.Card.Info.bagSlot);
			}
			CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.LevelUpCard((byte)m_CardInfo.BagID, (uint)m_CardInfo.bagSlot, nums));
			
			PanelManagerCtrl.ShowWait();
		}
	}
	
	private void On_UpgradeSuccess(int gainExp)
	{
		// gainExp comes from the server reply, and m_CardList is the last selection passed to
		// OnSelectChange.
		PanelManagerCtrl.BringIn("CardUpgradeAnimation_Panel", SwitchType.None);
		PanelManagerCtrl.GetPanelComponent<Panel_CardUpgradeAnimation>("CardUpgradeAnimation_Panel").Init(m_CardInfo, m_CardList, gainExp);
		Panel_TopUI.Instance.Hide(0);
	}
	//卡牌强化获得经验值
	private int CalculateExp(CardInfo card)
	{
		// Three specific JobType 3 IDs give fixed 100, 300 or 500. Other JobType 3 cards fall
		// through with 0. Otherwise the base is 20, 15 or 10, scaled by 1 + (level - 1) / 10, so a
		// level 6 same-element card gives 15 * 1.5 = 22.
		int tAddExp = 0;
		if (card.Data.JobType == 3)
		{
			if (card.ID == 80001)
			{
				return 100;
			}
			else if (card.ID == 80002)
			{
				return 300;
			}
			else if (card.ID == 80003)
			{
				return 500;
			}
		}
		else if (card.ID == m_CardInfo.ID)
		{
			tAddExp = 20;
		}
		else if (DataManager.Instance.CardData[card.ID].Element == DataManager.Instance.CardData[m_CardInfo.ID].Element)
		{
			tAddExp = 15;
		}
		else
		{
			tAddExp = 10;
		}
		//卡牌强化的数值
		return (int)(tAddExp * (1 + (float)(card.Level - 1) / 10));
	}
	
	private int CalculateExp1(CardInfo card)
	{
		// Same branches as CalculateExp, but the base comes from CardlevelExp by rarity.
		int rarity = DataManager.Instance.CardData[card.ID].Rarity;
		int evolve = DataManager.Instance.CardData[card.ID].evolve;
		int tAddExp = 0;
		if (card.Data.JobType == 3)
		{
			if (card.ID == 80001)
			{
				return 100;
			}
			else if (card.ID == 80002)
			{
				return 300;
			}
			else if (card.ID == 80003)
			{
				return 500;
			}
		}
		else if (card.ID == m_CardInfo.ID)
		{
			tAddExp = DataManager.Instance.CardlevelExp[rarity].SameID;
		}
		else if (DataManager.Instance.CardData[card.ID].Element == DataManager.Instance.CardData[m_CardInfo.ID].Element)
		{
			tAddExp = DataManager.Instance.CardlevelExp[rarity].SameAttr;
		}
		else
		{
			tAddExp = DataManager.Instance.CardlevelExp[rarity].DiffAttr;
		}
		//卡牌强化的数值
		int value1 = (int)(tAddExp*(rarity + (float)(card.Level - 1) * 0.1f)) * evolve;
		return value1;
	}
}
