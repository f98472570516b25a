/*
 * Fills an equipment detail panel from an EquipmentInfo. It shows stat rises as percentages, the
 * level against a cap taken from rarity, localized job and equip type names, and one skill row per
 * filled skill slot. Passing null resets the labels to dashes and removes the skill rows. Skill
 * rows are clones of the m_SkillDes template placed under m_SkillGroug; ClearSkillItem removes
 * them before each rebuild, and the table is laid out again afterwards. The draggable panel is
 * reset at the end of every call.
 */
using UnityEngine;

public class Panel_EquipInfo : MonoBehaviour {
    [SerializeField]
    private NGUILabel m_NameText;
    [SerializeField]
    private NGUILabel m_LevelText;
    [SerializeField]
    private NGUISlider m_LevelExpBar;
    [SerializeField]
    private NGUILabel m_HPText;
    [SerializeField]
    private NGUILabel m_UnitTypeText;
    [SerializeField]
    private NGUILabel m_AtkText;
    [SerializeField]
    private NGUILabel m_DefText;
    [SerializeField]
    private NGUILabel m_ElementText;
    [SerializeField]
    private NGUILabel m_SkillText;
    [SerializeField]
    private NGUIDraggablePanel m_Panel;
    [SerializeField]
    private GameObject m_SkillDes;
    [SerializeField]
    private Transform m_SkillGroug;

    public EquipmentInfo mEquipmentInfo { get; private set; }

    void Start() {
    }

    public void ShowDetail(EquipmentInfo equip) {
        mEquipmentInfo = equip;
        if (equip != null) {
            EquipmentData data = equip.Data;
            if (m_NameText != null) {
                m_NameText.text = data.Name;
            }

            // The ratio is scaled by 100 for display, so an HPRise of 0.15 shows as "15%".
            float hp = data.HPRise * 100;

            m_HPText.text = hp.ToString() + "%";
            m_AtkText.text = (data.ATKRise * 100).ToString() + "%";
            m_DefText.text = (data.DEFRise * 100).ToString() + "%";
            // The cap is Rarity*5+5, so rarity 2 shows as "Level/15".
            m_LevelText.text = string.Format("{0}/{1}", equip.Data.Level, equip.Data.Rarity*5+5);
            Debug.Log("data.ATKRise:" + data.ATKRise + "data.DEFRise" + data.DEFRise + "data.HPRise:" + data.HPRise);
            if (m_UnitTypeText != null) {
                m_UnitTypeText.text = StringLoc.Loc(GameEnum.JobTypeString[data.JobType]);
            }
            m_ElementText.text = StringLoc.Loc(GameEnum.EquipTypeString[data.EquipType]);
            if (m_SkillText != null) {
                // When the item table flags this equipment's IDReal entry, skills stay hidden: the
                // label shows the localized unknown text and no rows are built.
                if (DataManager.Instance.ItemData[mEquipmentInfo.IDReal].IsIntangibilityNextID) {
                    m_SkillText.text = StringLoc.Loc("tUnknown");
                    ClearSkillItem();
                }
                else {
                    int num = 0;
                    // Clearing first stops rows from a previously shown equipment from staying in
                    // the group.
                    ClearSkillItem();
                    // Exactly four skill slots are read; a slot holding zero or less counts as
                    // empty, and num counts the rows created.
                    for (int i = 0; i < 4; i++) {
                        if (equip.SkillList[i] > 0) {
                            ++num;
                            CreateSkill(equip.SkillList[i]);
                        }
                    }
                    if (m_SkillGroug != null) {
                        // Reposition lays out the newly added rows and needs an NGUITable
                        // component on the group.
                        m_SkillGroug.GetComponent<NGUITable>().Reposition();
                    }
                    // The label is a placeholder: empty when rows exist, localized "none" text
                    // when every slot is empty.
                    if (num != 0)
                        m_SkillText.text = string.Empty;
                    else
                        m_SkillText.text = StringLoc.Loc("tNone");
                }

            }
        } else {
            if (m_NameText != null) {
                m_NameText.text = string.Empty;
            }
            m_HPText.text = "-";
            m_AtkText.text = "-";
            m_DefText.text = "-";
            m_ElementText.text = "-";
            m_LevelText.text = string.Format("{0}/{1}", "-", "-");
            if (m_SkillText != null) {
                ClearSkillItem();
                m_SkillText.text = string.Empty;
            }
        }
        if (m_Panel != null) {
            m_Panel.ResetPosition();
        }
    }

    /// <summary>
    /// Clones the template, names it "ID" plus the skill ID, and parents it under the group with
    /// zero local position and unit scale. The row then gets the skill's data and mEquipmentInfo,
    /// so ShowDetail must set that property first.
    /// </summary>
    void CreateSkill(int _ID) {
        if (m_SkillDes == null && _ID != 0) 
            return;
        GameObject go = Instantiate(m_SkillDes) as GameObject;
        go.name = "ID" + _ID;
        go.transform.parent = m_SkillGroug;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        SkillData skillData = DataManager.Instance.SkillData[_ID];
        go.GetComponent<SkillDesItem>().Set(skillData, mEquipmentInfo);

    }
    void ClearSkillItem() {
        if (m_SkillGroug == null) {
            return;
        }
        // Children are copied into a list and then destroyed in reverse, so the loop never walks
        // the hierarchy it is changing.
        var children = new System.Collections.Generic.List<Transform>();
        foreach (Transform child in m_SkillGroug)
            children.Add(child);
        for (int i = children.Count - 1; i >= 0; i--)
            NGUITools.Destroy(children[i].gameObject);
    }
}
