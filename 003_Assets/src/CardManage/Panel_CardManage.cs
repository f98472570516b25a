/*
 * Runs the card management screen. Start collects the player's deck and bag cards into one working
 * list and hooks up deck selection, the three action buttons, item-destroy notices and order
 * changes. Selecting a deck item shows that card's details and switches the skill, upgrade and
 * enhance buttons on or off. Each button stores the selected card in CardSelectDeck.CurrentCard,
 * brings in its own panel and hands that panel the card. An order change re-sorts the working list
 * and refills the deck from it, and a destroyed bag item is removed from both the list and the
 * deck.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Panel_CardManage : MonoBehaviour
{
    
	[SerializeField]
	XUIButton m_SkillBtn;
	[SerializeField]
	XUIButton m_UpgradeBtn;
    [SerializeField]
    NGUILabel m_UpgradeText;
    [SerializeField]
    XUIButton m_DemonFruitBtn;
    [SerializeField]
    OrderButton m_OrderBtn;
    [SerializeField]
	CardSelectDeck m_CardDeck;
	[SerializeField]
	Panel_CardInfo m_InfoPanel;

	/// <summary>
	/// Deck cards come first, then bag cards. On_DestroyItem removes an entry from this list and
	/// from m_CardDeck at the same index.
	/// </summary>
	List<CardInfo> m_CardInfoList;
	CardInfo m_SelectedCard;
	void Start ()
	{
		Panel_TopUI.Instance.SetBackPanel( "StartNew_Panel" );
		m_CardDeck.onCardSelect += OnSelectCard;
		m_SkillBtn.AddClickDelegate( SkillClickDelegate );
		m_UpgradeBtn.AddClickDelegate( UpgradeClickDelegate );
		m_DemonFruitBtn.AddClickDelegate( DemonFruitClickDelegate );
		// Removed again in OnDestroy so the singleton's event does not keep calling this panel
		// after it is gone.
		MenuObject.Instance.onDestroyItem += On_DestroyItem;
		m_CardInfoList = new List<CardInfo>( PlayerInfomation.Instance.DeckData.Values );
		m_CardInfoList.AddRange( new List<CardInfo>( PlayerInfomation.Instance.BagData.Values ) );
		m_OrderBtn.onOrderChange += OnOrderChange;
		// Handlers are attached before SetOrder, so any order change it raises already reaches
		// OnOrderChange. The stored comparer is the one OnOrderChange saved on the last change.
		m_OrderBtn.SetOrder( PlayerInfomation.Instance.CardComparer );
        m_InfoPanel.ShowDetail(null);
	}

	void OnDestroy()
	{
		MenuObject.Instance.onDestroyItem -= On_DestroyItem;
	}

	public void SetCurrentCard( CardInfo info )
	{
		CardSelectDeck.CurrentCard = info;
	}
    
    
	void OnSelectCard()
	{
		// An empty slot has no Card. In that case all three buttons are disabled and
		// m_SelectedCard is null, which is why every click handler also checks for null.
		CardItem card = m_CardDeck.SelectedObject.GetComponent<DeckItem>().Card;
		if ( card == null )
		{
			m_InfoPanel.ShowDetail( null );
			m_SelectedCard = null;
            m_DemonFruitBtn.isEnabled = false;
            m_SkillBtn.isEnabled = false;
            m_UpgradeBtn.isEnabled = false;
		}
		else
		{
			m_InfoPanel.ShowDetail( card.Info );
			m_SelectedCard = card.Info;
            m_DemonFruitBtn.isEnabled = true;
            m_SkillBtn.isEnabled = true;
            m_UpgradeBtn.isEnabled = true;
            // At max level the upgrade button reads as evolve, matching the branch in
            // UpgradeClickDelegate that opens the rebirth panel.
            if (card.Info.Level == card.Info.MaxLevel)
            {
                m_UpgradeText.text = StringLoc.Loc("tEvolve");
            }
            else
            {
                m_UpgradeText.text = StringLoc.Loc("tUpgrade");
            }
		}
	}

	void SkillClickDelegate( GameObject obj )
	{

		if ( m_SelectedCard != null )
		{
			CardSelectDeck.CurrentCard = m_SelectedCard;
			PanelManagerCtrl.BringIn( "CardSkill_Panel" ,SwitchType.Move );
			PanelManagerCtrl.GetPanelComponent<Panel_CardSkill>( "CardSkill_Panel" ).SetCard( m_SelectedCard );
		}
	}

	void UpgradeClickDelegate( GameObject obj )
	{
		if ( m_SelectedCard != null )
		{
			if ( m_SelectedCard.MaxLevel == m_SelectedCard.Level )
			{
                // Example: with rarity 3 and EvolveLevel 2, 3 <= 3 blocks the evolve; with
                // EvolveLevel 1, 3 <= 2 is false and the checks go on.
                if (m_SelectedCard.Data.Rarity <= m_SelectedCard.EvolveLevel + 1)
                {
                    PanelManagerCtrl.ShowPopup("Cannot evolve any more", null);
                    return;
                }

			    bool bHave = false;
			    // Needs a different bag entry with the same ID. Only BagData is searched, so a
			    // duplicate in the deck does not count.
			    foreach (var card in PlayerInfomation.Instance.BagData)
			    {
			        if (card.Value != m_SelectedCard && card.Value.ID == m_SelectedCard.ID)
			        {
			            bHave = true;
			            break;
			        }
			    }

			    if (!bHave)
			    {
                    PanelManagerCtrl.ShowPopup("You need one same card to evolve", null);
                    return;
			    }

	            CardSelectDeck.CurrentCard = m_SelectedCard;
	            PanelManagerCtrl.BringIn( "CardRebirth_Panel", SwitchType.Move );
	            PanelManagerCtrl.GetPanelComponent<Panel_CardRebirth>( "CardRebirth_Panel" ).SetCard( m_SelectedCard );
			}
			else
			{
				CardSelectDeck.CurrentCard = m_SelectedCard;
				PanelManagerCtrl.BringIn( "CardUpgrade_Panel", SwitchType.Move );
				PanelManagerCtrl.GetPanelComponent<Panel_CardUpgrade>( "CardUpgrade_Panel" ).SetCard( m_SelectedCard );
			}
		}
	}

	void DemonFruitClickDelegate( GameObject obj )
	{
		if ( m_SelectedCard != null )
		{
			CardSelectDeck.CurrentCard = m_SelectedCard;
			PanelManagerCtrl.BringIn( "CardEnhance_Panel", SwitchType.Move );
			PanelManagerCtrl.GetPanelComponent<Panel_CardEnhance>( "CardEnhance_Panel" ).SetCard( m_SelectedCard );
		}
	}


	void On_DestroyItem( int bagSlot )
	{
		// Only entries with BagID 2 match. The loop stops at the first match so that removing from
		// the list does not shift indexes still being checked.
		for ( int i = 0; i < m_CardInfoList.Count; i++ )
		{
			if ( m_CardInfoList[i].bagSlot == bagSlot && m_CardInfoList[i].BagID == 2 )
			{
				m_CardDeck.RemoveCard( i, m_CardInfoList[i] );
				m_CardInfoList.RemoveAt( i );
				break;
			}
		}
	}

	void OnOrderChange( CardCompare cmp, CardFilter cf )
	{
		PlayerInfomation.Instance.CardComparer = cmp;
		// Saving the comparer on the player makes Start restore this order the next time the
		// screen opens.
		m_CardInfoList.Sort( PlayerInfomation.Instance.CardComparer );
		m_CardDeck.Init( m_CardInfoList );
	}
}
