/*
 * Fills one equipment card widget from an EquipmentInfo: name, level, rarity sprite, card texture
 * and up to four skill slots. For a fragment it also greys the card and shows a fragment counter,
 * and it toggles an upgrade marker. Set is the main entry, and the Info it stores is then read by
 * the fragment, upgrade and click helpers, so those only behave after a Set. A click opens the
 * detail dialog only when the two-argument Set turned isShow on. UpdateData and setNum refresh
 * parts of the display without redoing the whole card.
 */
using UnityEngine;
using System.Collections.Generic;
public class EquipItem : MonoBehaviour
{
    [SerializeField]
    GameObject m_UpgradeIcon;

    [SerializeField]
    NGUILabel m_NameText;

    [SerializeField]
    NGUISprite m_LevelSprite;

    [SerializeField]
    NGUILabel m_LevelText;

    [SerializeField]
    NGUILabel m_LevelLabel;

    [SerializeField]
    List<SkillItem> m_SkillItem;

    [SerializeField]
    NGUITexture m_CardPic;

    [SerializeField]
    GameObject m_SplitObj;

    [SerializeField]
    NGUILabel m_SplitNum;

    public EquipmentInfo Info { get; private set; }

    /// <summary>
    /// Set only by the two-argument Set; OnClick ignores clicks unless it is true.
    /// </summary>
    bool isShow = false;

    /// <summary>
    /// Public switch checked by Set; when false the upgrade marker is left as it was.
    /// </summary>
    public bool isShowUpgrade = true;

    // Use this for initialization
    void Start()
    {
    }

    /// <summary>
    /// Needs a prior Set, since it writes into Info; the new count shows at once, so a count of 3
    /// with a maximum of 10 reads 3/10.
    /// </summary>
    public void setNum(int pNum)
    {
        Info.FragmentCount = pNum;
        ShwoSplitInfo();
    }

    public void Set(EquipmentInfo cardInfo, bool _IsShow)
    {
        // Stored before delegating so the flag is in place before any click arrives.
        isShow = _IsShow;
        Set(cardInfo);
    }

    static int[] TABLE_PADX = new int[] { 200, 200, 200,170 };
    static int[] TABLE_POSX = new int[] { 0, -97,-198,-253 };
    public void Set(EquipmentInfo equipInfo)
    {
        EquipmentData data = equipInfo.Data;

        m_NameText.text = data.Name;
        m_NameText.FitLabel();

        m_LevelText.text = equipInfo.Data.Level.ToString();
        // The sprite name is built from the rarity, so rarity 3 selects lv-3.
        m_LevelSprite.spriteName = string.Format("lv-{0}", data.Rarity);

        string cardBundleName = data.BundleName;
        ResourceManager.LoadTexture(m_CardPic, cardBundleName, true);


        int skillCount = 0;
        // Walks exactly four slots, so SkillList and m_SkillItem each need at least four entries;
        // an id above zero fills the slot, and zero or less empties it.
        for (int i = 0; i < 4; i++)
        {
            if (equipInfo.SkillList[i] > 0)
            {
                // The fragment flag is applied before Set so the slot draws in fragment style.
                if (equipInfo.IsFragment)
                {
                    m_SkillItem[i].SetFragment(true);
                }

                m_SkillItem[i].Set(equipInfo.SkillList[i]);
                skillCount++;
            }
            else
            {
                m_SkillItem[i].MakeEmpty();
            }
        }

        // Info must be assigned here, before SetDesaturate and ShowUpgradeIcon, because both read
        // Info rather than the argument.
        Info = equipInfo;

        SetDesaturate();

        if (isShowUpgrade)
        {
            ShowUpgradeIcon(equipInfo);
        }

    }

    /// <summary>
    /// Refreshes the fragment counter, then greys the whole card only for fragments.
    /// </summary>
    void SetDesaturate()
    {
        ShwoSplitInfo();

        if (Info.IsFragment)
        {
            MakeDesaturate();
        }
    }

    /// <summary>
    /// Shows count/max only when both the counter object and its label are assigned; for
    /// non-fragments it only hides the counter object.
    /// </summary>
    void ShwoSplitInfo()
    {
        if (Info.IsFragment)
        {
            if (m_SplitNum != null && m_SplitObj != null)
            {
                NGUITools.SetActive(m_SplitObj, true);
                m_SplitNum.text = Info.FragmentCount + "/" + Info.FragmentMax;
            }
        }
        else
        {
            if (m_SplitObj != null)
            {
                NGUITools.SetActive(m_SplitObj, false);
            }
        }
    }

    public void HideSplitInfo()
    {
        if (m_SplitObj != null)
        {
            NGUITools.SetActive(m_SplitObj, false);
        }
    }


    public void MakeDesaturate()
    {
        // Every NGUITexture under this object, the card picture included, gets the desaturating
        // shader; the level text and label are hidden and the name is tinted grey.
        NGUITexture[] texs = transform.GetComponentsInChildren<NGUITexture>();
        foreach (NGUITexture t in texs)
        {
            t.shader = Shader.Find("Unlit/Transparent Colored Desaturate");
        }

        m_LevelText.enabled = false;
        m_LevelLabel.enabled = false;

        m_NameText.color = new Color(0.667f, 0.667f, 0.667f);
    }

    void OnClick()
    {
        // Clicks before any Set are ignored.
        if (Info == null) return;

        if (isShow)
        {
            PanelManagerCtrl.ShowDialog("EquipDetial1_Dlg");
            // The dialog is shown first so its component can be fetched, then it is filled with
            // this item and its buttons are locked.
            PanelManagerCtrl.GetDialogComponent<Panel_EquipDetailManage>("EquipDetial1_Dlg").Set(Info);
            PanelManagerCtrl.GetDialogComponent<Panel_EquipDetailManage>("EquipDetial1_Dlg").LockBtn();
        }
    }

    /// <summary>
    /// Refreshes name, level and rarity sprite only; skills, texture, fragment state and upgrade
    /// marker stay as the last Set left them.
    /// </summary>
    public void UpdateData(EquipmentInfo tEquipInfo)
    {
        EquipmentData data = tEquipInfo.Data;

        m_NameText.text = data.Name;
        m_NameText.FitLabel();
        m_LevelText.text = tEquipInfo.Data.Level.ToString();
        m_LevelSprite.spriteName = string.Format("lv-{0}", data.Rarity);

        Info = tEquipInfo;
    }

    void ShowUpgradeIcon(EquipmentInfo equipInfo)
    {
        // Two cases can show the marker: BagID 4 with bagSlot found in EquipmentBagData, or BagID
        // 2 with the owner card's bagSlot found in DeckData. In either case, a non-fragment item
        // with an assigned marker shows it exactly when CanUpgrade is true.
        if (equipInfo.BagID == 4 && PlayerInfomation.Instance.EquipmentBagData.ContainsKey(equipInfo.bagSlot))
        {
            if (m_UpgradeIcon != null && !Info.IsFragment)
            {
                NGUITools.SetActive(m_UpgradeIcon, false);

                if (Info.CanUpgrade)
                {
                    NGUITools.SetActive(m_UpgradeIcon, true);
                }
                return;
            }
        }
        else
        {
            if (Info.BagID == 2 && PlayerInfomation.Instance.DeckData.ContainsKey(Info.OwnerCard.bagSlot))
            {
                if (m_UpgradeIcon != null && !Info.IsFragment)
                {
                    NGUITools.SetActive(m_UpgradeIcon, false);

                    if (Info.CanUpgrade)
                    {
                        NGUITools.SetActive(m_UpgradeIcon, true);
                    }
                    return;
                }
            }
        }

        // Every other case, fragments included, ends here with the marker hidden.
        if (m_UpgradeIcon != null)
        {
            NGUITools.SetActive(m_UpgradeIcon, false);
        }
    }
}
