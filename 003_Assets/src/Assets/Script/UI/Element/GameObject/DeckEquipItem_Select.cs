/*
 * Adds two kinds of selection highlight and an optional stats panel to an equipment item. Select
 * and SelectBound first clear both highlight sets and then turn one set on, so only one kind shows
 * at a time. isSelected follows whichever of them ran last. Whether the stats panel shows is kept
 * in a static flag shared by all instances and applied again on Start and Set.
 */
using UnityEngine;

public class DeckEquipItem_Select : DeckEquipItem
{


    [SerializeField]
    protected EquipmentStats m_StatsPanel;

    [SerializeField]
    private NGUISprite[] m_SelectSprite;
    [SerializeField]
    private GameObject[] m_SelectBoundSprite;



    public bool isSelected = false;
    /// <summary>
    /// Static, so a choice made on one item carries over to every item set up later.
    /// </summary>
    protected static bool m_ShowStats = false;

    protected override void Start()
    {
        base.Start();
        OnStats(m_ShowStats);
    }

    public override void Set(EquipmentInfo cardInfo)
    {
        base.Set(cardInfo);
        if (m_StatsPanel != null)
        {
            m_StatsPanel.Set(cardInfo);
        }
        OnStats(m_ShowStats);
    }

    public void Select(bool val)
    {
        UnSelect();
        foreach (NGUISprite item in m_SelectSprite)
        {
            NGUITools.SetActive(item.gameObject, val);
        }
        isSelected = val;
    }

    private void UnSelect()
    {
        bool val = false;
        foreach (NGUISprite item in m_SelectSprite)
        {
            NGUITools.SetActive(item.gameObject, val);
        }

        foreach (var item in m_SelectBoundSprite)
        {
            NGUITools.SetActive(item, val);
        }
    }

    public void SelectBound(bool val)
    {
        UnSelect();
        foreach (var item in m_SelectBoundSprite)
        {
            NGUITools.SetActive(item, val);
        }
        isSelected = val;
    }
    /// <summary>
    /// Always true here; subclasses can override it to refuse selection.
    /// </summary>
    public virtual bool CanSelect()
    {
        return true;
    }

    /// <summary>
    /// The flag is stored even when the panel is hidden because Equip is null, so later items with
    /// equipment still follow it.
    /// </summary>
    void OnStats(bool show)
    {
        if (m_StatsPanel != null)
        {
            if (Equip != null)
            {
                NGUITools.SetActive(m_StatsPanel.gameObject, show);
            }
            else
            {
                NGUITools.SetActive(m_StatsPanel.gameObject, false);
            }
        }

        m_ShowStats = show;
    }
}
