/*
 * Drives a Unity panel for evolving a card with runes. Set fills the card view, the cost label,
 * the required-material slots and a grid of rune items showing how many the bank bag holds, then
 * enables the start button if the card qualifies. The start button sends a WakeCard request and
 * shows a wait indicator. A wake-result event opens the rebirth animation panel, and a bag-update
 * event refreshes the rune counts. Event handlers are attached in Start and detached in OnDestroy.
 */
using System.Collections; using System.Collections.Generic; using UnityEngine;
public class Panel_RuneEvolove : MonoBehaviour
{
	[SerializeField] private List<EquipMatirialItem> m_Items; [SerializeField] private XUIButton m_Start; [SerializeField] private NGUILabel m_Cost;
	[SerializeField] private CardHolder m_CardHolder; [SerializeField] private Transform m_CenterHolder;
	[SerializeField] public NGUIGrid m_Grid; [SerializeField] public NGUIGrid m_MatirialListGrid; [SerializeField] private GameObject m_BagEquipItemPrefab;
	/// <summary>
	/// m_GridBasePos is captured once, so each re-centering of m_Grid starts from the original
	/// position instead of piling up offsets.
	/// </summary>
	[SerializeField] private Transform m_VFXHolder; private CardInfo m_CardInfo; private int m_ItemCount; private bool m_GridPosInited; private Vector3 m_GridBasePos; private readonly List<BagItem> m_BagList = new List<BagItem>();
	private void Start() { Panel_TopUI.Instance.SetBackPanel( PanelManagerCtrl.cachedPanel ); m_Start.AddClickDelegate( StartDelagate ); AddMenuObject(); }
	private void OnDestroy() { RemoveMenuObject(); }
	private void AddMenuObject()
	{
		MenuObject.Instance.onWakeCardResult += onWakeCardResult; MenuObject.Instance.onBagUpdate += onBagUpdate;
	}
	private void RemoveMenuObject()
	{
		MenuObject.Instance.onWakeCardResult -= onWakeCardResult; MenuObject.Instance.onBagUpdate -= onBagUpdate;
	}
	private void onWakeCardResult()
	{
		PanelManagerCtrl.BringIn( "CardRebirthAnimation_Panel", SwitchType.None );
		// The panel component is fetched after BringIn so it can be initialised with the card that
		// was evolved.
		PanelManagerCtrl.GetPanelComponent<Panel_CardRebirthAnimation>( "CardRebirthAnimation_Panel" ).Init( m_CardInfo );
		Panel_TopUI.Instance.Hide( 0.0f );
	}
	public void Set( CardInfo fCardInfo )
	{
		Panel_TopUI.Instance.SetBackPanel( "CardEquipDeck_Panel" ); m_CardInfo = fCardInfo; m_CardHolder.Set( m_CardInfo ); InitInfo(); CreateNeddMatirial();
		CreateMatirialList(); SetBtnState();
	}
	private void SetBtnState()
	{
		// The button is enabled only when EvolveLevel is at least 3 and Level equals MaxLevel.
		if( m_CardInfo.EvolveLevel >= 3 && m_CardInfo.Level == m_CardInfo.MaxLevel ) { m_Start.isEnabled = true; }
		else { m_Start.isEnabled = false; }
	}
	private void InitInfo()
	{
		var evolveId = m_CardInfo.Data.evolve; var money = DataManager.Instance.CardlevelEvolve[evolveId].Cost;
		var info = string.Format( StringLoc.Loc( "tEvolveMoney" ), money ); m_Cost.text = info;
	}
	private void CreateNeddMatirial()
	{
		var count = 0; var num2 = 0; var data = m_CardInfo.Data;
		foreach( var pair in data.Evolvestone )
		{
			// Entries with key 0 are skipped and use no slot, so m_Items must have at least as
			// many slots as non-zero stone entries.
			if( pair.Key == 0 ) { continue; } NGUITools.SetActive( m_Items[count].gameObject, true ); m_Items[count].Set( pair.Key, pair.Value );
			count++; num2++;
		}
		for( var i = count; i < m_Items.Count; i++ ) { NGUITools.SetActive( m_Items[i].gameObject, false ); }

		m_Grid.Reposition();
		if( !m_GridPosInited ) { m_GridBasePos = m_Grid.transform.localPosition; m_GridPosInited = true; }
		// Shifts the grid by half a cell for each empty slot out of three. For example, with
		// cellWidth 100 and two stones, x moves by 100 * (3 - 2) / 2 = 50.
		var v = m_GridBasePos; v.x += m_Grid.cellWidth * ( 3 - num2 ) / 2.0f;
		m_Grid.transform.localPosition = new Vector3( v.x, v.y, v.z );
	}
	private void StartDelagate( GameObject tObj )
	{
		var ds = new vectorInt();
		// Only slots with a non-zero m_ItemID add their ItemSlot to the request.
		for( var i = 0; i < m_Items.Count; i++ ) { if( m_Items[i].m_ItemID != 0 ) { ds.Add( m_Items[i].ItemSlot ); } }
		Debug.LogError( "ID:" + m_CardInfo.Data.Id );
		CS_Main.Instance.g_commModule.SendMessageByGameProtocol( ProtocolGame_SendRequest.WakeCard( (byte)m_CardInfo.BagID, (uint)m_CardInfo.bagSlot, ds ) );
		PanelManagerCtrl.ShowWait();
	}
	private void CreateMatirialList()
	{
		var tempList = new List<UseItemData>();
		foreach( var pair in DataManager.Instance.ItemData )
		{
			var ue = pair.Value; if( ue.ItemType == GameEnum.RuneItemType ) { tempList.Add( ue ); }
		}
		m_BagList.Clear();
		// The loop walks tempList backwards, so items are created in reverse order and each name
		// carries its tempList index padded to three digits.
		for( var i = tempList.Count - 1; i >= 0; --i )
		{
			var item = Instantiate( m_BagEquipItemPrefab ) as GameObject; item.transform.parent = m_MatirialListGrid.transform;
			item.transform.localScale = Vector3.one; item.transform.localPosition = Vector3.zero; item.name = string.Format( "Rune {0:000}:   {1}", i, tempList[i].Id );
			var num = PlayerInfomation.Instance.BankBagData.GetNum( tempList[i].Id ); var bagItem = item.GetComponent<BagItem>();
			bagItem.Set( tempList[i].Id, num );
			m_BagList.Add( bagItem );
		}
		m_MatirialListGrid.Reposition();
	}
	/// <summary>
	/// Re-reads the bank bag count for every created item, keeping the item's ID.
	/// </summary>
	private void onBagUpdate( ) { for( var i = 0; i < m_BagList.Count; i++ ) { m_BagList[i].updateBagNum( m_BagList[i].ID, PlayerInfomation.Instance.BankBagData.GetNum( m_BagList[i].ID ) ); } }
	// ReSharper disable once UnusedMember.Local
	private void UpdateEquipmentInfo()
	{
		m_CardHolder.Set( m_CardInfo ); InitInfo(); CreateNeddMatirial();
	}
}
