/*
 * Drives the card deck menu panel: it shows the four equipped deck slots and a sortable, filtered
 * list of every owned card, built from bag and deck data. Start subscribes to the equip, unequip
 * and swap events on MenuObject, and OnDestroy removes the same handlers. Each handler redraws the
 * affected slots from PlayerInfomation's current data, so the data must be updated before the
 * event fires. ShowEarmarkCard moves one card to the front of the list and runs a coroutine that
 * highlights it once its list item exists.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Panel_CardDeck : MonoBehaviour {

    [SerializeField]
    OrderButton m_OrderBtn;
    [SerializeField]
    XUIButton m_ShowStats;
    [SerializeField]
    NGUILabel m_StatsText;

    [SerializeField]
    List<EquipCardSlot> m_EquipSlots;
    [SerializeField]
    CardSelectDeck m_CardDeck;

    List<CardInfo> m_CardInfoList;

    bool m_IsShowStats;
	
	void Start () {
        Panel_TopUI.Instance.SetBackPanel("CardHome_Panel");

        MenuObject.Instance.onEquipItem += On_EquipItem;
        MenuObject.Instance.onUnequipItem += On_UnequipItem;
        MenuObject.Instance.onSwapItem += On_SwapItem;

        // Bag cards come first and deck cards follow, so every owned card appears in one list that
        // later sorting and filtering work on.
        m_CardInfoList = new List<CardInfo>(PlayerInfomation.Instance.BagData.Values);
        m_CardInfoList.AddRange(new List<CardInfo>(PlayerInfomation.Instance.DeckData.Values));

        // The handler is attached before SetOrder so that any order change SetOrder raises is
        // already handled.
        m_OrderBtn.onOrderChange += OnOrderChange;
        m_OrderBtn.SetOrder(PlayerInfomation.Instance.CardComparer);

        //根據送入的牌組,將牌面建立
        CreateEquipItem();

        m_ShowStats.AddClickDelegate(ShowStatsDelegate);

        // Stats start hidden; this sends false to every child so they match m_IsShowStats.
        BroadcastMessage("OnStats", false);
	}

    void OnStart()
    {
        int CurLv = PlayerInfomation.Instance.Level;

        
        if (CurLv <= 3)//如果玩家等級小於等於3，那就啟動教學序列102
        {
            TutorialManager.Instance.StartClientTutorial(102, 5);         
        }
    }

    void OnDestroy()
    {
        // Without these removals the MenuObject singleton would keep calling handlers on a
        // destroyed panel.
        MenuObject.Instance.onEquipItem -= On_EquipItem;
        MenuObject.Instance.onUnequipItem -= On_UnequipItem;
        MenuObject.Instance.onSwapItem -= On_SwapItem;
    }

    void CreateEquipItem()
    {
        // Deck keys 0 to 3 map to slot indices, so m_EquipSlots needs at least four entries.
        for (int i = 0; i < 4; i++)
        {
            if (PlayerInfomation.Instance.DeckData.ContainsKey(i))
            {
                m_EquipSlots[i].Set(PlayerInfomation.Instance.DeckData[i]);
                m_EquipSlots[i].Show(); //顯示m_Texture
            }
            else
            {
                m_EquipSlots[i].MakeEmpty(); //隱藏m_Texture
            }            
        }
    }

    void On_EquipItem(int bagSlot, int dstSlot)
    {
        // The DeckData indexer requires dstSlot to be filled already; the card must be placed
        // before this event fires.
        CardInfo info = PlayerInfomation.Instance.DeckData[dstSlot];
        DeckItem item = m_CardDeck.Get(info);
        if (item != null)
        {
            item.Set(info);
        }

        // When bagSlot is still in BagData, a card was pushed from the deck into the bag.
        // Unequipping it first empties the slot, and the next line then refills it with the new
        // card; reversing the two steps would leave the slot empty.
        if (PlayerInfomation.Instance.BagData.ContainsKey(bagSlot))
        {
            On_UnequipItem(bagSlot, dstSlot);
        }

        m_EquipSlots[dstSlot].Set(info);

        SoundManager.Instance.uiSounds.Play("UI_EquipCard", gameObject);
    }

    void On_UnequipItem(int bagSlot, int dstSlot)
    {
        CardInfo info = PlayerInfomation.Instance.BagData[bagSlot];
        DeckItem item = m_CardDeck.Get(info);
        if (item != null)
        {
            item.Set(info);
        }

        m_EquipSlots[dstSlot].MakeEmpty();

        SoundManager.Instance.uiSounds.Play("UI_EquipCard", gameObject);
    }

    void On_SwapItem(int srcSlot, int dstSlot)
    {
        // The destination slot always holds a card after a swap, but the source slot may have been
        // empty, as in a move into a free slot.
        m_EquipSlots[dstSlot].Set(PlayerInfomation.Instance.DeckData[dstSlot]);
        if (PlayerInfomation.Instance.DeckData.ContainsKey(srcSlot))
        {
            m_EquipSlots[srcSlot].Set(PlayerInfomation.Instance.DeckData[srcSlot]);
        }
        else
        {
            m_EquipSlots[srcSlot].MakeEmpty();
        }

        SoundManager.Instance.uiSounds.Play("UI_EquipCard", gameObject);
    }

    void OnOrderChange(CardCompare cmp, CardFilter cf)
    {
        PlayerInfomation.Instance.CardComparer = cmp;
        // The full list is sorted before filtering, so the filtered subset keeps the sort order.
        m_CardInfoList.Sort(PlayerInfomation.Instance.CardComparer);
        m_CardDeck.Init(m_CardInfoList.FindAll(x => cf.Predicate(x)));
    }

    void ShowStatsDelegate(GameObject obj)
    {
        m_IsShowStats = !m_IsShowStats;
        if (m_IsShowStats)
        {
            // The label names the action that undoes the current state, so it reads off while
            // stats are shown.
            m_StatsText.text = StringLoc.Loc("tStatsOff");
        }
        else
        {
            m_StatsText.text = StringLoc.Loc("tStatsOn");
        }

        BroadcastMessage("OnStats", m_IsShowStats);
    }

    //顯示目標卡片
    public void ShowEarmarkCard(int ShowID, GameObject _Obj, NGUIEventListener.VoidDelegate del)
    {
        CardFilter cf = new CardFilter();
        cf.ElementSet.Clear();
        for (int i = 0; i < 4; i++)
        {
            // This fills the element set with 1, 2, 3 and 4.
            cf.ElementSet.Add(i + 1);
        }
        PlayerInfomation.Instance.CardComparer = new CardCompareRare(true);
        m_CardInfoList.Sort(PlayerInfomation.Instance.CardComparer);
        CardInfo ShowCard = null;
        for (int i = 0; i < m_CardInfoList.Count; i++)
        {
            CardInfo ci = m_CardInfoList[i];
            // The first card with the requested ID and a BagID other than 1 is taken out and put
            // at index 0.
            if (ci.ID == ShowID && ci.BagID != 1)
            {
                m_CardInfoList.RemoveAt(i);
                ShowCard = ci;
                break;
            }
        }
        if (ShowCard != null)
        {
            m_CardInfoList.Insert(0, ShowCard);
        }
        m_CardDeck.Init(m_CardInfoList.FindAll(x => cf.Predicate(x)));

        CardInfo tCard = null;

        // After the earlier move, a match is found at index 0, so FindNewCard receives 0. If no
        // card matched, no coroutine starts.
        for (int i = 0, n = m_CardInfoList.Count; i < n; i++)
        {
            CardInfo ci = m_CardInfoList[i];
            if (ci.ID == ShowID && ci.BagID != 1)//牌組卡片
            {
                tCard = ci;
                StartCoroutine(FindNewCard(i, tCard, _Obj, del));
                break;
            }
        }
    }
    public IEnumerator FindNewCard(int tId, CardInfo info, GameObject _Obj, NGUIEventListener.VoidDelegate del)
    {
        float hcT = 8f;
        bool isFind = false;
        // hcT starts at 8 and drops by one each pass, so there are at most nine passes of 0.3 s
        // each, about 2.7 s. Setting it to -1 after a match ends the loop after that pass's wait.
        while (hcT >= 0)
        {
            hcT--;
            DeckItem tD = m_CardDeck.Get(info);
            if (tD != null)
            {
                if (tId == 0)
                {
                    _Obj.transform.localPosition = new Vector3(-860, -161, 0);
                }
                else
                {
                    // For example, tId 2 gives x = -313 + 313 = 0.
                    _Obj.transform.localPosition = new Vector3(-313 + (313 * (tId - 1)), -480, 0);
                }

                TweenScale tP = TweenScale.Begin(_Obj, 0.4f, _Obj.transform.localScale * 1.5f);
                tP.method = NGUITweener.Method.EaseOut;
                tP.style = NGUITweener.Style.PingPong;
                hcT = -1;
                LockShowDetial(false);
                tD.GetComponent<BoxCollider>().enabled = true;

                XUIButton tX = tD.gameObject.AddComponent<XUIButton>();
                tX.AddClickDelegate(del);
                CameraTool.Lock(false);
                isFind = true;
            }
            yield return new WaitForSeconds(0.3f);
        }
        // The camera is unlocked whether or not the card was found.
        if (!isFind)
        {
            CameraTool.Lock(false);
        }
    }
    void LockShowDetial(bool isShow)
    {
        m_CardDeck.UnBox(isShow);
    }

    public void LockCard()
    {
        LockShowDetial(true);
    }
}
