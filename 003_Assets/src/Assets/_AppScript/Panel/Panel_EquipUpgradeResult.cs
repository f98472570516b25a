/*
 * Shows an equipment item's stats before and after an upgrade and lists the skills of the upgraded
 * item. Set stores the new data, writes the old and new label pairs, then builds one skill
 * description per skill of the new data; either close button destroys the dialog.
 */
using UnityEngine;

public class Panel_EquipUpgradeResult : MonoBehaviour 
{
    [SerializeField]
    private XUIButton m_Close1;
    [SerializeField]
    private GameObject m_SkillDes;
    [SerializeField]
    private Transform m_SkillGroug;
    [SerializeField]
    private NGUILabel m_OldLevel;
    [SerializeField]
    private NGUILabel m_NewLevel;

    [SerializeField]
    private NGUILabel m_OldHP;
    [SerializeField]
    private NGUILabel m_NewHP;

    [SerializeField]
    private NGUILabel m_OldAtk;
    [SerializeField]
    private NGUILabel m_NewAtk;

    [SerializeField]
    private NGUILabel m_OldDef;
    [SerializeField]
    private NGUILabel m_NewDef;

    [SerializeField]
    private XUIButton m_CloseBtn;

    private EquipmentData m_EquipmentData;

    void Start()
    {
        m_CloseBtn.AddClickDelegate(CloseDelegate);
        m_Close1.AddClickDelegate(CloseDelegate);
    }

    void OnDestroy()
    {
        
    }


    public void Set(EquipmentData tOldData , EquipmentData tNewData)
    {
        // Must be stored before Init runs, since the skill list is built from this field.
        m_EquipmentData = tNewData; 
        InitData(tOldData , tNewData);
        Init();
    }

    void Init()
    {
        ClearSkillItem();
    }

    void InitData(EquipmentData tOldData , EquipmentData tNewData)
    {        
        // Shows level over cap, the cap being rarity times five plus five: level 7 at rarity 2
        // reads "7/15".
        m_OldLevel.text = tOldData.Level + "/" + (tOldData.Rarity * 5 + 5);
        m_NewLevel.text = tNewData.Level + "/" + (tNewData.Rarity * 5 + 5);
        // Rises are fractions shown as percentages, so a rise of 0.25 reads "+25%".
        m_OldHP.text = "+" + (tOldData.HPRise * 100) + "%";
        m_NewHP.text = "+" + (tNewData.HPRise * 100) + "%";

        m_OldAtk.text = "+" + (tOldData.ATKRise * 100) + "%";
        m_NewAtk.text = "+" + (tNewData.ATKRise * 100) + "%";

        m_OldDef.text = "+" + (tOldData.DEFRise * 100) + "%";
        m_NewDef.text = "+" + (tNewData.DEFRise * 100) + "%";
    }   

    void CloseDelegate(GameObject tObj)
    {       
        // Destroys the dialog by this GameObject's own name.
        PanelManagerCtrl.DestroyDialog(name);
        
    }

    void CreateSkill(int _ID)
    {
        if (m_SkillDes == null)
            return;

        // Each entry is a copy of the template, named from the skill ID, reset to the group's
        // origin at unit scale, then filled from the skill table.
        GameObject tCardHold = Instantiate(m_SkillDes) as GameObject;
        tCardHold.name = "ID" + _ID;
        tCardHold.transform.parent = m_SkillGroug;
        tCardHold.transform.localPosition = Vector3.zero;
        tCardHold.transform.localScale = Vector3.one;

        SkillData tdata = DataManager.Instance.SkillData[_ID];
        tCardHold.GetComponent<SkillDesItem>().Set(tdata , m_EquipmentData);
    }
      
    void ClearSkillItem()
    {   
        if (m_SkillGroug == null)
            return;

        // Checks the first four skill entries; a zero or negative ID marks an empty entry and gets
        // no description.
        for (int i = 0; i < 4; i++)
        {
            if(m_EquipmentData.Skill[i] > 0)
            {
                CreateSkill(m_EquipmentData.Skill[i]);
            }            
        }

        // Lays out the newly added entries in the table.
        if (m_SkillGroug != null)
            m_SkillGroug.GetComponent<NGUITable>().Reposition();
    }
}
