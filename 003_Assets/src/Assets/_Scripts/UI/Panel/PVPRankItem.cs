/*
 * Fills one PVP ranking row from a PlayerInfo: the player's name, rank and score, a background
 * chosen by rank, and one card slot per deck index. The second Set overload reuses the first, then
 * rewrites the score with a different localization key.
 */
using System.Collections.Generic;
using UnityEngine;

public class PVPRankItem : MonoBehaviour 
{
    [SerializeField]
    private List<CardHolder> m_Cards;

    [SerializeField]
    private NGUIGrid m_Grid;

    [SerializeField]
    private NGUILabel m_NameText;
    [SerializeField]
    private NGUILabel m_RankText;
    [SerializeField]
    private NGUILabel m_ScoreText;
    [SerializeField]
    private XUIButton m_ChallengeBtn;

    [SerializeField]
    private List<GameObject> m_BgList;

    void Start()
    {
        
    }

	/// <summary>
	/// Deck entries are keyed by slot index, so slot i is filled only when the deck has key i, and
	/// the rest are hidden. Each shown card loses its NGUIPanel component. The grid is laid out
	/// again after slots are shown or hidden.
	/// </summary>
	public void Set(PlayerInfo info)
    {
        m_NameText.text =info.Name;
        m_RankText.text = string.Format(StringLoc.Loc("fPVPRank"), info.PVPRank);
        m_ScoreText.text = string.Format(StringLoc.Loc("fPVPScore"), info.PVPScore);

        SetBg(info.PVPRank - 1);

        for (int i = 0; i < m_Cards.Count; i++)
        {

            m_Cards[i].MakeEmpty();
            if (info.Deck.ContainsKey(i))
            {
                m_Cards[i].gameObject.SetActive(true);
                m_Cards[i].Set(info.Deck[i]);

                Destroy(m_Cards[i].Card.GetComponent<NGUIPanel>());
            }
            else
            {
                m_Cards[i].gameObject.SetActive(false);
            }
        }

        m_Grid.Reposition();
	}


    public void Set(PlayerInfo info, string tValue)
    {
        Set(info);
        m_ScoreText.text = string.Format(StringLoc.Loc(tValue), info.PVPScore);
    }

    /// <summary>
    /// The index is rank minus 1, clamped to the last background, and expects rank 1 or higher.
    /// With 3 backgrounds, rank 1 uses index 0 and rank 7 uses index 2. An empty list shows
    /// nothing.
    /// </summary>
    private void SetBg(int tIndex)
    {
        for (int i = 0; i < m_BgList.Count; i++)
        {
            NGUITools.SetActive(m_BgList[i], false);
        }

        if (tIndex > m_BgList.Count - 1)
        {
            tIndex = m_BgList.Count - 1;
        }

        if (m_BgList.Count!=0&&tIndex<m_BgList.Count)
        {
            NGUITools.SetActive(m_BgList[tIndex], true);
        }

    }
}
