using UnityEngine;

// An area of the catch game's area list (Panel_SelectArea): a click starts the small game there with the chosen ticket.
public class AreaItem : MonoBehaviour
{
	[SerializeField]
	NGUILabel m_NameText;
	[SerializeField]
	GameObject m_ShowObj;

	int m_Region;
	int m_TicketID;
	ESmallGameType m_Type;

	public void set(string name, int region, int ticketID, bool isShow)
	{
		m_NameText.text = name;
		m_Region = region;
		m_TicketID = ticketID;
		NGUITools.SetActive(m_ShowObj, isShow);
	}

	public void SetType(ESmallGameType type)
	{
		m_Type = type;
	}

	void OnClick()
	{
		CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.CreateSmallGame(m_Type, m_TicketID, m_Region));
		PanelManagerCtrl.ShowWait();
	}
}
