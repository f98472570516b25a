/*
 * One row of the friend-code reward list, showing the required friend count, the reward card and
 * whether the player has reached it.
 */
using UnityEngine;

public class InviteItem : MonoBehaviour {
	
	FriendCodeRewardCountData m_FriendCodeRewardCountData;
	[SerializeField]
	private CardHolder m_CardHolder;
	[SerializeField]
	private NGUILabel m_Level;
	[SerializeField]
	private GameObject m_ObjectCollection;
	
	// Use this for initialization
	void Start () {
	}
	
	public void Set( FriendCodeRewardCountData t_FriendCodeRewardCountData )
	{
		m_FriendCodeRewardCountData = t_FriendCodeRewardCountData;
		m_Level.text =  m_FriendCodeRewardCountData.FriendCount.ToString();
		
		// Only RewardType 1 shows a card. The NGUIPanel component on the card object is then
		// destroyed.
		if (m_CardHolder != null && m_FriendCodeRewardCountData.RewardType == 1)
		{
			m_CardHolder.Set( new CardInfo(t_FriendCodeRewardCountData.ItemID) );
            NGUIPanel l_NGUIPanel = m_CardHolder.Card.GetComponent<NGUIPanel>();
            Destroy(l_NGUIPanel);
		}
		
		// The row is marked collected once the used friend-code count reaches FriendCount, for
		// example 3 used against a threshold of 3.
		NGUITools.SetActive(m_ObjectCollection, PlayerInfomation.Instance.Usedfriendcodecount >= m_FriendCodeRewardCountData.FriendCount);
	}
	
	
    /// <summary>
    /// Opens the card detail dialog for the card held here. This needs m_CardHolder to hold a card,
    /// which only RewardType 1 sets.
    /// </summary>
    private void OnClick()
    {
       PanelManagerCtrl.ShowDialog("CardDetail_Dlg");
       PanelManagerCtrl.GetDialogComponent<Panel_CardDetailManage>("CardDetail_Dlg").Set(new CardInfo(m_CardHolder.Card.Info.ID, true));
    }
}
