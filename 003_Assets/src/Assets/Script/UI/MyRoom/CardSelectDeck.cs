/*
 * Builds a scrolling row or column of deck card items inside an NGUI draggable panel, and keeps
 * one item selected at the center slot. Init clears the table and creates cards a few per frame,
 * then adds seven blank filler items; InsertCard, RemoveCard and CreateCard edit the table in
 * place. While the scroll bar moves, OnScrollChange grows each item according to how close it is
 * to the center slot. When a drag ends, Recenter springs the panel to the nearest item, and
 * OnRecenterEnd enlarges that item and raises onCardSelect. A caller can preselect a card through
 * the static CurrentCard, and StartUpCoroutine scrolls to it once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CardSelectDeck : MonoBehaviour
{
    public enum Direction
    {
        Horizontal,
        Vertical,
    }

    [SerializeField]
    GameObject m_CenterSlot;
    [SerializeField]
    NGUIScrollBar m_ScrollBar;
    [SerializeField]
    NGUITable m_Table;
    [SerializeField]
    GameObject m_ItemPrefab;
    [SerializeField]
    Transform m_TempGroup;

    /// <summary>
    /// Size of one item. Start replaces it with the prefab's BoxCollider size when the prefab has
    /// one, and Start and Recenter both use it in their scale and layout math.
    /// </summary>
    [SerializeField]
    Vector2 m_ElementSize;
    [SerializeField]
    float m_ScaleFactor = 50;	// number of pixels to count as 100% of the scale change
    /// <summary>
    /// Scale of the selected item; Start overwrites the serialized value.
    /// </summary>
    [SerializeField]
    float m_SelectScale = 2;

    /// <summary>
    /// Chooses the axis, world x or world y, along which distance to the center slot is measured.
    /// </summary>
    [SerializeField]
    Direction m_Direction;
    [SerializeField]
    NGUIDraggablePanel m_Drag;
    [SerializeField]
    BoxCollider m_bg;

    //////////// Listener //////////
    public delegate void OnCardSelect();
    /// <summary>
    /// Backing delegate for onCardSelect; it is invoked at the end of OnRecenterEnd, after the item
    /// scales are settled.
    /// </summary>
    OnCardSelect ob;
    public event OnCardSelect onCardSelect
    {
        add
        {
            ob += value;
        }
        remove
        {
            ob -= value;
        }
    }

    //////////// Acessor ///////////
    public GameObject SelectedObject
    {
        get;
        set;
    }

    // static property
    private static CardInfo s_currentCard;
    /// <summary>
    /// Static, so every CardSelectDeck shares it; StartUpCoroutine consumes it once and then resets
    /// it to null.
    /// </summary>
    public static CardInfo CurrentCard
    {
        get
        {
            return s_currentCard;
        }

        set
        {
            s_currentCard = value;
        }
    }

    bool m_InSpring;

    void OnEnable()
    {
        // Start Recenter
        Recenter();
    }

    /// <summary>
    /// Drag-end handler for the draggable panel; it does nothing while this component is disabled.
    /// </summary>
    void OnDragFinished()
    {
        if (enabled)
        {
            Recenter();
        }
    }

    /// <summary>
    /// Scroll-bar version of the same handler, matching the scroll bar's delegate signature.
    /// </summary>
    void OnDragFinished(NGUIScrollBar nb)
    {
        if (enabled)
        {
            Recenter();
        }
    }

    void Awake()
    {
        m_ScrollBar.onChange += OnScrollChange;
        m_ScrollBar.onDragFinished += OnDragFinished;
        // Plain assignment, so it replaces any handler already on the panel instead of adding to
        // it.
        m_Drag.onDragFinished = OnDragFinished;
    }

    void Start()
    {
        m_Drag.RestrictWithinBounds(true);

        if (m_ItemPrefab != null && m_ItemPrefab.GetComponent<BoxCollider>() != null)
        {
            Vector3 size = m_ItemPrefab.GetComponent<BoxCollider>().size;
            m_ElementSize = new Vector2(size.x, size.y);
        }
        // Sizes the selected item so its height becomes 970 units: an element height of 485 gives
        // scale 2. A zero height yields an infinite scale.
        m_SelectScale = 970f / m_ElementSize.y;

        StartCoroutine(StartUpCoroutine());
    }

    IEnumerator StartUpCoroutine()
    {
        // Waits one frame before looking up the preselected card.
        yield return null;

        if (CurrentCard != null)
        {
            DeckItem go = Get(CurrentCard);
            if (go != null)
            {
                SelectedObject = go.gameObject;
                OnRecenterEnd();

                // Offset from the center slot to the card, measured in the panel's local space.
                Vector3 cp = m_Drag.transform.InverseTransformPoint(go.transform.position);
                Vector3 cc = m_Drag.transform.InverseTransformPoint(m_CenterSlot.transform.position);
                Vector3 offset = cp - cc;

                // Axes with zero drag scale don't scroll, so they are removed from the offset.
                if (m_Drag.scale.x == 0f)
                {
                    offset.x = 0f;
                }
                if (m_Drag.scale.y == 0f)
                {
                    offset.y = 0f;
                }
                if (m_Drag.scale.z == 0f)
                {
                    offset.z = 0f;
                }

                Vector3 target = m_Drag.transform.localPosition;
                target -= offset;

                // Moves the panel at once, unlike Recenter's spring.
                m_Drag.MoveRelative(-offset);
            }
            // Cleared whether or not the card was found, so a preselection applies only once.
            CurrentCard = null;
        }
        Recenter();
    }

    public void Init(List<CardInfo> cardlist)
    {
        // Stops an earlier fill that is still running; stopping by name works because initCards is
        // started with the same string.
        StopCoroutine("initCards");

        var items = m_Table.transform.GetComponentsInChildren<DeckItem>();
        // Destroy only takes effect at the end of the frame, so detaching first empties the table
        // at once and new cards start at index 0.
        m_Table.transform.DetachChildren();
        foreach (var item in items)
        {
            Destroy(item.gameObject);
        }
        m_ItemNum = 0;

        StartCoroutine("initCards", cardlist);
    }

    IEnumerator initCards(List<CardInfo> cardlist)
    {
        int n = 0;
        foreach (var info in cardlist)
        {
            CreateCard(info);
            // n reaches 3 after every third card; two frames then pass before more cards are
            // created, which spreads instantiation over several frames.
            if (++n > 2)
            {
                n = 0;
                yield return null;
                yield return null;
            }
        }

        // Filler items go after all real cards, then the panel is reset to its start position.
        CreateDummy();
        m_Drag.ResetPosition();
        yield break;
    }

    public void InsertCard(CardInfo info, int idx)
    {
        var tableTrans = m_Table.transform;

        // The increment step leaves i at idx and lowers n by one. Moving a child out shifts the
        // next child into index i, so the loop moves every child from idx to the end into
        // m_TempGroup.
        for (int i = idx, n = tableTrans.childCount; i < n; --i, --n, ++i)
        {
            var trans = tableTrans.GetChild(i);
            // Fillers named "999" keep their name. Other moved items are named from i + 1, which
            // stays at idx + 1, so idx 2 gives "003".
            if (trans.gameObject.name != "999")
            {
                // 名前を変更
                trans.gameObject.name = string.Format("{0:000}", i + 1);
            }
            // テンポラリ一時避難
            trans.parent = m_TempGroup;
        }

        // 新規追加
        GameObject go = Instantiate(m_ItemPrefab) as GameObject;
        // The table now ends at index idx, so the new item takes that position.
        go.transform.parent = m_Table.transform;
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = Vector3.zero;
        go.name = string.Format("{0:000}", idx);
        ++m_ItemNum;
        DeckItem di = go.GetComponent<DeckItem>();
        di.Set(info);
        di.SetPanel(m_Drag);
        // When this is the only real card, it starts at the selected size.
        if (m_ItemNum == 1)
        {
            go.transform.localScale = Vector3.one * m_SelectScale;
        }


        // テンポラリから戻す
        while (m_TempGroup.childCount > 0)
        {
            var trans = m_TempGroup.GetChild(0);
            trans.parent = m_Table.transform;
        }

        m_Table.Reposition();
        m_Drag.Press(false);
    }

    public DeckItem Get(int idx)
    {
        // Filler items count too; idx must be below the table's child count.
        return m_Table.transform.GetChild(idx).GetComponent<DeckItem>();
    }

    /// <summary>
    /// Linear search that compares each item's card Info with ==. It returns the first match, or
    /// null when nothing matches; filler items have no Card and are skipped.
    /// </summary>
    public DeckItem Get(CardInfo info)
    {
        var tableTrans = m_Table.transform;

        for (int i = 0, n = tableTrans.childCount; i < n; ++i)
        {
            var trans = tableTrans.GetChild(i);
            var di = trans.GetComponent<DeckItem>();
            if (di.Card != null && di.Card.Info == info)
            {
                return di;
            }
        }

        return null;
    }

    public void RemoveCard(int idx)
    {
        var trans = m_Table.transform.GetChild(idx);
        // Unparented before Destroy so sibling indices shift at once and the lines below see the
        // updated table.
        trans.parent = null;
        Destroy(trans.gameObject);
        --m_ItemNum;

        // Enlarges the item that moved into idx, or the previous item when the last real card was
        // removed. With 5 cards, removing idx 4 leaves 4 cards and enlarges child 3.
        if (idx < m_ItemNum)
        {
            m_Table.transform.GetChild(idx).localScale = Vector3.one * m_SelectScale;
        }
        else if (idx > 0)
        {
            m_Table.transform.GetChild(idx - 1).localScale = Vector3.one * m_SelectScale;
        }

        m_Table.Reposition();
        m_Drag.Press(false);
    }

    public void RemoveCard(int idx, CardInfo info)
    {
        // Finds the item by card, not by idx, so info must be in the table. idx only decides which
        // neighbour is enlarged and how the panel scrolls.
        var trans = Get(info).transform;
        trans.parent = null;
        Destroy(trans.gameObject);
        --m_ItemNum;

        // If a card followed the removed one, that card is enlarged and the panel is scrolled by
        // 0; otherwise the panel is reset to its start.
        if (idx < m_ItemNum)
        {
            m_Table.transform.GetChild(idx).localScale = Vector3.one * m_SelectScale;
            m_Table.Reposition();
            m_Drag.Scroll(0);
        }
        else
        {
            m_Table.Reposition();
            m_Drag.ResetPosition();
        }

        m_Drag.Press(false);
    }

    /// <summary>
    /// Number of real cards in the table; fillers are not counted.
    /// </summary>
    int m_ItemNum;
    public void CreateCard(CardInfo info)
    {
        // 新規追加
        GameObject go = Instantiate(m_ItemPrefab) as GameObject;
        go.transform.parent = m_Table.transform;
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = Vector3.zero;
        // Named with the count before it is incremented, so names run 000, 001, and so on in
        // creation order.
        go.name = string.Format("{0:000}", m_ItemNum);
        ++m_ItemNum;
        DeckItem di = go.GetComponent<DeckItem>();
        di.Set(info);
        di.Show();
        di.SetPanel(m_Drag);

        m_Table.Reposition();
    }

    /// <summary>
    /// Appends seven filler items named "999" with no card set.
    /// </summary>
    public void CreateDummy()
    {
        const int m_Num = 7;
        for (int i = 0; i < m_Num; i++)
        {
            GameObject go = Instantiate(m_ItemPrefab) as GameObject;
            go.transform.parent = m_Table.transform;
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;
            go.name = string.Format("{0:000}", 999);
            DeckItem di = go.GetComponent<DeckItem>();
            di.SetPanel(m_Drag);
        }

        m_Table.Reposition();
    }

    // Recenter to the nearst Card
    public void Recenter()
    {
        // Does nothing until the draggable panel has its panel.
        if (m_Drag.panel == null)
        {
            return;
        }

        Transform target = m_CenterSlot.transform;
        Vector3 center = target.position;
        float minDistance = float.MaxValue;
        Transform trans = null;
        var tableTrans = m_Table.transform;

        int n = 0;

        // Finds the child nearest the center slot along the active axis. Because the test is a
        // strict <, a tie keeps the earlier child; fillers are candidates too.
        for (int i = 0, imax = tableTrans.childCount; i < imax; ++i)
        {
            Transform t = tableTrans.GetChild(i);

            float distance = 0f;

            if (m_Direction == Direction.Horizontal)
            {
                Vector3 v1 = t.position;
                distance = Mathf.Abs(v1.x - center.x);
            }
            else
            {
                distance = Mathf.Abs(t.position.y - center.y);
            }

            // update min distance
            if (distance < minDistance)
            {
                minDistance = distance;
                trans = t;
                n = i;
            }
        }

        if (trans != null)
        {
            SelectedObject = trans.gameObject;

            Vector3 cp = m_Drag.transform.InverseTransformPoint(trans.position);
            Vector3 cc = m_Drag.transform.InverseTransformPoint(center);
            Vector3 offset = cp - cc;

            var t = trans.localPosition;
            // Layout position that item n gets when padding is applied on both sides and the item
            // is at m_SelectScale. The offset is then corrected by the difference between this
            // position and the item's current localPosition.
            var tt = new Vector3((m_ElementSize.x + m_Table.padding.x * 2) * n + m_Table.padding.x + m_ElementSize.x / 2 * m_SelectScale, (m_ElementSize.y + m_Table.padding.y * 2) * n + m_Table.padding.x + m_ElementSize.y / 2 * m_SelectScale, 0);

            offset -= t - tt;

            if (m_Drag.scale.x == 0f)
            {
                offset.x = 0f;
            }
            if (m_Drag.scale.y == 0f)
            {
                offset.y = 0f;
            }
            if (m_Drag.scale.z == 0f)
            {
                offset.z = 0f;
            }

            // Spring back into position
            SpringPanel sp = SpringPanel.Begin(m_Drag.gameObject, m_Drag.transform.localPosition - offset, 20f);
            sp.onFinished = OnRecenterEnd;
        }
        else
        {
            // With an empty table, nothing is selected.
            SelectedObject = null;
        }
    }

    /// <summary>
    /// Runs on every scroll-bar change and rescales every item by how close it is to the center
    /// slot.
    /// </summary>
    void OnScrollChange(NGUIScrollBar sb)
    {
        var tableTrans = m_Table.transform;
        int maxIdx = 0;
        float maxS = 0;
        for (int i = 0, imax = tableTrans.childCount; i < imax; ++i)
        {
            Transform t = tableTrans.GetChild(i);

            float distance = 0f;

            if (m_Direction == Direction.Horizontal)
            {
                distance = Mathf.Abs(t.position.x - m_CenterSlot.transform.position.x);
            }
            else
            {
                distance = Mathf.Abs(t.position.y - m_CenterSlot.transform.position.y);
            }

            // Scale falls linearly from m_SelectScale at distance 0 to 1 at m_ScaleFactor or
            // beyond: with factor 50 and select scale 2, distance 25 gives 1.5.
            distance = Mathf.Clamp(distance, 0, m_ScaleFactor);
            float s = (m_ScaleFactor - distance) / m_ScaleFactor * (m_SelectScale - 1) + 1.0f;

            t.localScale = Vector3.one * s;

            if (s > maxS)
                maxIdx = i;
            maxS = s;
        }

        // The first two changes of the leading index play no sound; from the third change on, each
        // one plays the scrolling sound. Nothing here resets StartMinNum.
        if (oldMaxIdx != maxIdx)
        {
            oldMaxIdx = maxIdx;
            StartMinNum++;
            if (StartMinNum >= 3)
                SoundManager.Instance.uiSounds.Play("MW_SFX_UI_CardScrolling", this.gameObject);
        }
        m_Table.Reposition();
    }

    /// <summary>
    /// Settles the scales: every item goes back to 1, then SelectedObject gets m_SelectScale.
    /// SelectedObject must already be set, as Recenter and StartUpCoroutine do before calling this.
    /// </summary>
    void OnRecenterEnd()
    {
        var tableTrans = m_Table.transform;
        for (int i = 0, imax = tableTrans.childCount; i < imax; ++i)
        {
            Transform t = tableTrans.GetChild(i);
            t.localScale = Vector3.one;
        }

        SelectedObject.transform.localScale = Vector3.one * m_SelectScale;
        m_Table.Reposition();

        // Listeners are notified only after the table has been repositioned.
        if (ob != null)
        {
            ob();
        }
    }

    int maxIdx;
    int oldMaxIdx;
    int StartMinNum;

    //! BOXの有効化をすることで、他の操作が出来るようにする
    public void UnBox(bool isBox)
    {
        if (m_bg != null)
        {
            m_bg.enabled = isBox;
        }

        var cards = m_Drag.transform.GetComponentsInChildren<NGUIDragPanelContents>();
        foreach (var card in cards)
        {
            card.enabled = isBox;
            DeckItem_Equip item = card.gameObject.GetComponent<DeckItem_Equip>();
        }
    }
}
