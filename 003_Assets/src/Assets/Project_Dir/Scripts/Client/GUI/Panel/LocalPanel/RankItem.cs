/*
 * Fills one ranking row with the player's name, a rank label styled by position, and a score.
 */
using UnityEngine;

public class RankItem : MonoBehaviour {
    [SerializeField]
    private NGUILabel m_Ranging;
    [SerializeField]
    private NGUILabel m_RankName;
    [SerializeField]
    private NGUILabel m_Damage;

    void Start() {

    }

    public void Set(PlayerInfo info) {
        m_RankName.text = info.Name;
        // Ranks 1, 2 and 3 each get their own format key, color and font size (110, 90, 80); every
        // other rank uses size 70.
        if (info.PVPRank == 1) {
            m_Ranging.text = string.Format(StringLoc.Loc("fPVPRank1"), info.PVPRank);
            m_Ranging.color = new Color(1f, 0.76f, 0f);
            m_Ranging.fontSize = 110;
        } else if (info.PVPRank == 2) {
            m_Ranging.text = string.Format(StringLoc.Loc("fPVPRank2"), info.PVPRank);
            m_Ranging.color = new Color(0.80784315f, 0.80784315f, 0.80784315f);
            m_Ranging.fontSize = 90;
        } else if (info.PVPRank == 3) {
            m_Ranging.text = string.Format(StringLoc.Loc("fPVPRank3"), info.PVPRank);
            m_Ranging.color = new Color(0.7372549f, 0.47058824f, 0.28235295f);
            m_Ranging.fontSize = 80;
        } else {
            m_Ranging.text = string.Format(StringLoc.Loc("fPVPRankZ"), info.PVPRank);
            m_Ranging.color = new Color(0.73333335f, 0.6117647f, 0.4117647f);
            m_Ranging.fontSize = 70;
        }
        m_Damage.text = string.Format(StringLoc.Loc("fPVPScore"), info.PVPScore);
    }

    /// <summary>
    /// Runs the full Set, then replaces the score text using the given localization key.
    /// </summary>
    public void Set(PlayerInfo info,string tValue) {
        Set(info);
        m_Damage.text = string.Format(StringLoc.Loc(tValue),info.PVPScore);
    }
    /// <summary>
    /// Opens the card show dialog for the name currently in the label.
    /// </summary>
    void OnClick() {
        PanelManagerCtrl.ShowDialog("RandCardShow_Dlg");
        PanelManagerCtrl.GetDialogComponent<Panel_CardShow>("RandCardShow_Dlg").Set(m_RankName.text);
    }
}
