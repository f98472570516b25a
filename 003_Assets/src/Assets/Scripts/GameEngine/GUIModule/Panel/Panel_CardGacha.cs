/*
 * Runs the summon result screen for a list of cards or equipment. Set appends the results and the
 * title. Start wires the skip and next buttons, starts showCardCoroutine and fades in a looping
 * summon sound. OnEnd fades the sound, opens the reward dialog, hides this panel, and passes the
 * cards sorted by rarity and then level, highest first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class Panel_CardGacha : MonoBehaviour
{
    #region SerializeField
    [SerializeField]
    private CardHolder m_Holder;
    [SerializeField]
    private Transform m_LevelUpVFXPrefab;
    [SerializeField]
    private Transform m_RareVFXPrefab;
    [SerializeField]
    private XUIButton m_SkipButton;
    [SerializeField]
    private XUIButton m_NextButton;
    [SerializeField]
    private NGUILabel m_Label;
    [SerializeField]
    private NGUILabel m_TitleLabel;
    [SerializeField]
    private GameObject m_LabelObj;
    [SerializeField]
    private Transform m_LabelBg;
    #endregion SerializeField
    /// <summary>
    /// Set to true by the Next button.
    /// </summary>
    private bool m_Skip = false;
    private List<CardInfo> m_CardList = new List<CardInfo>();
    private List<EquipmentInfo> m_EquipList = new List<EquipmentInfo>();
    /// <summary>
    /// Panel that the reward dialog returns to. It is "Shop_Panel" unless the BackPanel setter is
    /// used.
    /// </summary>
    private string m_BackPanel = "Shop_Panel";
    public string BackPanel
    {
        set { m_BackPanel = value; }
    }
    private AudioSource m_LoopSound;
    // Use this for initialization
    private void Start()
    {
        m_SkipButton.AddClickDelegate(SkipDelegate);
        m_NextButton.AddClickDelegate(NextDelegate);
        // The reveal coroutine starts before the loop sound. Set must already have supplied the
        // cards before this Start runs.
        StartCoroutine(showCardCoroutine());
        m_LoopSound = SoundManager.Instance.uiSounds.PlayLoop("UI_SummonLoop", SoundManager.Instance.gameObject);
        SoundManager.Instance.PlayFadeAudio(m_LoopSound, true, 1.0f);
    }

    /// <summary>
    /// Removes the looping summon sound's GameObject if one was created.
    /// </summary>
    private void Destroy()
    {
        if (m_LoopSound != null)
        {
            Destroy(m_LoopSound.gameObject);
        }
    }

    /// <summary>
    /// Appends rather than replaces, so calling Set twice shows both batches.
    /// </summary>
    public void Set(List<CardInfo> cardList, string tTitle)
    {
        foreach (CardInfo tCardInfo in cardList)
        {
            m_CardList.Add(tCardInfo);
        }
        m_TitleLabel.text = tTitle;
    }

    public void Set(List<EquipmentInfo> cardList, string tTitle)
    {
        foreach (EquipmentInfo tCardInfo in cardList)
        {
            m_EquipList.Add(tCardInfo);
        }
        m_TitleLabel.text = tTitle;
    }

    private void OnEnd()
    {
        SoundManager.Instance.PlayFadeAudio(m_LoopSound, false, 1.0f);
        PanelManagerCtrl.ShowDialog("Reward_Dlg");
        Panel_RewardList tList = PanelManagerCtrl.GetDialogComponent<Panel_RewardList>("Reward_Dlg");
        tList.BackPanel = m_BackPanel;

        // The panel is hidden, not destroyed, before the reward list is filled.
        gameObject.SetActive(false);
        // Sorts by rarity, highest first, and then by level, highest first. For example, two
        // rarity-4 cards at levels 10 and 5 come out as 10 then 5.
        m_CardList.Sort((CardInfo a, CardInfo b) =>
        {
            if (a.Data.Rarity != b.Data.Rarity)
            {
                return b.Data.Rarity.CompareTo(a.Data.Rarity);
            }
            else
            {
                return b.Level.CompareTo(a.Level);
            }
        });

        // Only the card list is handed to the reward dialog, one AddReward call per card.
        foreach (CardInfo tCardInfo in m_CardList.ToArray())
        {
            tList.AddReward(tCardInfo);
        }
    }
    private void SkipDelegate(GameObject obj)
    {
        OnEnd();
    }

    private void NextDelegate(GameObject obj)
    {
        m_Skip = true;
    }

    /// <summary>
    /// Maps rarity 3 to 1 and rarity 4 to 2. Every other rarity gives 0.
    /// </summary>
    private int IsRare(CardInfo tCardInfo)
    {
        int result = 0;
        if (tCardInfo.Data.Rarity == 3)
        {
            result = 1;
        }
        else if (tCardInfo.Data.Rarity == 4)
        {
            result = 2;
        }
        return result;
    }
}
