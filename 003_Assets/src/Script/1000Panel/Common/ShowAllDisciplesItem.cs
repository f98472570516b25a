/*
 * Shows or hides m_Content as an indicator that some card can be improved. It is recomputed on
 * start and on every bag update through MenuObject's onBagUpdate event, which OnDestroy
 * unsubscribes from.
 */
using UnityEngine;

public class ShowAllDisciplesItem : MonoBehaviour
{
    [SerializeField]
    private GameObject m_Content;

    // Use this for initialization
    void Start()
    {
        MenuObject.Instance.onBagUpdate += CalculateCanEquipmentCompoundNum;
        CalculateCanEquipmentCompoundNum();
    }

    void OnDestroy()
    {
        MenuObject.Instance.onBagUpdate -= CalculateCanEquipmentCompoundNum;
    }

    void CalculateCanEquipmentCompoundNum()
    {
        // Hidden first so it stays hidden when no card qualifies, including when both collections
        // are empty; the first qualifying card shows it and ends the scan.
        NGUITools.SetActive(this.m_Content, false);

        // 已经上阵的卡是否可以升级
        foreach (var i in PlayerInfomation.Instance.DeckData)
        {
            CardInfo cInfo = i.Value;
            if (cInfo.EquipmentCanUpgrade)
            {
                NGUITools.SetActive(this.m_Content, true);
                return;
            }
            else if (cInfo.CardCanUpgrade)
            {
                NGUITools.SetActive(this.m_Content, true);
                return;
            }
            else if (cInfo.CardCanEvolve())
            {
                NGUITools.SetActive(this.m_Content, true);
                return;
            }
        }

        // 仓库卡是否可以升级
        foreach (var i in PlayerInfomation.Instance.BagData)
        {
            // Bag cards only count when HaveTest passes, so a bag card below rarity 3 never shows
            // the indicator, while deck cards count at any rarity.
            CardInfo cInfo = i.Value;
            if (cInfo.EquipmentCanUpgrade && HaveTest(cInfo))
            {
                NGUITools.SetActive(this.m_Content, true);
                return;
            }
            else if (cInfo.CardCanUpgrade && HaveTest(cInfo))
            {
                NGUITools.SetActive(this.m_Content, true);
                return;
            }
            else if (cInfo.CardCanEvolve() && HaveTest(cInfo))
            {
                NGUITools.SetActive(this.m_Content, true);
                return;
            }
        }
    }
    /// <summary>
    /// 测试条件 品质大于银卡
    /// </summary>
    bool HaveTest(CardInfo tCI)
    {
        // Rarity 3 and above passes.
        if (tCI.Data.Rarity < 3)
            return false;
        return true;
    }
}
