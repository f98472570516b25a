/*
 * Runs the card order dialog. Set ticks the element checkboxes from a filter and ticks the order
 * button for a given type. OK builds a new filter from the ticked elements and picks a comparer
 * from the first ticked order button. It then passes both to onSelect subscribers and closes
 * "Order_Dlg". Cancel only closes the dialog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Panel_CardOrder : MonoBehaviour
{
	[SerializeField]
	List<NGUICheckbox> m_ElementChecks;
	[SerializeField]
	List<NGUICheckbox> m_OrderButton;
	[SerializeField]
	XUIButton m_OkButton;
	[SerializeField]
	XUIButton m_CancelButton;
	CardOrderType m_OrderType;

	public delegate void on_Select( CardCompare cmp, CardFilter cf );
	/// <summary>
	/// Backing delegate for onSelect. It is null while nobody is subscribed, so OkDelegate checks
	/// it before calling.
	/// </summary>
	on_Select nc;
	public event on_Select onSelect
	{
		add
		{
			nc += value;
		}

		remove
		{
			nc -= value;
		}
	
	}

	void Start ()
	{
		m_OkButton.AddClickDelegate( OkDelegate );
		m_CancelButton.AddClickDelegate( CancelDelegate );
	}

	public void Set( CardOrderType type, CardFilter cf )
	{
		for ( int i = 0; i < m_ElementChecks.Count; i++ )
		{
			// Checkbox index i stands for element value i+1; for example, checkbox 0 stands for
			// element 1.
			m_ElementChecks[i].isChecked = cf.ElementSet.Contains( i+1 );
		}
		// The enum value is used directly as a list index, so m_OrderButton must be arranged in
		// CardOrderType order. Other order buttons are not unticked here.
		m_OrderButton[( int )type].isChecked = true;
		m_OrderType = type;
	}

	void OkDelegate( GameObject obj )
	{
	    CardFilter cf = new CardFilter();
		// Cleared so the filter holds only the ticked elements, whatever the constructor put in
		// it.
		cf.ElementSet.Clear();
		for ( int i = 0; i < m_ElementChecks.Count; i++ )
		{
			if ( m_ElementChecks[i].isChecked )
			{
				cf.ElementSet.Add( i+1 );
			}
		}
		// With no element ticked, a popup is shown and the dialog stays open.
		if ( cf.ElementSet.Count == 0 )
		{
			PanelManagerCtrl.ShowPopup( StringLoc.Loc( "eFilterNoSelect" ), null );
			return;
		}
	    CardCompare cmp = null;
		// The first ticked button wins, and its index is cast to CardOrderType. High cases pass
		// true and Low cases pass false. If no button is ticked, cmp stays null and is passed on
		// as is.
		for ( int i = 0; i < m_OrderButton.Count; i++ )
		{
			if ( m_OrderButton[i].isChecked )
			{
				switch ( ( CardOrderType )i )
				{
					case CardOrderType.LevelHigh:
						cmp = new CardCompareLevel( true );
						break;
					case CardOrderType.LevelLow:
						cmp = new CardCompareLevel( false );
						break;
					case CardOrderType.RarityHigh:
						cmp = new CardCompareRare( true );
						break;
					case CardOrderType.RarityLow:
						cmp = new CardCompareRare( false );
						break;
					case CardOrderType.PowerHigh:
						cmp = new CardComparePower( true );
						break;
					case CardOrderType.PowerLow:
						cmp = new CardComparePower( false );
						break;
					case CardOrderType.AtkHigh:
						cmp = new CardCompareAtk( true );
						break;
					case CardOrderType.AtkLow:
						cmp = new CardCompareAtk( false );
						break;
					// Any index outside the listed cases falls back to power, high first.
					default:
						cmp = new CardComparePower( true );
						break;
				}
				break;
			}
		}
		if ( nc != null )
		{
			nc( cmp, cf );
		}
		PanelManagerCtrl.DestroyDialog( "Order_Dlg" );
	}

	void CancelDelegate( GameObject obj )
	{
		PanelManagerCtrl.DestroyDialog( "Order_Dlg" );
	}
}
