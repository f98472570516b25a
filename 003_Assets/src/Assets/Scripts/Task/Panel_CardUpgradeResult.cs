/*
 * Shows the result of an upgrade or evolution, with the card as now stored beside its values from
 * before and gains marked in green. SetCard re-reads the card by its slot and fills the level, HP,
 * attack, defense, experience bar, any newly opened skill and the evolve bonus. It returns whether
 * the evolve level changed. SetSomeCardExp then sizes an extra segment after the experience bar's
 * foreground. HideNewSkill is registered with InputManager for the panel's lifetime, and either
 * button restores the top bar and returns to the cached panel.
 */
using UnityEngine;

public class Panel_CardUpgradeResult : MonoBehaviour
{
    [SerializeField]
    private Transform m_addExp;
    [SerializeField]
    private NGUILabel m_EXPNum;

    [SerializeField]
    Transform   m_CardSlot;
    [SerializeField]
    NGUILabel   m_NameText;
    [SerializeField]
    NGUILabel   m_PrevLv;
    [SerializeField]
    NGUILabel   m_PrevHp;
    [SerializeField]
    NGUILabel   m_PrevAtk;
    [SerializeField]
    NGUILabel   m_PrevDef;
    [SerializeField]
    NGUILabel   m_CurLv;
    [SerializeField]
    NGUILabel   m_CurHp;
    [SerializeField]
    NGUILabel   m_CurAtk;
    [SerializeField]
    NGUILabel   m_CurDef;
    [SerializeField]
    GameObject  m_SkillGroup;
    [SerializeField]
    SkillItem   m_SkillItem;
    [SerializeField]
    NGUILabel   m_SkillName;
    [SerializeField]
    NGUILabel   m_SkillDes;
    [SerializeField]
    GameObject  m_EvolveGroup;
    [SerializeField]
    NGUILabel   m_EvolveText;
    [SerializeField]
    Transform   m_Ring1;
    [SerializeField]
    Transform   m_Ring2;
    [SerializeField]
    NGUILabel   m_LevelText;
    [SerializeField]
    NGUISlider  m_ExpBar;
    [SerializeField]
    XUIButton   m_Btn;
    [SerializeField]
    XUIButton   m_OkBtn;
    [SerializeField]
    XUIButton   m_ShareBtn;

    CardInfo    m_CardInfo;

    bool        m_IsRebirth;

    void    Start()
    {
        InputManager.Instance.Register(HideNewSkill);
        m_Btn.AddClickDelegate(ClickDelegate);
        m_OkBtn.AddClickDelegate(ClickDelegate);
        m_ShareBtn.AddClickDelegate(ShareDelegate);

    }
    void    OnDestroy()
    {
        InputManager.Instance.UnRegister(HideNewSkill);
    }
    void    Update()
    {
        m_Ring1.Rotate(new Vector3(0f, 0f, -12f*Time.deltaTime));
        m_Ring2.Rotate(new Vector3(0f, 0f, 10f*Time.deltaTime));
    }

    public  bool    SetCard(CardInfo cardInfo)
    {
        CardInfo temp = null;
        // cardInfo holds the values from before the upgrade; temp is the entry now stored at the
        // same slot, where BagID 1 means the deck and 2 the bag.
        if (cardInfo.BagID == 1)
        {
            temp = PlayerInfomation.Instance.DeckData[cardInfo.bagSlot];
        }
        else if ( cardInfo.BagID == 2)
        {
            temp = PlayerInfomation.Instance.BagData[cardInfo.bagSlot];
        }
        m_CardInfo = temp;
        GameObject go = Instantiate(ResourceManager.Instance.CardPrefab)as GameObject;
        CardItem cardItem = go.GetComponent<CardItem>();
        cardItem.Set(temp);

        Transform cardObj = go.transform;
        cardObj.parent = m_CardSlot;
        cardObj.localPosition = Vector3.zero;
        cardObj.localScale = Vector3.one;


        m_NameText.text = temp.CardName;
        m_PrevLv.text = string.Format("{0}/{1}", cardInfo.Level, cardInfo.MaxLevel);
        // A level gain marks the level green. Otherwise a higher max level marks the cap green and
        // sets m_IsRebirth.
        if (temp.Level > cardInfo.Level)
        {
            // [00ff00]…[-] is NGUI colour markup.
            m_CurLv.text = string.Format("[00ff00]{0}[-]/{1}", temp.Level, temp.MaxLevel);
        }
        else if (temp.MaxLevel > cardInfo.MaxLevel)
        {
            m_CurLv.text = string.Format("{0}/[00ff00]{1}[-]", temp.Level, temp.MaxLevel);
            m_IsRebirth = true;
        }
        else
        {
            m_CurLv.text = string.Format("{0}/{1}", temp.Level, temp.MaxLevel);
        }


        m_PrevHp.text = cardInfo.Hp.ToString();
        m_CurHp.text = temp.Hp.ToString();
        if (temp.Hp > cardInfo.Hp)
        {
            m_CurHp.color = Color.green;
        }
        // Attack is shown as (Atk + AtkEnhance) divided by the attack duration, truncated to int,
        // and as 0 when the duration is 0.
        float preAtk = (cardInfo.Atk + cardInfo.AtkEnhance) / cardInfo.Data.AttackDuration;
        if (cardInfo.Data.AttackDuration == 0)
        {
            preAtk = 0;
        }
        m_PrevAtk.text = ((int)preAtk).ToString();
        float curAtk = (temp.Atk + temp.AtkEnhance) / temp.Data.AttackDuration;
        if (temp.Data.AttackDuration == 0)
        {
            curAtk = 0;
        }
        m_CurAtk.text = ((int)curAtk).ToString();
        if (curAtk > preAtk)
        {
            m_CurAtk.color = Color.green;
        }
        m_PrevDef.text = cardInfo.Def.ToString();
        m_CurDef.text = temp.Def.ToString();
        if (temp.Def > cardInfo.Def)
        {
            m_CurDef.color = Color.green;
        }
        // At max level the bar is full and both numbers show the requirement.
        if (temp.Level == temp.MaxLevel)
        {
            m_ExpBar.sliderValue = 1;
            m_EXPNum.text = m_CardInfo.NeedExp + "/" + m_CardInfo.NeedExp;
        }
        else
        {
            m_ExpBar.sliderValue = (float)temp.EXP / temp.NeedExp;
            m_EXPNum.text = m_CardInfo.EXP + "/" + m_CardInfo.NeedExp;
        }
        m_LevelText.text = temp.Level.ToString();
        int newSkillID = 0;
        // A new skill opens when the level crosses a multiple of 5 and the skill list has that
        // index. For example, level 4 to 6 gives index 1; an entry of 0 counts as no skill.
        if (cardInfo.Level / 5 != temp.Level / 5 && temp.Level / 5 < temp.Data.Skill.Length)
        {
            newSkillID = temp.Data.Skill[temp.Level / 5];
        }
        if (newSkillID != 0)
        {
            m_SkillGroup.SetActive(true);
            m_SkillItem.Set(newSkillID);
            m_SkillName.text = DataManager.Instance.SkillData[newSkillID].Name;
            m_SkillDes.text = DataManager.Instance.SkillData[newSkillID].Des;
            m_SkillGroup.GetComponent<UpgradeOpenLevel>().OpenTween();
        }
        else
        {
            m_SkillGroup.SetActive(false);
        }

        if (cardInfo.EvolveLevel != temp.EvolveLevel)
        {
            ChargeManager.Instance.PostMessage("evolve", cardInfo.ID);
            // The bonus is the relative power gain as a rounded-up percent; for example, power
            // 1000 to 1150 gives 15.
            float bonus = ((float)temp.Power / (float)cardInfo.Power - 1);
            m_EvolveText.text = string.Format(StringLoc.Loc("fEvolveBonus"), Mathf.CeilToInt(bonus * 100));

            return true;
        }
        else
        {
            ChargeManager.Instance.PostMessage("upgrade", cardInfo.ID);
            m_EvolveGroup.SetActive(false);

            return false;
        }

    }

    /// <summary>
    /// The figure is capped at the card's current EXP, and nothing is resized at max level.
    /// Otherwise the segment's width is the foreground's x scale times _AddExp / NeedExp, placed at
    /// the foreground's right end. For example, 30 of 120 gives a quarter of that width.
    /// </summary>
    public void SetSomeCardExp(int _AddExp)
    {
        // The segment's visibility depends only on the figure being non-zero, and it is set before
        // the cap and the max-level checks.
        NGUITools.SetActive(m_addExp.gameObject, _AddExp != 0);
        if (_AddExp >= m_CardInfo.EXP)
        {
            _AddExp = m_CardInfo.EXP;
        }
        if (m_CardInfo.Level == m_CardInfo.MaxLevel)
        {
            return;
        }
        float xzScore = (float)_AddExp / (float)m_CardInfo.NeedExp;
        float y = m_addExp.transform.localPosition.y;
        float z = m_addExp.transform.localPosition.z;
        m_addExp.transform.localScale = new Vector3(m_ExpBar.foreground.localScale.x * xzScore, m_ExpBar.foreground.localScale.y, m_ExpBar.foreground.localScale.z);
        float x = m_ExpBar.foreground.localPosition.x + m_ExpBar.foreground.localScale.x;
        m_addExp.transform.localPosition = new Vector3(x, y, z);
    }
    void    ShareDelegate(GameObject obj)
    {
    }
    void    HideNewSkill()
    {
        m_SkillGroup.SetActive(false);
    }

    void    ClickDelegate(GameObject obj)
    {
        Panel_TopUI.Instance.Show();
        // Returns, with a fade, to whatever panel PanelManagerCtrl has cached.
        PanelManagerCtrl.BringIn(PanelManagerCtrl.cachedPanel, SwitchType.Fade);
    }
}
