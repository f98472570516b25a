/*
 * Fills a reward dialog from pre-placed card and equipment holders: each Add call takes the next
 * unused holder, sets it and counts the item under its rarity. Start then destroys the holders
 * left unused, writes the per-rarity and total counts, and repositions the grid, so rewards added
 * after Start are not reflected. OK returns to the panel set through BackPanel; the other button
 * opens the card deck.
 */
using System.Collections; using System.Collections.Generic; using UnityEngine;
public class Panel_RewardList : MonoBehaviour
{
	[SerializeField] private NGUILabel m_RewardText; [SerializeField] private XUIButton m_OKBtn; [SerializeField] private XUIButton m_CardManagerBtn;
	[SerializeField] private NGUILabel[] m_RareCountText; [SerializeField] private NGUILabel m_TotalCountText; [SerializeField] private List<CardHolder> m_Items;
	[SerializeField] private NGUIGrid m_Grid; [SerializeField] private List<EquipHolder> m_EquipItems; private int m_ItemCount;
	private int m_EquipItemCount; private string m_RewardList = string.Empty; private string m_BackPanel = "CatchMain_Panel"; private readonly int[] m_RareCount = new int[5];
	public void Start()
	{
		m_OKBtn.AddClickDelegate( OKDelegate ); m_CardManagerBtn.AddClickDelegate( CardManagerDelegate );
		if( m_ItemCount + m_EquipItemCount == 0 ) { m_RewardText.text = StringLoc.Loc( "tCaptureLose" ); }
		else { m_RewardText.text = string.Empty; }
		// Holders from the current count onward were never filled; with 3 cards and 8 holders,
		// indices 3 to 7 are destroyed.
		for( var i = m_ItemCount; i < m_Items.Count; i++ ) { Destroy( m_Items[i].gameObject ); }
		for( var j = m_EquipItemCount; j < m_EquipItems.Count; j++ ) { Destroy( m_EquipItems[j].gameObject ); }
		// Only the first four rarity counters are shown, though the array holds five.
		for( var i = 0; i < 4; i++ )
		{
			m_RareCountText[i].text = m_RareCount[i].ToString();
			if( m_RareCount[i] > 0 ) { m_RareCountText[i].color = Color.white; }
		}
		m_TotalCountText.text = ( m_ItemCount + m_EquipItemCount ).ToString();
		if( m_ItemCount + m_EquipItemCount > 0 ) { m_TotalCountText.color = Color.white; }
		m_Grid.Reposition();
	}

	public string BackPanel { set { m_BackPanel = value; } }
	public void AddReward( int cardID )
	{
		var holder = m_Items[m_ItemCount]; var info = new CardInfo( cardID ); holder.Set( info ); Destroy( holder.Card.GetComponent<NGUIPanel>() );
		// Rarity is 1-based, so a rarity-3 card increments m_RareCount[2]. Each call needs a
		// holder at index m_ItemCount, so the number of rewards is capped by the holders placed in
		// m_Items.
		m_RareCount[info.Data.Rarity - 1]++; m_ItemCount++;
	}
	public void AddReward( CardInfo info )
	{
		var holder = m_Items[m_ItemCount]; holder.Set( info ); Destroy( holder.Card.GetComponent<NGUIPanel>() ); m_RareCount[info.Data.Rarity - 1]++;
		m_ItemCount++;
	}
	public void AddRewardEquip( int cardID )
	{
		var holder = m_EquipItems[m_EquipItemCount]; var info = new EquipmentInfo( cardID ); holder.Set( info ); Destroy( holder.Equip.GetComponent<NGUIPanel>() );
		m_RareCount[info.Data.Rarity - 1]++; m_EquipItemCount++;
	}
	public void AddReward( EquipmentInfo info )
	{
		var holder = m_EquipItems[m_EquipItemCount]; holder.Set( info ); Destroy( holder.Equip.GetComponent<NGUIPanel>() ); m_RareCount[info.Data.Rarity - 1]++;
		m_EquipItemCount++;
	}
	private void OKDelegate( GameObject obj ) { PanelManagerCtrl.DestroyDialog( "Reward_Dlg" ); PanelManagerCtrl.BringIn( m_BackPanel, SwitchType.Fade ); Panel_TopUI.Instance.Show( 0.5f ); }
	private void CardManagerDelegate( GameObject obj )
	{
		PanelManagerCtrl.DestroyDialog( "Reward_Dlg" ); PanelManagerCtrl.BringIn( "CardDeck_Panel", SwitchType.Fade ); Panel_TopUI.Instance.Show( 0.5f );
		Panel_TopUI.Instance.SetTab( 4 );
	}
}
