/*
 * Draws one card: its name, level, rarity sprite, art texture (an evolved variant when it has
 * one), four skill slots, per-slot equipment icons and an "upgrade available" marker. Set fills
 * the visuals, stores the card in Info, and then runs the equipment steps, which read Info.
 * ShowOperabilityIcon is called separately by holders. A click opens one of two detail dialogs,
 * chosen by the flag given to the two-argument Set.
 */
using System.Collections.Generic;
using UnityEngine;

public class CardItem : MonoBehaviour
{
    [SerializeField]
    NGUILabel m_NameText;
    [SerializeField]
    NGUILabel m_TitleText;
    [SerializeField]
    NGUISprite m_LevelSprite;
    [SerializeField]
    NGUILabel m_LevelText;
    [SerializeField]
    NGUILabel m_LevelLabel;

    [SerializeField]
    List<SkillItem> m_SkillItem;

    [SerializeField]
    NGUISprite[] m_EquipList;

    [SerializeField] NGUITexture m_CardPic;

    bool isShow;

    static int[] TABLE_PADX = { 200, 200, 200, 170 };
    static int[] TABLE_POSX = { 0, -97, -198, -253 };

    public CardInfo Info { get; private set; }

    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// A true flag makes OnClick open CardDetailN_Dlg instead of CardDetail_Dlg; the one-argument
    /// Set leaves the flag as it was.
    /// </summary>
    public void Set(CardInfo cardInfo, bool _IsShow)
    {
        isShow = _IsShow;
        Set(cardInfo);
    }

    public void Set(CardInfo cardInfo)
    {
        CardData cardData = cardInfo.Data;
        m_NameText.text = cardInfo.CardName;
        m_NameText.FitLabel();
        m_TitleText.text = string.Empty;
        m_LevelText.text = cardInfo.Level.ToString();
        // The sprite name carries the rarity; for example, rarity 4 gives "lv-4".
        m_LevelSprite.spriteName = string.Format("lv-{0}", cardData.Rarity);

        string bundle = cardData.BundleName;
		// Evolved cards load a suffixed bundle: base bundle "X" with evolve level 2 becomes "X_2",
		// while level 0 uses "X" as is.
		if(0<cardInfo.EvolveLevel)
			bundle += "_" + cardInfo.EvolveLevel;

        ResourceManager.LoadTexture(m_CardPic, bundle, true);

        int count = 0;
        // Exactly four skill slots are read, so both cardInfo.Skill and m_SkillItem must hold at
        // least four entries. A skill ID of zero or below empties its slot.
        for (int i = 0; i < 4; i++)
        {
            if (cardInfo.Skill[i] > 0)
            {
                m_SkillItem[i].Set(cardInfo.Skill[i]);
                count++;
            }
            else
            {
                m_SkillItem[i].MakeEmpty();
            }
        }

        // Info has to be set before the two equipment calls below, because both read it.
        Info = cardInfo;

        ShowEquipmentIcon();
        UpdateAllEquipments();
    }

    public void MakeDesaturate()
    {
        NGUITexture[] graphics = transform.GetComponentsInChildren<NGUITexture>();
        // Only the level number and its label are hidden here.
        m_LevelText.enabled = false;
        m_LevelLabel.enabled = false;
    }

    void UpdateEquip()
    {
    }

    void OnClick()
    {
        if (null != Info)
        {

            if (false == isShow)
            {
                PanelManagerCtrl.ShowDialog("CardDetail_Dlg");
                PanelManagerCtrl.GetDialogComponent<Panel_CardDetail>("CardDetail_Dlg").Set(Info);
            }
            else
            {
                PanelManagerCtrl.ShowDialog("CardDetailN_Dlg");
                PanelManagerCtrl.GetDialogComponent<Panel_CardDetail>("CardDetailN_Dlg").Set(Info);
            }
        }
    }
    /// <summary>
    /// Equipment slots 1 to 5 are each looked up. A slot with no equipment leaves its sprite as it
    /// was before.
    /// </summary>
    private void UpdateAllEquipments()
    {
        UpdateSingleEquipment(3);
        UpdateSingleEquipment(1);
        UpdateSingleEquipment(4);
        UpdateSingleEquipment(5);
        UpdateSingleEquipment(2);
    }
    private void UpdateSingleEquipment(int equipslot)
    {
        if (Info.Equipments.ContainsKey(equipslot))
        {
            UpdateEquipEquipment(Info.Equipments[equipslot], equipslot);
        }
    }
    /// <summary>
    /// Maps each equipment slot to a sprite index and part number: slot 1 to index 0, part 4; slot
    /// 2 to index 4, part 1; slot 3 to index 1, part 3; slot 4 to index 2, part 2; slot 5 to index
    /// 3, part 2. Slots 4 and 5 share part 2.
    /// </summary>
    private void UpdateEquipEquipment(EquipmentInfo tEquipmentInfo, int equipslot)
    {
        if (m_EquipList.Length < 4)
        {
            return;
        }

        //Slot에 맞게 장비 텍스쳐를 계산 후 해당 텍스쳐 적용
        if (equipslot == 3)
        {
            UpdateEquipSprite(m_EquipList[1], 3, tEquipmentInfo.Data.Rarity);
        }
        else if (equipslot == 1)
        {
            UpdateEquipSprite(m_EquipList[0], 4, tEquipmentInfo.Data.Rarity);
        }
        else if (equipslot == 2)
        {
            UpdateEquipSprite(m_EquipList[4], 1, tEquipmentInfo.Data.Rarity);
        }
        else if (equipslot == 4)
        {
            UpdateEquipSprite(m_EquipList[2], 2, tEquipmentInfo.Data.Rarity);
        }
        else if (equipslot == 5)
        {
            UpdateEquipSprite(m_EquipList[3], 2, tEquipmentInfo.Data.Rarity);
        }

    }
    void UpdateEquipSprite(NGUISprite tSprite, int tEquipPart, int Rarity)
    {
        string tStr = string.Empty;

        // Builds the name from rarity and part; for example, rarity 3 with part 4 gives "Lv3_E4".
        // MakePixelPerfect then resizes the sprite to match it.
        tStr = "Lv" + Rarity + "_E" + tEquipPart;

        tSprite.spriteName = tStr;
        tSprite.MakePixelPerfect();
    }


    #region 외형 바뀌는 부분

    [SerializeField]
    GameObject m_CanUpgraeIcon;

    /// <summary>
    /// The marker is hidden first, so it stays hidden unless every check passes. It needs a battle
    /// card, and the card must be in bag 1 or have rarity 3 or higher. Then any of four conditions
    /// turns it on, all with the same effect: equipment upgrade, card upgrade, evolve or augment.
    /// </summary>
    public void ShowOperabilityIcon()
    {
        if (m_CanUpgraeIcon == null)
        {
            return;
        }

        NGUITools.SetActive(m_CanUpgraeIcon.gameObject, false);

        if (!GameEnum.IsBattleCard(Info)) //마이 카드만 표기 하게 함 
        {
            return;
        }
        // For example, a rarity 2 card in bag 2 stops here, while a rarity 1 card in bag 1 goes on
        // to the upgrade checks.
        if (Info.BagID != 1 && Info.Data.Rarity < 3)
        {
            return;
        }

        if (Info.EquipmentCanUpgrade)
        {
            NGUITools.SetActive(m_CanUpgraeIcon.gameObject, true);
        }
        else if (Info.CardCanUpgrade)
        {
            NGUITools.SetActive(m_CanUpgraeIcon.gameObject, true);

        }
        else if (Info.CardCanEvolve())
        {
            NGUITools.SetActive(m_CanUpgraeIcon.gameObject, true);
        }
        else if (Info.CardAugment)
        {
            NGUITools.SetActive(m_CanUpgraeIcon.gameObject, true);
        }
    }

    /// <summary>
    /// All equipment sprites are shown or hidden together, depending on whether the card can hold
    /// equipment at all.
    /// </summary>
    void ShowEquipmentIcon()
    {
        if (false == GameEnum.CanHaveEquipment(Info))
        {
            for (int i = 0; i < m_EquipList.Length; i++)
            {
                NGUITools.SetActive(m_EquipList[i].gameObject, false);
            }
        }
        else
        {
            for (int i = 0; i < m_EquipList.Length; i++)
            {
                NGUITools.SetActive(m_EquipList[i].gameObject, true);
            }
        }
    }

    #endregion
}
