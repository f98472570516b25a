/*
 * Drop-down menu panel opened by a DropdownButton. Show records the calling button and places the
 * panel. Each AddItem call appends one button and resizes the background, frame and bottom group
 * to the new item count. The panel closes when an item is clicked, or when the panel itself is
 * clicked if DestroyWhenClickOut is set. On destruction it tells the calling button whether an
 * item was chosen.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
///  类名：Panel_DropDown
///  类职能：下拉列表
/// </summary>
public class Panel_DropDown : MonoBehaviour
{
	/// <summary>
	/// Assigned in Awake, so it refers to the panel that awoke most recently.
	/// </summary>
	public static Panel_DropDown Instance ;
	[SerializeField] private GameObject m_ItemPrefab;
	[SerializeField] private NGUIGrid m_Grid ;
	[SerializeField] private NGUISprite m_BackSprite ;
	[SerializeField] private NGUISprite m_FrameSprite ;
	[SerializeField] private Transform m_BottomGroup;

	private List<XUIButton> m_Items = new List<XUIButton>() ;
	private DropdownButton m_CallButton;
	/// <summary>
	/// Set only by an item click; OnDestroy reads it to tell the caller whether the menu closed
	/// with a choice.
	/// </summary>
	private bool m_ValidSelect;

	private void Awake()
	{
		Instance = this;
	}

	void Start ()
	{

	}
	
	private void OnDestroy()
	{
		if(m_CallButton != null)
		{
			// Passes false when the panel was closed by clicking on it outside any item, and true
			// after an item click.
			m_CallButton.FinishSelect(m_ValidSelect);
		}
	}

	public void Show(DropdownButton btn, Vector3 position)
	{
		m_CallButton = btn;

		transform.position = position;
		Vector3 lpos = transform.localPosition;
		// After the world placement, shifts the panel 10 units along negative z in its parent's
		// space.
		lpos.z -= 10;
		transform.localPosition = lpos;
	}

	public void AddItem(string name, NGUIEventListener.VoidDelegate del)
	{
		AddItem(name,del,0);
	}

	public void AddItem(string name, NGUIEventListener.VoidDelegate del,int num)
	{
		GameObject obj = GameObject.Instantiate(m_ItemPrefab) as GameObject;
		Transform t =obj.transform;
		t.parent = m_Grid.transform;
		t.localScale = Vector3.one;
		t.localPosition = Vector3.zero;

		XUIButton btn = obj.GetComponent<XUIButton>();
		m_Items.Add(btn);


		DropdownMenuItem item = obj.GetComponent<DropdownMenuItem>();
		item.Set(name);
		item.SetNum(num);


		// The panel's own handler is registered before the caller's delegate, so a click both
		// marks the selection valid and requests the dialog's destruction, alongside the item's
		// own action.
		btn.AddClickDelegate(ButtonClickDelegate);
		btn.AddClickDelegate(del);

		m_Grid.Reposition();

		// Sizes follow the item count. With cellHeight 40 and three items, the back sprite is 120
		// high, the frame is 40/2*3+20 = 80, and the bottom group sits at y = -120.
		Vector3 scale = m_BackSprite.transform.localScale;
		scale.y = m_Grid.cellHeight * m_Items.Count;
		m_BackSprite.transform.localScale = scale;

		scale = m_FrameSprite.transform.localScale;
		scale.y = m_Grid.cellHeight / 2f * m_Items.Count +20f ;
		m_FrameSprite.transform.localScale = scale;

		Vector3 pos = m_BottomGroup.localPosition;
		pos.y = -m_Grid.cellHeight * m_Items.Count;
		m_BottomGroup.localPosition = pos;

		if(m_Items.Count>1)
		{
			// Turns on the divider of the item that was last before this one, so lines appear
			// between items but never below the last one.
			Transform divider = m_Items[m_Items.Count-2].transform.Find("Group_Line");
			divider.gameObject.SetActive(true);
		}
	}

	public XUIButton GetButton(int idx)
	{
		// An index at or past the item count returns null.
		if(idx<m_Items.Count)
		{
			return m_Items[idx];
		}
		return null;
	}

	void ButtonClickDelegate(GameObject obj)
	{
		m_ValidSelect = true;
		PanelManagerCtrl.DestroyDialog("DropDown_Dlg");
	}
	
	public bool DestroyWhenClickOut = true;
	
	void OnClick()
	{
		if(DestroyWhenClickOut)
		{
			PanelManagerCtrl.DestroyDialog("DropDown_Dlg");
		}
	}
}
