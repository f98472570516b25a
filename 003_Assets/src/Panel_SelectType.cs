/*
 * A two-choice dialog. Set fills the title and button labels, stores one callback per side, and
 * disables the right button while MissionState is below GameEnum.StartHardMission. Clicking a side
 * closes the dialog, runs that side's callback once and clears it; the close button runs neither.
 */
using UnityEngine;

public class Panel_SelectType : MonoBehaviour 
{
	[SerializeField]
	private XUIButton m_LeftBtn;
	[SerializeField]
	private XUIButton m_RightBtn;
	[SerializeField]
	private XUIButton m_CloseBtn;

	[SerializeField]
	private NGUILabel m_LeftBtnText;
	[SerializeField]
	private NGUILabel m_TitleText;
	[SerializeField]
	private NGUILabel m_RightBtnText;

	public delegate void OnSelectLeft();

	public event OnSelectLeft onSelectLeft;
	public event OnSelectLeft onSelectRight;

	void Start()
	{
		m_LeftBtn.AddClickDelegate(DelegateLeft);
		m_RightBtn.AddClickDelegate(DelegateRight);

		m_CloseBtn.AddClickDelegate(DelegateClose);

	}

	public void Set(string TitleText,string LeftText,string RightText,OnSelectLeft tonSelectLeft,OnSelectLeft tonSelectRight)
	{
		m_TitleText.text = TitleText;
		m_LeftBtnText.text = LeftText;
		m_RightBtnText.text = RightText;

		onSelectLeft = tonSelectLeft;
		onSelectRight = tonSelectRight;

		LockBtn();
	}

	public void LockBtn()
	{
		// This only disables; nothing here re-enables the right button.
		if(PlayerInfomation.Instance.MissionState < GameEnum.StartHardMission)
		{
			m_RightBtn.isEnabled = false;
		}
	}

	//======BtnDelegate
	void DelegateLeft(GameObject fObj)
	{
		// Clearing the callback after the call stops a repeat click from invoking it again.
		ClosePanel();
		if (onSelectLeft != null)
		{
			onSelectLeft();
			onSelectLeft = null;
		}
	}
	
	void DelegateRight(GameObject fObj)
	{
		ClosePanel();
		if (onSelectRight != null)
		{
			onSelectRight();
			onSelectRight = null;
		}

	}

	void DelegateClose(GameObject fObj)
	{
		ClosePanel();
	}

	void ClosePanel()
	{
		PanelManagerCtrl.DestroyDialog(gameObject.name);
	}
}
