/*
 * A scrollable grid of selectable deck items. Init rebuilds the grid from a card list over several
 * frames and tracks the selection, up to MaxSelect items. Init cancels any build still running,
 * clears the selection and reports the empty state before rebuilding. Item clicks reach
 * ItemClickDelegate, which toggles selection, enforces single-pick or a capped multi-pick, and
 * shows the clicked card in the info panel. onSelectBound fires for each item selected or
 * deselected, and UpdateState passes the full selected card list to onSelectChange.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CardSelectPanel : MonoBehaviour
{

    public List<DeckItem_Select> SelectItems
    {
        get { return m_SelectItems; }
    }

    /// <summary>
    /// The setter refreshes the counter at once; for example, with 2 selected, setting 5 shows
    /// "2/5".
    /// </summary>
    public int MaxSelect
    {
        get { return m_MaxSelectItem; }
        set
        {
            m_MaxSelectItem = value;
            m_SelectCountText.text = string.Format("{0}/{1}", m_SelectItems.Count, m_MaxSelectItem);
        }
    }

    public delegate void OnSelectChange(List<CardInfo> itemList);
    public delegate void OnSelectBound(DeckItem_Select tDs, bool isSelect);

    public OnSelectChange onSelectChange;
    public OnSelectBound onSelectBound;

    [SerializeField]
    BoxCollider m_Box;
    [SerializeField]
    NGUILabel m_SelectCountText;

    [SerializeField]
    Panel_CardInfo m_InfoPanel;
    [SerializeField]
    NGUIDraggablePanel m_Panel;
    [SerializeField]
    NGUIGrid m_Grid;
    [SerializeField]
    List<DeckItem_Select> m_Items;
    [SerializeField]
    GameObject m_DeckItemPrefab;
    [SerializeField]
    int m_MaxSelectItem = 1;

    List<DeckItem_Select> m_SelectItems = new List<DeckItem_Select>();

    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// Dropping both delegates means the destroyed panel no longer holds references to its
    /// listeners.
    /// </summary>
    void OnDestroy()
    {
        onSelectChange = null;
        onSelectBound = null;
    }

    public void SetPrefab(GameObject obj)
    {
        m_DeckItemPrefab = obj;
    }

    public void Init(List<CardInfo> cardList)
    {
        // The coroutine is stopped by name, which only works because initCards is also started by
        // its string name.
        StopCoroutine("initCards");
        m_SelectItems.Clear();
        // The detail panel is cleared and the empty selection is reported before the rebuild
        // begins.
        m_InfoPanel.ShowDetail(null);
        UpdateState();
        StartCoroutine("initCards", cardList);
    }

    /// <summary>
    /// When a box collider is assigned, the selection counter label is hidden.
    /// </summary>
    public void UpBox()
    {
        if (m_Box != null)
        {
            NGUITools.SetActive(m_SelectCountText.gameObject, false);
        }
    }

    IEnumerator initCards(List<CardInfo> cardList)
    {
        int idx = 0;
        int i = 0;

        foreach (CardInfo info in cardList)
        {

            // Existing items are reused first. Only cards beyond the current item count
            // instantiate a new prefab, which is wired to this panel's click handler, drag panel
            // and radio-button root.
            if (idx < m_Items.Count)
            {

                m_Items[idx].Set(info);
            }
            else
            {

                GameObject newitem = Instantiate(m_DeckItemPrefab) as GameObject;
                DeckItem_Select ditem = newitem.GetComponent<DeckItem_Select>();
                newitem.transform.parent = m_Grid.transform;
                newitem.transform.localScale = Vector3.one;
                // For example, index 7 gets the name "CardItem007".
                newitem.name = string.Format("CardItem{0:000}", idx);
                newitem.GetComponent<XUIButton>().AddClickDelegate(ItemClickDelegate);

                newitem.GetComponent<NGUIDragPanelContents>().draggablePanel = m_Panel;
                newitem.GetComponent<NGUICheckbox>().radioButtonRoot = m_Grid.transform;
                ditem.Set(info);
                m_Items.Add(ditem);
            }

            // Every reused or new item starts unselected, and the NGUIPanel component on its card
            // is destroyed.
            m_Items[idx].Select(false);
            Destroy(m_Items[idx].Card.GetComponent<NGUIPanel>());
            idx++;

            // After every three cards, the grid is repositioned and two frames pass. For example,
            // ten cards pause after the 3rd, 6th and 9th.
            if (++i > 2)
            {
                i = 0;
                m_Grid.Reposition();
                yield return null;
                yield return null;

            }
        }

        // Items left over from a longer earlier list are destroyed. Removing at the same index
        // shrinks the list until its count equals idx.
        while (idx < m_Items.Count)
        {
            Destroy(m_Items[idx].gameObject);
            m_Items.RemoveAt(idx);
        }
        m_Grid.Reposition();
        yield break;
    }

    void ItemClickDelegate(GameObject obj)
    {
        DeckItem_Select d = obj.GetComponent<DeckItem_Select>();
        // Clicking an item that is already selected deselects it and reports false to
        // onSelectBound.
        if (d.isSelected)
        {
            d.Select(false);
            if (onSelectBound != null) onSelectBound(d, false);
            m_SelectItems.Remove(d);
            UpdateState();
        }
        else if (d.CanSelect())
        {
            // In single-pick mode, the previous choice is deselected and replaced. onSelectBound
            // is raised only for the new item, not for the one replaced.
            if (m_MaxSelectItem == 1)
            {
                if (m_SelectItems.Count > 0)
                {
                    m_SelectItems[0].Select(false);
                    m_SelectItems.Clear();
                }
                d.Select(true);
                if (onSelectBound != null) onSelectBound(d, true);

                m_SelectItems.Add(d);
                UpdateState();
            }
            else
            {
                // In multi-pick mode, a click at the cap shows a localized popup with the maximum
                // filled in, and changes nothing.
                if (m_SelectItems.Count < m_MaxSelectItem)
                {
                    d.Select(true);
                    if (onSelectBound != null) onSelectBound(d, true);
                    m_SelectItems.Add(d);
                    UpdateState();
                }
                else
                {
                    string msg = string.Format(StringLoc.Loc("eCardSelectBaxMax"), m_MaxSelectItem);
                    PanelManagerCtrl.ShowPopup(msg, null);
                }
            }
        }
        // The clicked card's details are shown in every case, including a deselect or a rejected
        // pick.
        m_InfoPanel.ShowDetail(d.Card.Info);
    }

    void UpdateState()
    {
        // Each call builds a new CardInfo list from the current selection, in the order the items
        // were picked.
        m_SelectCountText.text = string.Format("{0}/{1}", m_SelectItems.Count, m_MaxSelectItem);

        if (onSelectChange != null)
        {
            List<CardInfo> itemlist = new List<CardInfo>();

            foreach (DeckItem_Select s in m_SelectItems)
            {
                itemlist.Add(s.Card.Info);
            }


            onSelectChange(itemlist);


        }
    }
}
