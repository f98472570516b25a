/*
 * Clan button that opens ClanHome_Panel, or ClanHomeEmpty_Panel when the player has no clan, and
 * shows a badge with the applicant count. The count is recomputed in Start and on each
 * onClanApplicant event, which is subscribed in Start and removed in OnDestroy.
 */
using UnityEngine;

public class ClanShowBtn : MonoBehaviour
{
    [SerializeField]
    private GameObject m_NewGroup;
    [SerializeField]
    private NGUITexture m_Texture;
    [SerializeField]
    private XUIButton m_Button;
    private int m_ClanNum = 0; 

	void Start ()
    {
        ResourceManager.LoadTexture(m_Texture,"Clan_Icon");
        m_Button.AddClickDelegate(ClanDelegate);
        On_UpdateClan();
        MenuObject.Instance.onClanApplicant += On_UpdateClan;

    }

    void OnDestroy()
    {
        MenuObject.Instance.onClanApplicant -= On_UpdateClan;
    }


    void ClanDelegate(GameObject obj)
    {

        if(PlayerInfomation.Instance.Clan == null)
        {
            PanelManagerCtrl.BringIn("ClanHomeEmpty_Panel", SwitchType.Move);
        }
        else
        {
            PanelManagerCtrl.BringIn("ClanHome_Panel", SwitchType.Move);
        }
    }

    void On_UpdateClan()
    {
        if(PlayerInfomation.Instance.Clan == null)
        {
            m_ClanNum =0;
        }
        else if(PlayerInfomation.Instance.Clan.MyJob >= 1)
        {
            m_ClanNum = PlayerInfomation.Instance.Clan.ApplicantList.Count;
        }
        else
        {
            m_ClanNum =0;
        }
        UpdateStatus();
    }

    private void UpdateStatus()
    {
        if (m_ClanNum > 0)
        {
            m_NewGroup.SetActive(true);
            NGUILabel[] text = m_NewGroup.GetComponentsInChildren<NGUILabel>();
            // The count is written to the first NGUILabel found under the badge.
            text[0].text = m_ClanNum.ToString();
        }
        else
        {
            m_NewGroup.SetActive(false);
        }
    }
}
