/*
 * Lets the player pick a clan badge from a row of buttons and writes it to the shared static
 * Panel_ClanCreate.m_Badge. Clicking a button marks it and unmarks all the others. OK stores the
 * choice, and both OK and Close reload the create dialog's icon before destroying this dialog.
 */
using UnityEngine;

public class Panel_ClanBadgeChoose : MonoBehaviour
{
    [SerializeField]
    XUIButton[] m_Btns;
    [SerializeField]
    XUIButton m_CloseBtn;
    [SerializeField]
    XUIButton m_OkBtn;

    /// <summary>
    /// Zero means no button was clicked, so OK leaves the current badge unchanged.
    /// </summary>
    int m_selectBadge = 0;


	// Use this for initialization
	void Start () {
        for (int i = 0; i < m_Btns.Length; i++)
        {
            m_Btns[i].AddClickDelegate(CheckDelegate);
            // Preselects the button whose badge matches the one already chosen in the create
            // dialog.
            if (m_Btns[i].gameObject.GetComponent<ClanBadgeChooseItem>().m_Badge == Panel_ClanCreate.m_Badge)
            {
                m_Btns[i].gameObject.GetComponent<ClanBadgeChooseItem>().Set(true);
            }
        }
        m_CloseBtn.AddClickDelegate(CloseDelegate);
        m_OkBtn.AddClickDelegate(OKDelegate);
	}
    void CheckDelegate(GameObject tObj)
    {
        tObj.GetComponent<ClanBadgeChooseItem>().Set(true);
        m_selectBadge = tObj.GetComponent<ClanBadgeChooseItem>().m_Badge;
        for (int i = 0; i < m_Btns.Length; i++)
        {
            if (m_Btns[i].gameObject != tObj)
            {
                m_Btns[i].gameObject.GetComponent<ClanBadgeChooseItem>().Set(false);
            }
        }
    }
    void CloseDelegate(GameObject obj)
    {
        PanelManagerCtrl.GetDialogComponent<Panel_ClanCreate>("ClanCreate_Dlg").Init();
        PanelManagerCtrl.DestroyDialog("ClanBadgeChoose_Dlg");
    }
    void OKDelegate(GameObject obj)
    {
        if (m_selectBadge != 0)
        {
            Panel_ClanCreate.m_Badge = m_selectBadge;
        }
        PanelManagerCtrl.GetDialogComponent<Panel_ClanCreate>("ClanCreate_Dlg").Init();
        PanelManagerCtrl.DestroyDialog("ClanBadgeChoose_Dlg");
    }
  
}
