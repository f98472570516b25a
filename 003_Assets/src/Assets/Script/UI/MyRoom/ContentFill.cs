/*
 * Pages a fixed set of ContentFillItem slots: Reset returns to page 1, and FillPage works out each
 * slot's overall index and writes the page label from m_PageTextFormat.
 */
using UnityEngine;
using System.Collections.Generic;

public class ContentFill : MonoBehaviour
{
    [SerializeField]
    protected List<ContentFillItem> m_Items;

    [SerializeField]
    NGUILabel m_PageText;
    [SerializeField]
    XUIButton m_NextPageBtn;
    [SerializeField]
    XUIButton m_PrevPageBtn;

    protected int m_CurrentPage = 1;
    protected int m_AllPage = 1;
    protected string m_PageTextFormat = "{0}/{1}";

    void Start()
    {

    }

    protected void Reset()
    {
        m_CurrentPage = 1;
        FillPage();
    }

    protected void FillPage()
    {
        int index;
        for (int i = 0; i < m_Items.Count; ++i)
        {
            // Slot i on page p maps to (p - 1) × slot count + i, so with 4 slots, slot 0 on page 2
            // is index 4.
            index = (m_CurrentPage - 1) * m_Items.Count + i;
        }

        m_PageText.text = string.Format(m_PageTextFormat, m_CurrentPage, m_AllPage);
    }
}
