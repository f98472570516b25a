/*
 * Fills one row of a clan ranking list with the member's name, a rank label and a damage score.
 * The rank label's localized format, colour and font size depend on whether the rank is in the top
 * three. Clicking the row opens the "RandCardShow_Dlg" dialog and passes it the name shown in the
 * row.
 */
using UnityEngine;

public class ClanRankItem : MonoBehaviour
{
    [SerializeField]
    private NGUILabel m_Ranging;
    [SerializeField]
    private NGUILabel m_RankName;
    [SerializeField]
    private NGUILabel m_Damage;

    void Start ()
    {

    }

    public void Set(GuildPveRankings info,int Rank)
    {
        m_RankName.text = info.Name;
        // Ranks 1, 2 and 3 each get their own format key, colour and font size of 110, 90 or 80.
        // Any other rank, including zero or a negative value, uses "fPVPRankZ" at size 70.
        if(Rank == 1)
        {
            m_Ranging.text = string.Format(StringLoc.Loc("fPVPRank1"), Rank);
            m_Ranging.color = new Color(255f / 255f, 0.76f, 0f / 255f, 255f / 255f);
            m_Ranging.fontSize = 110;
        }
        else if(Rank == 2)
        {
            m_Ranging.text = string.Format(StringLoc.Loc("fPVPRank2"), Rank);
            m_Ranging.color = new Color(206f / 255f, 206f / 255f, 206f / 255f, 255f / 255f);
            m_Ranging.fontSize = 90;
        }
        else if (Rank == 3)
        {
            m_Ranging.text = string.Format(StringLoc.Loc("fPVPRank3"), Rank);
            m_Ranging.color = new Color(188f / 255f, 120f / 255f, 72f / 255f, 255f / 255f);
            m_Ranging.fontSize = 80;
        }
        else
        {
            m_Ranging.text = string.Format(StringLoc.Loc("fPVPRankZ"), Rank);
            m_Ranging.color = new Color(187f / 255f, 156f / 255f, 105f / 255f, 255f / 255f);
            m_Ranging.fontSize = 70;
        }
        // The damage value is passed unchanged into the localized "fPVPScore" format.
        m_Damage.text = string.Format(StringLoc.Loc("fPVPScore"), info.Damage);
        
    }

    void OnClick()
    {
        PanelManagerCtrl.ShowDialog("RandCardShow_Dlg");
        // Passes the label text rather than the ranking info, so the dialog gets whatever name Set
        // last wrote.
        PanelManagerCtrl.GetDialogComponent<Panel_CardShow>("RandCardShow_Dlg").Set(m_RankName.text);
    }

	
}
