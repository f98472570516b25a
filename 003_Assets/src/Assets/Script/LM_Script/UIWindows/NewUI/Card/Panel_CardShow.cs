/*
 * Shows one player's defensive bag cards in a dialog. Set puts the player name into the title,
 * shows a wait indicator and requests that player's leaderboard details. The result event,
 * subscribed in Start and removed in OnDestroy, fills the card holders. The close button destroys
 * the dialog by its name.
 */
using UnityEngine;
using System.Collections.Generic;
using System;


public class Panel_CardShow : MonoBehaviour
{
	[SerializeField]
	private XUIButton m_CloseBtn;

	[SerializeField]
	private List<CardHolder> m_Cards;

    [SerializeField]
    private NGUILabel m_CardShowTitle;

	void Start()
	{
		m_CloseBtn.AddClickDelegate(DelegateClose);
        MenuObject.Instance.onGetLeaderboardDetailInfoResult += onGetLeaderboardDetailInfoResult;
	}

    void OnDestroy()
    {
        MenuObject.Instance.onGetLeaderboardDetailInfoResult -= onGetLeaderboardDetailInfoResult;
    }

	void DelegateClose(GameObject tObject)
	{
		PanelManagerCtrl.DestroyDialog("RandCardShow_Dlg");
	}

	public void Set(string tPlayName)
	{
        m_CardShowTitle.text = string.Format(StringLoc.Loc("tCardShowTitle"), tPlayName);
        PanelManagerCtrl.ShowWait();
		CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.GetLeaderboardDetailInfo(tPlayName));
	}
    void onGetLeaderboardDetailInfoResult(SLeaderBoardDetailInfo leaderboardDetailInfo)
    {
        // Each holder is cleared first, and holders past the item count are hidden; with five
        // holders and three items, the last two are hidden.
        for (int i = 0; i < m_Cards.Count; i++)
        {
            m_Cards[i].MakeEmpty();
            if (leaderboardDetailInfo.defBag.iteminfos.Count > i)
            {
                m_Cards[i].gameObject.SetActive(true);
                CardInfo info = new CardInfo((SItemInfo)leaderboardDetailInfo.defBag.iteminfos[i], (int)leaderboardDetailInfo.defBag.bagID);
                m_Cards[i].Set(info);
                // Removes the NGUIPanel component from the card object that the holder has just
                // set up.
                UnityEngine.Object.Destroy(m_Cards[i].Card.GetComponent<NGUIPanel>());
            }
            else
            {
                m_Cards[i].gameObject.SetActive(false);
            }
        }
    }
}
