/*
 * Fills a skill description row with the skill icon, the name prefixed by a color string chosen
 * from the skill's use type, and the description in white. The equipment overloads also format
 * certain skills' description strings with the owner equipment's stat values.
 */
using UnityEngine;

/// <summary>
/// 技能介绍控件
/// </summary>

public class SkillDesItem : MonoBehaviour
{
    /// <summary>
    /// 技能名称
    /// </summary>
    [SerializeField]
    private NGUILabel m_SkillName;
    /// <summary>
    /// 技能描述
    /// </summary>
    [SerializeField]
    private NGUILabel m_Des;
    /// <summary>
    /// 技能Icon
    /// </summary>
    [SerializeField]
    private SkillItem m_SkillItem;

    // Use this for initialization
    void Start()
    {
    }
    /// <summary>
    /// 设置数据
    /// </summary>
    public void Set(SkillData _SkillData)
    {
        m_SkillItem.Set(_SkillData.Id);
        // UseType indexes GameEnum.ElementColorString, so it must be a valid index into that
        // table.
        m_SkillName.text = string.Format("{0}{1}", GameEnum.ElementColorString[_SkillData.UseType], _SkillData.Name);
        m_Des.text = string.Format("{0}{1}", "[ffffff]", _SkillData.Des);
    }

    public void Set(SkillData _SkillData, EquipmentInfo _owner)
    {
        // Forwards the equipment's Data so both owner forms share one formatting path.
        Set(_SkillData, _owner.Data);
    }

    public void Set(SkillData _SkillData, EquipmentData _owner)
    {
        m_SkillItem.Set(_SkillData.Id);
        m_SkillName.text = string.Format("{0}{1}", GameEnum.ElementColorString[_SkillData.UseType], _SkillData.Name);

        string des = _SkillData.Des;
        // Skill IDs not listed here keep their description unformatted.
        switch(_SkillData.Id)
        {
            case 809001://积一段暴击率
                des = string.Format(_SkillData.Des, _owner.CritRise*100f);
                break;
            case 809101://积一段回避率
                des = string.Format(_SkillData.Des, _owner.DodgeRise*100f);
                break;
            case 810000:
            case 810001:
            case 810002:
            case 810003:
                // The four IDs map in order to ElementDefendRise indices 0 to 3; for 810002 the
                // index is 2. Each value is multiplied by 100 before it is placed into the
                // description's format slot.
                des = string.Format(_SkillData.Des, _owner.ElementDefendRise[_SkillData.Id-810000]*100f);
                break;
            case 800001:
                des = string.Format(_SkillData.Des, _owner.ElementRise[0] * 100f);
                break;
            case 800101:
                des = string.Format(_SkillData.Des, _owner.ElementRise[1] * 100f);
                break;
            case 800201:
                des = string.Format(_SkillData.Des, _owner.ElementRise[2] * 100f);
                break;
            case 800301:
                des = string.Format(_SkillData.Des, _owner.ElementRise[3] * 100f);
                break;
        }

        m_Des.text = string.Format("{0}{1}", "[ffffff]", des);
    }
}
