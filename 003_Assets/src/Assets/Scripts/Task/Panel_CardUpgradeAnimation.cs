/*
 * Plays the card-upgrade sequence. The target card sits in a slot while the consumed cards flash
 * one by one, matching center effects appear, and the experience bar fills and rolls over levels.
 * Init must have run before Start, because the three coroutines Start launches read the card, the
 * item count and the gain that Init stores. The bar coroutine ends with an optional level-up
 * effect, moves the card, and calls OnAnimationEnd. Skip stops all coroutines and calls
 * OnAnimationEnd at once. OnAnimationEnd opens the result panel and, when no evolution happened,
 * passes it a figure from CalSomeCardExp.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Panel_CardUpgradeAnimation : MonoBehaviour 
{
    [SerializeField]
    private NGUILabel m_LabelExp;

    /// <summary>
    /// Both values are in seconds. The center effects start AbsorbDelay after the item effects, and
    /// each step of both loops waits AnimDuration.
    /// </summary>
    private const float AbsorbDelay = 0.9f;
    private const float AnimDuration = 0.5f;

    [SerializeField]
    Transform   m_CardSlot;
    [SerializeField]
    List<DeckItem_Upgrade>  m_Items;
    [SerializeField]
    Transform   m_TargetPosition;
    [SerializeField]
    NGUILabel   m_PrevLevelText;
    [SerializeField]
    NGUILabel   m_TargetLevelText;
    [SerializeField]
    NGUISlider  m_ExpBar;
    [SerializeField]
    Transform   m_Ring1;
    [SerializeField]
    Transform   m_Ring2;
    [SerializeField]
    Transform[] m_CenterVFXPrefab;
    [SerializeField]
    Transform   m_LevelUpVFXPrefab;
    [SerializeField]
    XUIButton   m_SkipButton;

    int m_GainExp;
    int m_ItemCount;
    CardInfo    m_CardInfo;
    CardItem    m_CardItem;

    /// <summary>
    /// Stays true until OnAnimationEnd; Update spins the rings fast while it is set and slowly
    /// afterwards.
    /// </summary>
    bool  m_InAnimation;

    AudioSource m_LoopSound;
    void    Start()
    {
        m_SkipButton.AddClickDelegate(SkipDelegate);
        StartCoroutine(AnimationCoroutine());
        StartCoroutine(CenterVFXCoroutine());
        StartCoroutine(EXPBarCouroutine());

        m_InAnimation = true;
		m_LoopSound = SoundManager.Instance.uiSounds.PlayLoop("MW_SFX_UI_Card_Upgrade-Roll_Loop",SoundManager.Instance.gameObject);
        SoundManager.Instance.PlayFadeAudio(m_LoopSound,true, 1f);
    }
    void    Destroy()
    {
        if (m_LoopSound != null)
        {
            Destroy(m_LoopSound.gameObject);
        }
    }

    void    Update()
    {
        if ( m_InAnimation )
        {
            m_Ring1.Rotate(new Vector3(0f, 0f, -60f*Time.deltaTime));
            m_Ring2.Rotate(new Vector3(0f, 0f, 45f*Time.deltaTime));
        }
        else
        {
            m_Ring1.Rotate(new Vector3(0f, 0f, -12f*Time.deltaTime));
            m_Ring2.Rotate(new Vector3(0f, 0f, 10f*Time.deltaTime));
        }
    }

    public  void    Init(CardInfo cardInfo, List<CardInfo> items, int gainExp)
    {
        m_GainExp = gainExp;
        GameObject go = Instantiate(ResourceManager.Instance.CardPrefab)as GameObject;
        CardItem cardItem = go.GetComponent<CardItem>();
        cardItem.Set(cardInfo);
        m_CardItem = cardItem;

        Transform cardObj = go.transform;
        cardObj.parent = m_CardSlot;
        cardObj.localPosition = Vector3.zero;
        cardObj.localScale = Vector3.one;

        m_CardInfo = cardInfo;
        // Only slots that have a matching entry in items are filled; the remaining slots are left
        // as they are.
        for (int i = 0; i < m_Items.Count; i++)
        {
            if ( i < items.Count )
            {
                m_Items[i].Set(items[i]);
            }
        }
        m_ItemCount = items.Count;
    }

    IEnumerator     AnimationCoroutine()
    {
        yield return new WaitForSeconds(1f);
        for ( int i = 0; i < m_ItemCount; i++ )
        {
            m_Items[i].PlayVFX();
			SoundManager.Instance.uiSounds.Play("MW_SFX_UI_Card_Upgrade-Spirit", SoundManager.Instance.gameObject);
            yield return new WaitForSeconds(AnimDuration);
        }
    }
    IEnumerator     CenterVFXCoroutine()
    {
        yield return new WaitForSeconds(1f+AbsorbDelay);
        for ( int i = 0; i < m_ItemCount; i++ )
        {
            // Element is used as an index into the prefab array, so every element value needs a
            // prefab entry.
            Transform vfx = Instantiate(m_CenterVFXPrefab[m_Items[i].Element])as Transform;
            vfx.parent = m_CardSlot;
            vfx.localPosition = Vector3.forward*-5f;
            vfx.localScale = Vector3.one;

            yield return new WaitForSeconds(AnimDuration);
        }
    }
    IEnumerator     EXPBarCouroutine()
    {
        // Sets the fill speed so the whole gain takes about this long; with 3 items it is 3×0.5+2
        // = 3.5 seconds.
        float needTime = m_ItemCount*AnimDuration+2f;
        int curExp = m_CardInfo.EXP;
        int curLv = m_CardInfo.Level;
        int needExp = CardInfo.GetNeedExp(curLv);
        int leftExp = m_GainExp;

        m_PrevLevelText.text = curLv.ToString();
        m_TargetLevelText.text = curLv.ToString();
        m_ExpBar.sliderValue = (float)curExp/needExp;
        m_LabelExp.text = curExp+"/"+needExp;

        yield return new WaitForSeconds(1f+AbsorbDelay);

        while ( leftExp > 0 )
        {
            // Each frame adds a share of the gain scaled by frame time, rounded up so at least 1
            // is added. For example, gain 700, needTime 3.5 and deltaTime 0.02 give ceil(4) = 4.
            // The step is then clamped to what remains.
            int delta = Mathf.CeilToInt(m_GainExp*Time.deltaTime/needTime);
            if (delta > leftExp)
            {
                delta = leftExp;
            }
            curExp += delta;
            // On reaching the threshold the bar shows full, the target level turns green, and the
            // excess carries into the next requirement. For example, 90/100 plus 30 leaves 20
            // toward the next level's need.
            if ( curExp >= needExp )
            {
                m_ExpBar.sliderValue = 1f;
                curLv++;
                m_TargetLevelText.text = curLv.ToString();
                m_TargetLevelText.color = Color.green;
                m_LabelExp.text = needExp+"/"+needExp;

                yield return new WaitForSeconds(0.1f);
                // Reaching the max level ends the filling, and any experience still left is not
                // shown.
                if (curLv == m_CardInfo.MaxLevel)
                {
                    m_LabelExp.text = needExp+"/"+needExp;
                    break;
                }

                curExp -= needExp;
                needExp = CardInfo.GetNeedExp(curLv);
            }
            
            // leftExp drops only after the level check, so the loop ends once the whole gain is
            // shown or the cap breaks out.
            leftExp -= delta;
            m_ExpBar.sliderValue = (float)curExp/needExp;
            m_LabelExp.text = curExp+"/"+needExp;

            yield return null;
        }
        SoundManager.Instance.PlayFadeAudio(m_LoopSound, false, 2f);
        yield return new WaitForSeconds(1f);
        NGUITools.SetActive(m_ExpBar.transform.parent.gameObject, false);

        if (curLv > m_CardInfo.Level)
        {
			SoundManager.Instance.uiSounds.Play("MW_SFX_UI_Card_Upgrade-LevelUp", SoundManager.Instance.gameObject);
            Transform vfx = Instantiate(m_LevelUpVFXPrefab)as Transform;
            vfx.parent = m_CardSlot;
            vfx.localPosition = Vector3.forward*-5f;
            vfx.localScale = Vector3.one;

            CardInfo newInfo = null;
            // Re-reads the card from the deck (BagID 1) or the bag (BagID 2) at its slot, so the
            // shown card reflects the stored values.
            if (m_CardInfo.BagID == 1)
            {
                newInfo = PlayerInfomation.Instance.DeckData[m_CardInfo.bagSlot];
            }
            else if (m_CardInfo.BagID == 2)
            {
                newInfo = PlayerInfomation.Instance.BagData[m_CardInfo.bagSlot];
            }

            m_CardItem.Set(newInfo);

            yield return new WaitForSeconds(2f);

        }
        TweenTransform.Begin(m_CardSlot.gameObject, 0.5f,m_TargetPosition);
		SoundManager.Instance.uiSounds.Play("MW_SFX_UI_Card_Upgrade-Success", SoundManager.Instance.gameObject);
        yield return new WaitForSeconds(1f);
        OnAnimationEnd();
    }

    void    SkipDelegate(GameObject obj)
    {
        StopAllCoroutines();
        OnAnimationEnd();
    }

    void    OnAnimationEnd()
    {
        // SetCard returns true when the evolve level changed; the extra experience figure is
        // passed only otherwise.
        int SomeCardExp = CalSomeCardExp();
        m_InAnimation = false;
        PanelManagerCtrl.BringIn("CardUpgradeResult_Panel",SwitchType.None);
        bool isChanged = PanelManagerCtrl.GetPanelComponent<Panel_CardUpgradeResult>("CardUpgradeResult_Panel").SetCard(m_CardInfo);
        if (!isChanged)
        {
            PanelManagerCtrl.GetPanelComponent<Panel_CardUpgradeResult>("CardUpgradeResult_Panel").SetSomeCardExp(SomeCardExp);
        }
        Destroy(m_LoopSound.gameObject);
    }

    /// <summary>
    /// Sums over the consumed cards only. Each card adds its same-ID reward (or its same-element
    /// reward) minus the different-attribute reward, both scaled by rarity + 0.1×(level−1) and by
    /// evolve level + 1; cards matching neither add nothing. Example: rarity 2, level 3, evolve 0,
    /// SameID 100 and DiffAttr 40 give (int)(100×2.2) − (int)(40×2.2) = 220 − 88 = 132.
    /// </summary>
    int CalSomeCardExp()
    {
        int allExp = 0;
        int diffAttrExp = 0;
        int sameExp = 0;
        for (int i = 0; i < m_Items.Count; i++)
        {
            DeckItem_Upgrade item = m_Items[i];
            if (i < m_ItemCount)
            {
                if (item.Card.Info.ID == m_CardInfo.ID)
                {
                    int evolve = item.Card.Info.EvolveLevel + 1;
                    int lv = item.Card.Info.Level;
                    int rarity = item.Card.Info.Data.Rarity;
                    diffAttrExp = DataManager.Instance.CardlevelExp[rarity].DiffAttr;
                    sameExp = DataManager.Instance.CardlevelExp[rarity].SameID;
                    diffAttrExp = (int)((diffAttrExp * (rarity + (lv - 1) * 0.1f)) * evolve);
                    sameExp = (int)(sameExp * (rarity + (lv - 1) * 0.1f) * evolve);
                    allExp += (sameExp - diffAttrExp);
                }
                else if (item.Card.Info.Data.Element == m_CardInfo.Data.Element)
                {
                    int evolve = item.Card.Info.EvolveLevel + 1;
                    int lv = item.Card.Info.Level;
                    int rarity = item.Card.Info.Data.Rarity;
                    diffAttrExp = DataManager.Instance.CardlevelExp[rarity].DiffAttr;
                    sameExp = DataManager.Instance.CardlevelExp[rarity].SameAttr;
                    diffAttrExp = (int)((diffAttrExp * (rarity + (lv - 1) * 0.1f)) * evolve);
                    sameExp = (int)(sameExp * (rarity + (lv - 1) * 0.1f) * evolve);
                    allExp += (sameExp - diffAttrExp);
                }
            }
           
         
        }
        return allExp;
    }
}
