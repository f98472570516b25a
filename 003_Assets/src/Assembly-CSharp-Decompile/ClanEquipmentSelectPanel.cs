/*
 * Provides a scrollable equipment picker with a selection limit. Init cancels any running fill,
 * clears the selection and restarts initCards, which reuses existing DeckEquipItem_Select rows by
 * position, creates more from m_DeckItemPrefab and destroys leftovers. Clicks go to
 * ItemClickDelegate, which keeps m_SelectItems within m_MaxSelectItem and raises onSelectBound for
 * each item it selects or deselects. UpdateState then passes the selected EquipmentInfo list to
 * onSelectChange. SetPrefab is needed before Init whenever the list has more entries than existing
 * rows.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ClanEquipmentSelectPanel : MonoBehaviour
{
    [SerializeField]
    private BoxCollider m_Box;

    [SerializeField]
    private NGUILabel m_SelectCountText;

    [SerializeField]
    private NGUIDraggablePanel m_Panel;

    [SerializeField]
    private NGUIGrid m_Grid;

    [SerializeField]
    private List<DeckEquipItem_Select> m_Items;

    [SerializeField]
    private GameObject m_DeckItemPrefab;

    [SerializeField]
    private int m_MaxSelectItem = 1;

    /// <summary>
    /// Kept in click order; with a limit of 1, index 0 is the pick that a new click replaces.
    /// </summary>
    private List<DeckEquipItem_Select> m_SelectItems = new List<DeckEquipItem_Select>();

    public ClanEquipmentSelectPanel.OnSelectChange onSelectChange;

    public ClanEquipmentSelectPanel.OnSelectBound onSelectBound;

    public List<DeckEquipItem_Select> SelectItems
    {
        get
        {
            return m_SelectItems;
        }
    }

    public int MaxSelect
    {
        get
        {
            return m_MaxSelectItem;
        }
        set
        {
            m_MaxSelectItem = value;
            // Only refreshes the count label; items already selected beyond a lowered limit stay
            // selected.
            m_SelectCountText.text = string.Format("{0}", m_SelectItems.Count);
        }
    }

    private void Start()
    {
    }

    private void OnDestroy()
    {
        onSelectChange = null;
        onSelectBound = null;
    }

    public void SetPrefab(GameObject obj)
    {
        m_DeckItemPrefab = obj;
    }

    public void Init(List<EquipmentInfo> cardList)
    {
        // Stopping by name matches the string-started coroutine, so a second Init halts the
        // earlier fill before m_Items is reused.
        StopCoroutine("initCards");
        m_SelectItems.Clear();
        // Raises onSelectChange with an empty list.
        UpdateState();
        StartCoroutine("initCards", cardList);
    }

    public void UpBox()
    {
        if (m_Box != null)
        {
            NGUITools.SetActive(m_SelectCountText.gameObject, false);
        }
    }

    private IEnumerator initCards(List<EquipmentInfo> cardList)
    {

        int idx = 0;
        int i = 0;

        foreach (EquipmentInfo info in cardList)
        {
            // Existing rows are reused by position; new rows get their click handler, drag panel
            // and radio-group root wired here.
            if (idx < m_Items.Count)
            {
                m_Items[idx].Set(info);
            }
            else
            {
                GameObject newitem = Instantiate(m_DeckItemPrefab) as GameObject;
                DeckEquipItem_Select ditem = newitem.GetComponent<DeckEquipItem_Select>();
                newitem.transform.parent = m_Grid.transform;
                newitem.transform.localScale = Vector3.one;
                newitem.name = string.Format("CardItem{0:000}", idx);
                newitem.GetComponent<XUIButton>().AddClickDelegate(new NGUIEventListener.VoidDelegate(ItemClickDelegate));
                newitem.GetComponent<NGUIDragPanelContents>().draggablePanel = m_Panel;
                newitem.GetComponent<NGUICheckbox>().radioButtonRoot = m_Grid.transform;
                ditem.Set(info);
                m_Items.Add(ditem);
            }

            // A reused row may still be selected from a previous Init, so every filled row is
            // reset.
            m_Items[idx].Select(false);
            Destroy(m_Items[idx].Equip.GetComponent<NGUIPanel>());
            ++idx;

            // Every third item the grid is laid out and the coroutine waits two frames, spreading
            // the work; with 7 items it pauses after the 3rd and 6th.
            if (++i > 2)
            {
                i = 0;
                m_Grid.Reposition();
                yield return null;
                yield return null;
            }
        }

        // Removing at the same index until the counts match trims the surplus; e.g. 10 rows for 6
        // items destroys rows 6 to 9.
        while (idx < m_Items.Count)
        {
            Destroy(m_Items[idx].gameObject);
            m_Items.RemoveAt(idx);
        }

        m_Grid.Reposition();
        yield break;
    }

    private void ItemClickDelegate(GameObject obj)
    {
        DeckEquipItem_Select ditem = obj.GetComponent<DeckEquipItem_Select>();
        // A selected item is always deselected on click, whatever CanSelect returns.
        if (ditem.isSelected)
        {
            ditem.Select(false);
            if (onSelectBound != null)
            {
                onSelectBound(ditem, false);
            }
            m_SelectItems.Remove(ditem);
            UpdateState();
            return;
        }

        if (ditem.CanSelect())
        {
            // With a limit of 1, a new pick replaces the previous one instead of being refused,
            // and onSelectBound is not raised for the one replaced.
            if (m_MaxSelectItem == 1)
            {
                if (m_SelectItems.Count > 0)
                {
                    m_SelectItems[0].Select(false);
                    m_SelectItems.Clear();
                }

                ditem.Select(true);
                if (onSelectBound != null)
                {
                    onSelectBound(ditem, true);
                }
                m_SelectItems.Add(ditem);
                UpdateState();
            }
            else if (m_SelectItems.Count < m_MaxSelectItem)
            {
                ditem.Select(true);
                if (onSelectBound != null)
                {
                    onSelectBound(ditem, true);
                }
                m_SelectItems.Add(ditem);
                UpdateState();
            }
            else
            {
                // At the limit the click is refused with a popup that shows the limit.
                string content = string.Format(StringLoc.Loc("eCardSelectBaxMax"), m_MaxSelectItem);
                PanelManagerCtrl.ShowPopup(content, null);
            }
        }
    }

    private void UpdateState()
    {
        m_SelectCountText.text = string.Format("{0}", m_SelectItems.Count);
        if (onSelectChange != null)
        {
            // A new list on each change gives handlers a snapshot of the selected items' Info.
            List<EquipmentInfo> list = new List<EquipmentInfo>();
            using (List<DeckEquipItem_Select>.Enumerator enumerator = m_SelectItems.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    DeckEquipItem_Select current = enumerator.Current;
                    list.Add(current.Equip.Info);
                }
            }
            onSelectChange(list);
        }
    }

    public delegate void OnSelectChange(List<EquipmentInfo> itemList);

    public delegate void OnSelectBound(DeckEquipItem_Select tDs, bool isSelect);
}
