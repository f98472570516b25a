/*
 * Runs a scrolling list of equipment entries from which the player picks up to MaxSelect items.
 * Init clears the selection and starts a coroutine that fills the grid, reusing existing entries
 * and instantiating new ones from the prefab as needed. Each click goes through ItemClickDelegate,
 * which updates the selection list and fires onSelectBound for the clicked entry when it changes.
 * It then calls UpdateState to refresh the count label and raise onSelectChange, and shows the
 * clicked item in the info panel.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using System;


public class EquipmentSelectPanel : MonoBehaviour
{

    /// <summary>
    /// Raised for the clicked entry when a click selects or deselects it.
    /// </summary>
    public delegate void OnSelectBound(DeckEquipItem_Select tDs , bool isSelect);

    public OnSelectBound onSelectBound;

    /// <summary>
    /// Receives a fresh list of the selected items' EquipmentInfo, in selection order, after each
    /// selection change.
    /// </summary>
    public delegate void OnSelectChange(List<EquipmentInfo> itemList);

    public OnSelectChange onSelectChange;

    [SerializeField]
    BoxCollider m_Box;

    [SerializeField]
    NGUILabel m_SelectCountText;

    [SerializeField]
    Panel_EquipInfo m_InfoPanel;

    [SerializeField]
    NGUIDraggablePanel m_Panel;

    [SerializeField]
    NGUIGrid m_Grid;

    /// <summary>
    /// Pool of list entries; initCards reuses these by index, appends new ones, and destroys any
    /// left over.
    /// </summary>
    [SerializeField]
    List<DeckEquipItem_Select> m_Items;

    [SerializeField]
    GameObject m_DeckItemPrefab;

    public List<DeckEquipItem_Select> SelectItems
    {
        get
        {
            return m_SelectItems;
        }
    }

    List<DeckEquipItem_Select> m_SelectItems = new List<DeckEquipItem_Select>();

    [SerializeField]
    int m_MaxSelectItem = 1;
    /// <summary>
    /// Setting the limit refreshes the count label but leaves already selected items in place.
    /// </summary>
    public int MaxSelect
    {
        set
        {
            m_MaxSelectItem = value;
            m_SelectCountText.text = string.Format("{0}/{1}", m_SelectItems.Count, m_MaxSelectItem);
        }
        get
        {
            return m_MaxSelectItem;
        }
    }

    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// Clearing the delegates releases subscribers when the panel goes away.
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

    public void Init(List<EquipmentInfo> cardList)
    {
        // The coroutine is started by name, so it can be stopped by name here; a second Init
        // cancels a fill still in progress.
        StopCoroutine("initCards");

        m_SelectItems.Clear();
        m_InfoPanel.ShowDetail(null);
        UpdateState();

        StartCoroutine("initCards", cardList);
    }

    /// <summary>
    /// Hides the selection count label when m_Box is assigned.
    /// </summary>
    public void UpBox()
    {
        if (m_Box != null)
        {
            NGUITools.SetActive(m_SelectCountText.gameObject, false);
        }
    }

    IEnumerator initCards(List<EquipmentInfo> cardList)
    {
        int idx = 0;
        int gridIndex = 0;
        foreach (var info in cardList)
        {
            // Entries are reused by position; only when the pool runs out is a new one made and
            // wired for clicks, dragging and the grid's radio group.
            if (idx < m_Items.Count)
            {
                m_Items[idx].Set(info);
            }
            else
            {
                GameObject newitem = GameObject.Instantiate(m_DeckItemPrefab) as GameObject;
                DeckEquipItem_Select ditem = newitem.GetComponent<DeckEquipItem_Select>();
                newitem.transform.parent = m_Grid.transform;
                newitem.transform.localScale = Vector3.one;
                newitem.name = string.Format("CardItem{0:000}", idx);

                newitem.GetComponent<XUIButton>().AddClickDelegate(ItemClickDelegate);
                newitem.GetComponent<NGUIDragPanelContents>().draggablePanel = m_Panel;
                newitem.GetComponent<NGUICheckbox>().radioButtonRoot = m_Grid.transform;

                ditem.Set(info);


                m_Items.Add(ditem);
            }
            m_Items[idx].Select(false);

            Destroy(m_Items[idx].Equip.GetComponent<NGUIPanel>());
            idx ++;

            // After every third entry the grid is repositioned and two frames pass; with seven
            // items the pauses come after the third and sixth, and the final Reposition below
            // places the seventh.
            if (++gridIndex > 2)
            {
                gridIndex = 0;

                m_Grid.Reposition();
                yield return null;
                yield return null;
            }
        }

        // Entries beyond the new list are destroyed; RemoveAt on the same index shifts the next
        // one down, so the loop ends when the pool length matches the list.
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
        DeckEquipItem_Select tDs = obj.GetComponent<DeckEquipItem_Select>();

        // Clicking a selected entry always deselects it, whatever the limit.
        if (tDs.isSelected)
        {
            tDs.Select(false);

            if (onSelectBound != null)
            {
                onSelectBound(tDs , false);
            }

            m_SelectItems.Remove(tDs);
            UpdateState();
        }
        else
        {
            if (tDs.CanSelect())
            {
                // With a limit of one, a new pick replaces the old one like a radio group, and the
                // replaced entry is deselected directly without an onSelectBound call.
                if (m_MaxSelectItem == 1)
                {
                    if (m_SelectItems.Count > 0)
                    {
                        m_SelectItems[0].Select(false);
                        m_SelectItems.Clear();
                    }

                    tDs.Select(true);

                    if (onSelectBound != null)
                    {
                        onSelectBound(tDs,true);
                    }

                    m_SelectItems.Add(tDs);
                    UpdateState();
                }
                else
                {
                    // With a higher limit, picks are added up to the limit, and any further pick
                    // shows a popup instead.
                    if (m_SelectItems.Count < m_MaxSelectItem)
                    {
                        tDs.Select(true);
                        if (onSelectBound != null)
                        {
                            onSelectBound(tDs,true);
                        }
                        m_SelectItems.Add(tDs);


                        UpdateState();
                    }

                    else
                    {
                        string description = string.Format(StringLoc.Loc("eCardSelectBaxMax"), m_MaxSelectItem);
                        PanelManagerCtrl.ShowPopup(description, null);
                    }
                }
            }
        }

        // The clicked item is shown in the detail panel even when the click changed nothing, as
        // when CanSelect fails.
        m_InfoPanel.ShowDetail(tDs.Equip.Info);
    }

    /// <summary>
    /// Refreshes the count label, for example 2/5, and builds the info list only when a listener is
    /// attached.
    /// </summary>
    void UpdateState()
    {
        m_SelectCountText.text = string.Format("{0}/{1}", m_SelectItems.Count, m_MaxSelectItem);

        if (onSelectChange != null)
        {
            List<EquipmentInfo> list = new List<EquipmentInfo>();
            foreach (var i in m_SelectItems)
            {
                list.Add(i.Equip.Info);
            }

            onSelectChange(list);
        }
    }
}
