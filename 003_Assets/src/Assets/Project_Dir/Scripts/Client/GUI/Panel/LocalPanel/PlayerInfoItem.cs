/*
 * Fills one player row (name, optional level, lead card, PVP rank and win rate) from a PlayerInfo
 * and keeps that PlayerInfo in Info.
 */
using UnityEngine;

public class PlayerInfoItem : MonoBehaviour {
    [SerializeField]
    private NGUILabel m_NameText;
    [SerializeField]
    private NGUILabel m_LevelText;
    [SerializeField]
    private CardHolder m_CardHolder;
    [SerializeField]
    private NGUILabel m_RankText;
    [SerializeField]
    private NGUILabel m_WinText;
    public PlayerInfo Info { get; set; }

	public virtual void Set (PlayerInfo info) {
        Info = info;
        m_NameText.text = info.Name;
        if (m_LevelText != null) {
            m_LevelText.text = string.Format(StringLoc.Loc("fLv"), info.Level); ;
        }
        // The lead card is optional. When it is present, the NGUIPanel component is removed from
        // the card object after the holder sets it.
        if (info.LeadCard != null)
        {
            m_CardHolder.Set(info.LeadCard);
            Destroy(m_CardHolder.Card.GetComponent<NGUIPanel>());
        }
        m_RankText.text = string.Format(StringLoc.Loc("fPlayerRank"), info.PVPRank);
        m_WinText.text = string.Format(StringLoc.Loc("fPlayerWin"), info.WinRate);

	}
}
