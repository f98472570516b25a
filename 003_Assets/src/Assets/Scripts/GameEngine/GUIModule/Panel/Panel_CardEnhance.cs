/*
 * Shows a card's attack, defence and HP with their enhancement bonuses, and lists nine enhancement
 * items (IDs 20001 to 20009) with the counts held in the player's bank bag. SetCard fills the
 * display, and Start wires the buy button, the back target and the server confirmation event. When
 * the enhancement is confirmed, On_EnhanceOK reloads the card from the bag or deck, animates
 * whichever bonus rose, and refreshes the items. AddCoroutine locks the camera, plays an effect
 * and a looping sound, counts the label up, then releases everything.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Panel_CardEnhance : MonoBehaviour
{
    #region SerializeField
    [SerializeField]
    private CardHolder m_Holder;
    [SerializeField]
    private NGUILabel m_AtkText;
    [SerializeField]
    private NGUILabel m_EnhanceAtkText;
    [SerializeField]
    private NGUILabel m_DefText;
    [SerializeField]
    private NGUILabel m_EnhanceDefText;
    [SerializeField]
    private NGUILabel m_HpText;
    [SerializeField]
    private NGUILabel m_EnhanceHpText;
    [SerializeField]
    private NGUISlider m_LevelExpBar;
    [SerializeField]
    private XUIButton m_BuyButton;

    [SerializeField]
    private List<BagItem_Enhance> m_Items;
    /// <summary>
    /// The card as last shown. On_EnhanceOK compares it with the fresh copy to see which bonus
    /// rose, then replaces it.
    /// </summary>
    private CardInfo m_CardInfo;

    [SerializeField]
    private Transform m_red;
    [SerializeField]
    private Transform m_Green;
    [SerializeField]
    private Transform m_Blue;
    #endregion SerializeField

    // Use this for initialization
    private void Start()
    {
        // The back button returns to whatever panel name the opener stored in
        // PanelManagerCtrl.cachedPanel before bringing this panel in.
        m_BuyButton.AddClickDelegate(BuyDelegate);
        Panel_TopUI.Instance.SetBackPanel(PanelManagerCtrl.cachedPanel);
        // The event handler added here is removed in OnDestroy. Without that removal, a later
        // confirmation would reach a destroyed panel.
        MenuObject.Instance.onCardEnhanceOK += On_EnhanceOK;
        // Each item receives its bank-bag count and the card held in m_CardInfo at the time Start
        // runs.
        for (int i = 0; i < 9; i++)
        {
            int id = 20001 + i;
            m_Items[i].Set(id, PlayerInfomation.Instance.BankBagData.GetNum(id));
            m_Items[i].Card = m_CardInfo;
        }
    }
    private void OnDestroy()
    {
        MenuObject.Instance.onCardEnhanceOK -= On_EnhanceOK;
    }

    /// <summary>
    /// Bonus labels use the "(+N)" form that AddCoroutine also writes while counting up.
    /// </summary>
    public void SetCard(CardInfo info)
    {
        m_Holder.Set(info);
        m_CardInfo = info;

        m_AtkText.text = m_CardInfo.Atk.ToString();
        m_DefText.text = m_CardInfo.Def.ToString();
        m_HpText.text = m_CardInfo.Hp.ToString();

        m_EnhanceAtkText.text = string.Format("(+{0})", m_CardInfo.AtkEnhance.ToString());
        m_EnhanceDefText.text = string.Format("(+{0})", m_CardInfo.DefEnhance.ToString());
        m_EnhanceHpText.text = string.Format("(+{0})", m_CardInfo.HpEnhance.ToString());

        SetExpBar();
    }

    private void SetExpBar()
    {
        if (m_LevelExpBar != null)
        {
            if (m_CardInfo.Level == m_CardInfo.MaxLevel)
            {
                m_LevelExpBar.sliderValue = 1;
            }
            else
            {
                // Below max level, the bar shows EXP / NeedExp. For example, 30 of 120 gives 0.25.
                // At max level it is set full.
                m_LevelExpBar.sliderValue = (float)m_CardInfo.EXP / (float)m_CardInfo.NeedExp;
            }
        }
    }

    /// <summary>
    /// Closes the confirm dialog, then reloads the card by its bag slot from BagData or DeckData,
    /// depending on its BagID.
    /// </summary>
    private void On_EnhanceOK()
    {
        PanelManagerCtrl.DestroyDialog("ConfirmEnhance_Dlg");
        CardInfo tCardInfo = null;
        if (m_CardInfo.BagID == (int)GameEnum.RowLabel.Bag)
        {
            tCardInfo = PlayerInfomation.Instance.BagData[m_CardInfo.bagSlot];
        }
        else if (m_CardInfo.BagID == (int)GameEnum.RowLabel.Deck)
        {
            tCardInfo = PlayerInfomation.Instance.DeckData[m_CardInfo.bagSlot];
        }

        // Only one bonus is animated per confirmation, checked in the order HP, attack, defence.
        // Each comparison uses the old m_CardInfo, so it must run before the reassignment below.
        if (tCardInfo.HpEnhance > m_CardInfo.HpEnhance)
        {
            StartCoroutine(AddCoroutine(m_Green, m_EnhanceHpText, m_CardInfo.HpEnhance, tCardInfo.HpEnhance));
        }
        else if (tCardInfo.AtkEnhance > m_CardInfo.AtkEnhance)
        {
            StartCoroutine(AddCoroutine(m_red, m_EnhanceAtkText, m_CardInfo.AtkEnhance, tCardInfo.AtkEnhance));
        }
        else if (tCardInfo.DefEnhance > m_CardInfo.DefEnhance)
        {
            StartCoroutine(AddCoroutine(m_Blue, m_EnhanceDefText, m_CardInfo.DefEnhance, tCardInfo.DefEnhance));
        }

        m_CardInfo = tCardInfo;
        for (int i = 0; i < 9; i++)
        {
            int id = 20001 + i;
            m_Items[i].Set(id, PlayerInfomation.Instance.BankBagData.GetNum(id));
            m_Items[i].Card = tCardInfo;
        }
        ChargeManager.Instance.PostMessage("enhance", m_CardInfo.ID);
    }

    /// <summary>
    /// Plays the rise of one bonus label from oldVal to newVal. The caller passes newVal greater
    /// than oldVal.
    /// </summary>
    IEnumerator AddCoroutine(Transform tran, NGUILabel label, int oldVal, int newVal)
    {
        CameraTool.Lock(true);
        // The effect is a copy of the colour's template, placed under the card holder. Its
        // self-destruct timer is pushed far out so it lasts for the whole count.
        GameObject tUpEffect = Instantiate(tran.gameObject) as GameObject;
        tUpEffect.transform.parent = m_Holder.transform;
        tUpEffect.transform.localPosition = new Vector3(0, -207, -15);
        tUpEffect.transform.localScale = Vector3.one;
        tUpEffect.GetComponent<DestructAfterTime>().time = 100000f;
        AudioSource tLoopSound = SoundManager.Instance.uiSounds.PlayLoop("MW_SFX_UI_DevilBlood", gameObject);
        yield return null;

        float startT = Time.time;
        // A gap below 25 steps by one each 1/gap seconds, which takes about one second. For
        // example, going from 10 to 14 waits 0.25 s per value. A larger gap moves in 25 jumps of
        // gap/25 every 0.04 s.
        float dTime = 1f / (newVal - oldVal);
        if (dTime > 0.04f)
        {
            while (oldVal <= newVal)
            {
                label.text = string.Format("(+{0})", oldVal.ToString());
                yield return new WaitForSeconds(dTime);
                oldVal++;
            }
        }
        else
        {
            dTime = 0.04f;
            float interval = (newVal - oldVal) / 25f;
            float foldVal = oldVal;
            while (foldVal <= newVal)
            {
                label.text = string.Format("(+{0})", ((int)foldVal).ToString());
                yield return new WaitForSeconds(dTime);
                foldVal += interval;
                // The fast path clamps to newVal and writes it, so the label always ends on the
                // exact final value despite fractional steps.
                if (foldVal >= newVal)
                {
                    foldVal = newVal;
                    label.text = string.Format("(+{0})", ((int)foldVal).ToString());
                    break;
                }
            }
        }
        // The looping sound object is removed as soon as counting ends. The effect is then given
        // one more second before it destroys itself.
        Destroy(tLoopSound.gameObject);
        if (tUpEffect != null)
        {
            tUpEffect.GetComponent<DestructAfterTime>().time = 1f;
        }
        yield return new WaitForSeconds(1f);//滚动完成时等待时间
        // The camera lock taken at the start is released only after the final wait, so the lock
        // lasts the whole animation.
        CameraTool.Lock(false);
    }

    /// <summary>
    /// 上方商城按钮的回调
    /// </summary>
    /// <param name="obj"></param>
    private void BuyDelegate(GameObject obj)
    {
        // Opens the mall on tab 1 and highlights the Mall entry in the top menu. This panel is not
        // closed.
        PanelManagerCtrl.BringIn("Mall_Panel", SwitchType.Move);
        PanelManagerCtrl.GetPanelComponent<Panel_Mall>("Mall_Panel").SetTab(1);
        Panel_TopUI.Instance.SetTab((int)GameEnum.TopMenu.Mall);
    }

    private void CreateNumberUp()
    {

    }
}
