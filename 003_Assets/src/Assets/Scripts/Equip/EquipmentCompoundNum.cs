/*
 * Keeps a badge current by counting the bag equipment that can be compounded and showing that
 * number. When there is none, it can instead light a separate icon if any deck card has something
 * to upgrade, evolve or augment. The count reruns on every bag update event, subscribed in Start
 * and removed in OnDestroy, and isInit also runs it once at Start.
 */
using UnityEngine;

public class EquipmentCompoundNum : MonoBehaviour
{
    [SerializeField]
    GameObject m_Content;

    [SerializeField]
    NGUILabel m_Num;

    [SerializeField]
    GameObject m_Icon;

    public bool isInit = false;
    public bool isDeck = true;

    void Start()
    {
        MenuObject.Instance.onBagUpdate += CalculateCanEquipmentCompoundNum;

        if (isInit)
        {
            CalculateCanEquipmentCompoundNum();
        }
    }

    void OnDestroy()
    {
        MenuObject.Instance.onBagUpdate -= CalculateCanEquipmentCompoundNum;
    }

    void CalculateCanEquipmentCompoundNum()
    {
        // The icon starts hidden on every pass, so it shows only when a check below finds
        // something.
        if (m_Icon != null)
        {
            NGUITools.SetActive(m_Icon, false);
        }

        int canCompostNum = 0;
        foreach (var item in PlayerInfomation.Instance.EquipmentBagData)
        {
            EquipmentInfo info = item.Value;
            if (info.CanCompound)
            {
                ++canCompostNum;
            }
        }

        if (canCompostNum == 0)
        {
            NGUITools.SetActive(m_Content, false);
        }
        else
        {
            // A nonzero count wins: the number is shown and the deck checks are skipped, so the
            // icon stays hidden.
            NGUITools.SetActive(m_Content, true);
            m_Num.text = canCompostNum.ToString();
            return;
        }

        if (m_Icon == null)
        {
            return;
        }

        // The four scans run in order: equipment upgrade, card upgrade, evolve, then augment. The
        // first hit shows the icon and stops, and the icon looks the same whichever flag was
        // found.
        if (isDeck)
        {
            foreach (var item in PlayerInfomation.Instance.DeckData)
            {
                CardInfo info = item.Value;
                if (info.EquipmentCanUpgrade)
                {
                    NGUITools.SetActive(m_Icon, true);
                    return;
                }
            }
            foreach (var item in PlayerInfomation.Instance.DeckData)
            {
                CardInfo info = item.Value;
                if (info.CardCanUpgrade)
                {
                    NGUITools.SetActive(m_Icon, true);
                    return;
                }
            }
            foreach (var item in PlayerInfomation.Instance.DeckData)
            {
                CardInfo info = item.Value;
                if (info.CardCanEvolve())
                {
                    NGUITools.SetActive(m_Icon, true);
                    return;
                }
            }
            foreach (var item in PlayerInfomation.Instance.DeckData)
            {
                CardInfo info = item.Value;
                if (info.CardAugment == true)
                {
                    NGUITools.SetActive(m_Icon, true);
                    return;
                }
            }
        }
    }

}
