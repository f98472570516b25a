/*
 * Fills one card slot on the CardRebirth panel with a card from the player's bag whose ID matches
 * a required ID, skipping cards the panel reports as in use by other slots. Set builds
 * m_AvailableCards from the bag and counts the free entries. With none free it shows a greyed
 * placeholder and marks the slot not ready; otherwise it shows the highest-level free card. The
 * change button then lets the player cycle through the other free copies. m_AvailableCards and
 * m_CurrentIdx are shared by FindNextCard and FindMaxLevelCard, so Set must run before either.
 */
using System.Collections.Generic;
using UnityEngine;

public class RebirthItem : MonoBehaviour
{
    [SerializeField] CardHolder m_Holder;
    public CardItem Card
    {
        get { return m_Holder.Card; }
    }
    [SerializeField] XUIButton m_ChangeButton;
    /// <summary>
    /// Index into m_AvailableCards of the card currently shown in m_Holder; it is set by
    /// FindMaxLevelCard and FindNextCard.
    /// </summary>
    int m_CurrentIdx;
    int m_Id;
    List<CardInfo> m_AvailableCards = new List<CardInfo>();
    [SerializeField] GameObject m_DisableGroup;

    public bool Ready
    {
        // A required ID of 0 means the slot needs no card, so it counts as ready whatever m_Ready
        // holds.
        get { return m_Id == 0 || m_Ready; }
    }
    bool m_Ready;

    void Start()
    {
        m_ChangeButton.AddClickDelegate(ClickChangeDelegate);
    }

    public void Set(int id)
    {
        m_Id = id;
        // An ID of 0 hides the whole slot and returns before the card list is rebuilt, so the list
        // keeps its previous contents.
        if (id == 0)
        {
            this.gameObject.SetActive(false);
            return;
        }

        m_AvailableCards.Clear();
        foreach (var item in PlayerInfomation.Instance.BagData)
        {
            if (item.Value.ID == id)
                m_AvailableCards.Add(item.Value);
        }

        int count = 0;
        foreach (var item in m_AvailableCards)
        {
            // 判断是否位于其他轮回槽位
            if (!PanelManagerCtrl.GetPanelComponent<Panel_CardRebirth>("CardRebirth_Panel").InUse(item))
                ++count;
        }

        // With no free copy, the holder shows a desaturated card built from the ID alone, and the
        // slot is not ready.
        if (count == 0)
        {
            m_DisableGroup.SetActive(true);
            m_Holder.Set(id);
            m_Holder.SetSNotShowDetail();
            m_Holder.Card.MakeDesaturate();
            m_Ready = false;
        }
        else
        {
            m_DisableGroup.SetActive(false);
            m_Ready = true;
            FindMaxLevelCard();
        }

        // The change button only appears when there are at least two free copies to switch
        // between.
        if (count > 1)
            m_ChangeButton.gameObject.SetActive(true);
        else
            m_ChangeButton.gameObject.SetActive(false);
    }
    /// <summary>
    /// ture 为普通招式 false 为契约兵装备的招式
    /// </summary>
    public void Set(int id, bool fIsNormal)
    {
        if (fIsNormal == true)
        {
            Set(id);
            return;
        }
        m_Id = id;
        if (id == 0)
        {
            this.gameObject.SetActive(false);
            return;
        }
        // If the ID has no card data, or its evolve value is not 1, 2 or 3, the method returns
        // with m_Id set to the given ID and the rest of the slot unchanged.
        if (!DataManager.Instance.CardData.ContainsKey( id))
        {
            return;
        }
        CardData cardData = DataManager.Instance.CardData[id];
        Debug.LogError("tC.evolve:"+cardData.evolve);
        // Evolve values 1, 2 and 3 replace the required ID with 90001, 90002 and 90003; the bag
        // search and display below then use that replaced ID, as Set(int) does.
        if (cardData.evolve == 1)
        {
            id = 90001;
            m_Id = 90001;
        }
        else if (cardData.evolve == 2)
        {
            id = 90002;
            m_Id = 90002;
        }
        else if (cardData.evolve == 3)
        {
            id = 90003;
            m_Id = 90003;
        }
        else
        {
            return;
        }


        m_AvailableCards.Clear();
        foreach (var item in PlayerInfomation.Instance.BagData)
        {
            if (item.Value.ID == id)
                m_AvailableCards.Add(item.Value);
        }

        int count = 0;
        foreach (var item in m_AvailableCards)
        {
            // 判断是否位于其他轮回槽位
            if (!PanelManagerCtrl.GetPanelComponent<Panel_CardRebirth>("CardRebirth_Panel").InUse(item))
                ++count;
        }

        if (count == 0)
        {
            m_DisableGroup.SetActive(true);
            m_Holder.Set(id);
            m_Holder.SetSNotShowDetail();
            m_Holder.Card.MakeDesaturate();
            m_Ready = false;
        }
        else
        {
            m_DisableGroup.SetActive(false);
            m_Ready = true;
            FindMaxLevelCard();
        }

        if (count > 1)
            m_ChangeButton.gameObject.SetActive(true);
        else
            m_ChangeButton.gameObject.SetActive(false);
    }
    public void UpdateCount()
    {
        if (m_Id == 0)
            return;
        int count = 0;
        foreach (var item in m_AvailableCards)
        {
            // 判断是否位于其他轮回槽位
            if (!PanelManagerCtrl.GetPanelComponent<Panel_CardRebirth>("CardRebirth_Panel").InUse(item))
                ++count;
        }
        // Unlike Set, this shows the change button with a single free copy, and it leaves m_Ready
        // and the holder as they are.
        if (count >= 1)
        {
            m_ChangeButton.gameObject.SetActive(true);
        }
        else
        {
            m_ChangeButton.gameObject.SetActive(false);
        }
    }
    void ClickChangeDelegate(GameObject obj)
    {
        FindNextCard();
    }
    void FindNextCard()
    {
        int nextIdx = m_CurrentIdx;
        // Starting at the current index, steps forward with wraparound while the candidate is in
        // use, stopping after one full circle. If the current card is not reported in use, the
        // loop never runs.
        while (PanelManagerCtrl.GetPanelComponent<Panel_CardRebirth>("CardRebirth_Panel").InUse(m_AvailableCards[nextIdx]))
        {
            ++nextIdx;
            if (nextIdx >= m_AvailableCards.Count)
                nextIdx = 0;
            if (nextIdx == m_CurrentIdx)
                break;
        }
        // Landing back on the starting index while a card is already shown means no other free
        // copy was found, so the current card stays.
        if (m_CurrentIdx == nextIdx && Card != null)
        {
            LogManager.Log_Error("cannot find next card!");
            return;
        }
        m_CurrentIdx = nextIdx;
        m_Holder.Set(m_AvailableCards[m_CurrentIdx]);
        print("slot:" + m_AvailableCards[m_CurrentIdx].bagSlot);
    }
    public void FindMaxLevelCard()
    {
        int nextIdx = 0;
        int maxCount = m_AvailableCards.Count;
        int maxLevel = 0;
        // Keeps the first free card with a strictly higher level: with levels 5, 8 (in use), 8, 8
        // it picks index 2. Because maxLevel starts at 0, index 0 is shown when no free card has a
        // level above 0.
        for (int i = 0; i < maxCount; ++i)
        {
            if (!PanelManagerCtrl.GetPanelComponent<Panel_CardRebirth>("CardRebirth_Panel").InUse(m_AvailableCards[i]))
            {
                if (m_AvailableCards[i].Level > maxLevel)
                {
                    nextIdx = i;
                    maxLevel = m_AvailableCards[i].Level;
                }
            }
        }
        m_CurrentIdx = nextIdx;
        m_Holder.Set(m_AvailableCards[m_CurrentIdx]);
        print("this is Max Level Card , this card slot:" + m_AvailableCards[m_CurrentIdx].bagSlot);
    }
}
