using UnityEngine;

/// <summary>
/// 未装备的技能控件
/// </summary>

public class SkillItem_UnEquip : SkillItem
{
    public int Slot;

    /// <summary>
    /// 技能名称
    /// </summary>
    [SerializeField]
    private NGUILabel m_NameText;

    /// <summary>
    /// 设置技能等级状态
    /// </summary>
    public override void Set(int id)
    {
        base.Set(id);
        // id must have an entry in SkillData for this name lookup.
        m_NameText.text = DataManager.Instance.SkillData[id].Name;
    }
}
