/*
 * Runs a timed memory card-matching mini-game. Init maps slots to card IDs, sets the timer length
 * and deals every ID twice into the card items at random. StartGame plays a countdown that
 * previews three cards, tells the server the game started and starts the timer. CanFlip, Flip and
 * FlipOver track up to two selected cards, using 99 to mean "no card selected". CheckFlipResult
 * reports each flip through MenuObject, and the panel's own On_FlipCardResult handler, subscribed
 * in Start, applies time effects, rewards and hiding. When all listed IDs are rewarded or time
 * runs out, On_TimerEnd sends the matched slot keys to the server, and On_GameEnd shows the
 * rewards.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Logic;

/// <summary>
/// Card game panel info.
/// </summary>
public class Panel_CatchGame : MonoBehaviour
{
    #region protected members
    [SerializeField]
    protected List<CatchCardItem> m_CardItems;

    [SerializeField]
    protected Transform[] m_CountDownVFX;

    [SerializeField]
    protected Transform m_CountDownBG;

    [SerializeField]
    protected Transform m_VFXHolder;

    [SerializeField]
    protected GameTimer m_Timer;

    /// <summary>
    /// 99 means no card is held in this selection slot, and every selection check compares against
    /// it, so card indices must stay below 99.
    /// </summary>
    protected ushort m_FirstCardIdx = 99;

    protected ushort m_SecondCardIdx = 99;

    protected bool m_Started = false;

    /// <summary>
    /// Set by On_GameEnd so that FlipOver can run the end sequence again once an in-progress flip
    /// finishes.
    /// </summary>
    protected bool m_End = false;

    protected int m_LoadingCount = 0;

    /// <summary>
    /// key = slot idx, value = cardID
    /// </summary>
    protected Dictionary<int, int> m_CardList = new Dictionary<int, int>();

    /// <summary>
    /// Card IDs of matched non-special pairs, in match order; its count is compared with
    /// m_CardList.Count to detect completion.
    /// </summary>
    protected List<int> m_RewardID = new List<int>();

    protected ESmallGameType m_Type = new ESmallGameType();
    #endregion

    #region Property
    /// <summary>
    /// Set in Flip and cleared in FlipOver; On_GameEnd postpones the reward dialog while it is
    /// true.
    /// </summary>
    public bool IsFlipping { get; set; }

    /// <summary>
    /// True when both selection slots are filled, meaning a pair is waiting to be resolved.
    /// </summary>
    public bool IsSecondCard
    {
        get
        {
            return m_FirstCardIdx != 99 && m_SecondCardIdx != 99;
        }
    }

    public List<CatchCardItem> Cards { get { return m_CardItems; } }

    public bool Started { get { return m_Started; } }
    #endregion

    #region MonoBehaviour functions
    protected void Start()
    {
        MenuObject.Instance.onFilpCardResult += On_FlipCardResult;
        MenuObject.Instance.onEndSmallGame += On_GameEnd;
        m_Timer.onTimeEnd += On_TimerEnd;

        // Each item's CardIndex equals its position in m_CardItems, which is the index the panel
        // uses for every lookup.
        for (int i = 0; i < m_CardItems.Count; ++i)
        {
            m_CardItems[i].CardIndex = (ushort)i;  
            m_CardItems[i].SetGame(this);
        }

        IsFlipping = false;
    }       
    
    /// <summary>
    /// panel start from showing.
    /// </summary>       
    protected void OnStart()
    {
        // The tutorial type does not start on show, so StartGame must be called for it separately.
        if (m_Type.Get() != ESmallGameType.ESmallGameType_Tutorial)
        {
            StartGame();
        }
    }
    #endregion

    #region public function    
    public void Init(ESmallGameType gameType, vectorInt cardList)
    {     
        m_Type = gameType;

        // Types other than these three leave the timer length unchanged.
        switch (gameType.Get())
        {
            // normal, watch = 20
            // hard = 30
            case ESmallGameType.ESmallGameType_Normal:
            case ESmallGameType.ESmallGameType_Tutorial:
                m_Timer.SetTimelong(20);
                break;
            case ESmallGameType.ESmallGameType_VIP:
                m_Timer.SetTimelong(30);
                break;
        }        

        m_CardList.Clear();

        int count = 0;
        // Slot keys are 0, 1, 2… in the enumeration order of cardList; On_TimerEnd maps rewarded
        // IDs back to these keys.
        foreach (int cardID in cardList)
        {
            m_CardList.Add(count, cardID);
            ++count;
        }
        
        InitCard();
    }

    /// <summary>
    /// Starts the game.
    /// </summary>
    public void StartGame()
    {
        StartCoroutine(GameStartCoroutine());
    }
    #endregion

    #region private functions
    private void InitCard()
    {
        // Maps each card ID to the copies still to deal, two per listed ID plus two of ID 2. A
        // list that repeats an ID, or that already contains 2, makes Add throw ArgumentException.
        Dictionary<int, int> ItemList = new Dictionary<int, int>();

        foreach (KeyValuePair<int, int> keypair in m_CardList)
        {
            ItemList.Add(keypair.Value, 2);
        }

        ItemList.Add(2, 2);
        
        m_LoadingCount = m_CardItems.Count / 2;
        
        for (int i = 0; i < m_CardItems.Count; ++i)
        {
            // Picks uniformly among the distinct IDs still available, not weighted by remaining
            // copies. For example, with {7:2, 9:1, 2:2} and rand 1, the walk skips 7 and takes 9,
            // which drops to 0 and is removed.
            int rand = UnityEngine.Random.Range(0, ItemList.Count);           
            int id = 0;
                         
            foreach (KeyValuePair<int, int> keypair in ItemList)
            {
                if (rand == 0)
                {  
                    id = keypair.Key;

                    ItemList[id]--;

                    if (ItemList[id] == 0)
                    {
                        ItemList.Remove(keypair.Key);
                    }
                    // Breaking right after the removal matters, because continuing to enumerate a
                    // dictionary after changing it throws.
                    break;
                }

                --rand;
            }           

            m_CardItems[i].Set(id);

            // If there are more items than dealt copies, the rest keep their old IDs. For example,
            // 3 IDs give 8 copies, so in a 10-item layout the loop logs at i = 7 and items 8 and 9
            // are left unset.
            if (ItemList.Count == 0 && i < m_CardItems.Count - 1)
            {
                LogManager.Log_Error("No card!");
                break;
            }
        }
    }
    
    /// <summary>
    /// Waits up to 30 real-time seconds for bundle loading plus one frame, then runs the countdown.
    /// This needs at least four countdown effects and three card items.
    /// </summary>
    protected virtual IEnumerator GameStartCoroutine()
    {
        float timemax = Time.realtimeSinceStartup + 30.0f;

        while (ResourceManager.isLoadingBundle && Time.realtimeSinceStartup < timemax)
        {
            yield return null;
        }

        yield return null;

        List<int> idxlist = new List<int>();

        for (int i = 0; i < m_CardItems.Count; ++i)
        {
            idxlist.Add(i);
        }
                
        for (int i = 0; i < 3; ++i )
        {
            Transform vfx = Instantiate(m_CountDownVFX[i]) as Transform;
            vfx.parent = m_VFXHolder;
            vfx.localPosition = Vector3.zero;
            vfx.localScale = Vector3.one;
            SoundManager.Instance.uiSounds.Play("UI_CardGame_Countdown", this.gameObject);

            // Removing the picked index keeps the three previewed cards distinct.
            int rnd = UnityEngine.Random.Range(0, idxlist.Count);
            int idx = idxlist[rnd];
            idxlist.RemoveAt(rnd);

            m_CardItems[idx].Preview(true);            
            yield return new WaitForSeconds(1);
            m_CardItems[idx].Preview(false);
        }

        Transform vfx2 = Instantiate(m_CountDownVFX[3]) as Transform;
        vfx2.parent = m_VFXHolder;
        vfx2.localPosition = Vector3.zero;
        vfx2.localScale = Vector3.one;

        SoundManager.Instance.uiSounds.Play("MW_SFX_UI_CardGame-GameStartEnd", this.gameObject);

        yield return new WaitForSeconds(0.8f);

        Destroy(m_CountDownBG.gameObject);

        // The server is told the game started only after the countdown, and the timer starts after
        // that.
        CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.StartSmallGame());

        if (m_Type.Get() != ESmallGameType.ESmallGameType_Tutorial)
        {
            m_Timer.StartTimer();
        }

        // Set last, so CanFlip refuses every flip until the countdown and the start message are
        // done.
        m_Started = true;
    }

    protected void OnDestroy()
    {
        MenuObject.Instance.onFilpCardResult -= On_FlipCardResult;
        MenuObject.Instance.onEndSmallGame -= On_GameEnd;    
    }

    /// <summary>
    /// Blocks flips before the start, after the game ends, and while a pair is still unresolved.
    /// </summary>
    public bool CanFlip()
    {
        if (!m_Started)
        {
            return false;
        }

        if (m_FirstCardIdx != 99 && m_SecondCardIdx != 99)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Fills the first free selection slot. A flip with both slots full logs an error but is still
    /// reported.
    /// </summary>
    public void Flip(ushort idx)
    {
        IsFlipping = true;

        if (m_FirstCardIdx == 99)
        {
            m_FirstCardIdx = idx;
        }            
        else if (m_SecondCardIdx == 99)
        {
            m_SecondCardIdx = idx;
        }
        else
        {
            LogManager.Log_Error("Flip Error!");
        }

        CheckFlipResult(idx);
    }

    /// <summary>
    /// Frees each slot whose item's Check() now returns true, then runs an end that was postponed
    /// while this flip was in progress.
    /// </summary>
    public void FlipOver()
    {
        IsFlipping = false;

        if (m_FirstCardIdx != 99 && m_CardItems[m_FirstCardIdx].Check())
        {
            m_FirstCardIdx = 99;
        }

        if (m_SecondCardIdx != 99 && m_CardItems[m_SecondCardIdx].Check())
        {
            m_SecondCardIdx = 99;
        }

        if (m_End)
        {
            On_GameEnd();
        }
    }

    /// <summary>
    /// Decides the result locally. An empty second slot means this is the first card; otherwise the
    /// two cards' IDs are compared. The reported ID is always that of the flipped card.
    /// </summary>
    private void CheckFlipResult(ushort idx)
    {
        EFlipCardResult resultFlag = new EFlipCardResult();

        int resultID = 0;

        if (m_SecondCardIdx == 99)
        {
            resultFlag.Set(EFlipCardResult.eFCR_First);
            resultID = m_CardItems[idx].CardID;
        }
        else if (m_CardItems[m_FirstCardIdx].CardID == m_CardItems[m_SecondCardIdx].CardID)
        {
            resultFlag.Set(EFlipCardResult.eFCR_Same);
            resultID = m_CardItems[idx].CardID;
        }
        else
        {
            resultFlag.Set(EFlipCardResult.eFCR_Different);
            resultID = m_CardItems[idx].CardID;
        }
                
        MenuObject.Instance.On_FlipCardResult(idx, resultID, resultFlag);        
    }

    private void On_FlipCardResult(ushort CardIndex, int resultID, EFlipCardResult resultFlag)
    {
        LogManager.Log_Debug(string.Format("On_FlipCardResult {0} {1} {2}", CardIndex, resultID, resultFlag.GetString()));

        // Reassigns the flipped item to the reported ID before checking, so the comparisons below
        // use it.
        m_CardItems[CardIndex].Set(resultID);

        if (resultFlag.Get() == EFlipCardResult.eFCR_First)
        {
            // These consistency checks only log; the result is applied even when they fail.
            if (m_FirstCardIdx != CardIndex || m_SecondCardIdx != 99)
            {
                LogManager.Log_Error(string.Format("Wrong first idx! first = {0} second = {1} result = {2}",
                    m_FirstCardIdx, m_SecondCardIdx, CardIndex));
            }
        }
        else if (resultFlag.Get() == EFlipCardResult.eFCR_Same)
        {
            if (m_SecondCardIdx != CardIndex || m_FirstCardIdx == 99)
            {
                LogManager.Log_Error(string.Format("Wrong second idx! first = {0} second = {1} result = {2}",
                     m_FirstCardIdx, m_SecondCardIdx, CardIndex));
            }
            else if (m_CardItems[m_FirstCardIdx].CardID != m_CardItems[m_SecondCardIdx].CardID)
            {
                LogManager.Log_Error(string.Format("not same! first = {0} second = {1} result = {2}",
                     m_FirstCardIdx, m_SecondCardIdx, CardIndex));
            }

            // Special IDs change the timer by seconds: TimeSub -10, TimeAdd2 +5, TimeAdd +10, and
            // BlackCard does nothing. Any other ID counts as a reward.
            switch(resultID)
            {
                case (int)DataManager.SpecialCardIDs.TimeSub:
                    m_Timer.UpdateTime(-10);
                    break;
                case (int)DataManager.SpecialCardIDs.TimeAdd2:
                    m_Timer.UpdateTime(5);
                    break;
                case (int)DataManager.SpecialCardIDs.TimeAdd:
                    m_Timer.UpdateTime(10);
                    break;
                case (int)DataManager.SpecialCardIDs.BlackCard:
                    break;              

                default:
                    m_RewardID.Add(resultID);
                    break;
            }

            m_CardItems[m_FirstCardIdx].DestroyItem();
            m_CardItems[m_SecondCardIdx].DestroyItem();

            // A slot is freed here only if Check() already returns true; otherwise FlipOver frees
            // it later.
            if (m_CardItems[m_FirstCardIdx].Check())
            {
                m_FirstCardIdx = 99;
            }

            if (m_CardItems[m_SecondCardIdx].Check())
            {
                m_SecondCardIdx = 99;
            }

            // For example, with 3 listed IDs the third rewarded match gives 3 == 3, which pauses
            // the timer and ends the game as if time had run out.
            if (m_RewardID.Count == m_CardList.Count)
            {
                m_Timer.PauseTimer();
                On_TimerEnd();
            }
        }
        else if (resultFlag.Get() == EFlipCardResult.eFCR_Different)
        {
            if (m_SecondCardIdx != CardIndex || m_FirstCardIdx == 99)
            {
                LogManager.Log_Error(string.Format("Wrong second idx! first = {0} second = {1} result = {2}",
                     m_FirstCardIdx, m_SecondCardIdx, CardIndex));
            }
            else if (m_CardItems[m_FirstCardIdx].CardID == m_CardItems[m_SecondCardIdx].CardID)
            {
                LogManager.Log_Error(string.Format("not different! first = {0} second = {1} result = {2}",
                     m_FirstCardIdx, m_SecondCardIdx, CardIndex));
            }

            // A mismatched pair is hidden, and its slots are freed now or later in FlipOver,
            // depending on Check().
            m_CardItems[m_FirstCardIdx].Hide();
            m_CardItems[m_SecondCardIdx].Hide();

            if (m_CardItems[m_FirstCardIdx].Check())
            {
                m_FirstCardIdx = 99;
            }

            if (m_CardItems[m_SecondCardIdx].Check())
            {
                m_SecondCardIdx = 99;
            }
        }      
    }

    /// <summary>
    /// Raises the time end event.
    /// </summary>
    private void On_TimerEnd()
    {
        // Clearing m_Started makes this run only once, whether it is triggered by the timer or by
        // completion.
        if (!m_Started)
        {
            return;
        }

        m_Started = false;

        vectorInt idlist = new vectorInt();

        // Each rewarded ID is mapped to the first slot key holding it. For example, m_CardList
        // {0:5, 1:8} with rewards [8] sends [1].
        foreach (int id in m_RewardID)
        {
            foreach (KeyValuePair<int, int> keypair in m_CardList)
            {
                if (keypair.Value == id)
                {
                    idlist.Add(keypair.Key);
                    break;
                }
            }          
        }

        CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.QuitSmallGame(idlist));
    }

    /// <summary>
    /// Sets m_End and stops play first. If a flip is animating, it returns, and FlipOver calls this
    /// again afterward.
    /// </summary>
    private void On_GameEnd()
    {        
        m_End = true;

        m_Started = false;

        if (IsFlipping)
        {
            return;
        }

        PanelManagerCtrl.ShowDialog("Reward_Dlg");
        Panel_RewardList dialog = PanelManagerCtrl.GetDialogComponent<Panel_RewardList>("Reward_Dlg");
        // Moves the panel 3000 units down instead of deactivating it.
        transform.localPosition = Vector3.down * 3000.0f;

        // Sorts the rewards by rarity, highest first, because b is compared with a.
        m_RewardID.Sort(delegate(int a, int b)
        {
            return DataManager.Instance.CardData[b].Rarity.CompareTo(DataManager.Instance.CardData[a].Rarity);
        });

        foreach (int cardid in m_RewardID)
        {
            dialog.AddReward(cardid);
        }

        SoundManager.Instance.uiSounds.Play("MW_SFX_UI_CardGame-GameStartEnd", this.gameObject);
    }
    #endregion   
}
