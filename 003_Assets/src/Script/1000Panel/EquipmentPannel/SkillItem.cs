/*
 * Base skill slot widget. Set looks up the skill by ID in SkillData, picks the frame sprite from
 * the skill color and loads the icon texture. MakeEmpty clears and hides the slot. SetState and
 * SetLock do nothing here and are overridden by SkillItem_Learn.
 */
using UnityEngine;

/// <summary>
/// 技能控件
/// </summary>
public class SkillItem : MonoBehaviour
{
    /// <summary>
    /// 技能槽边框
    /// </summary>
    [SerializeField]
    protected NGUISprite m_FrameSprite;
    /// <summary>
    /// 技能槽图片
    /// </summary>
    [SerializeField]
    protected NGUITexture m_Icon;

    /// <summary>
    /// When set through SetFragment, Set loads a placeholder icon instead of the skill's own
    /// texture; it only affects later Set calls.
    /// </summary>
    private bool isFragment = false;
    /// <summary>
    /// 技能ID
    /// </summary>
    public int SkillID { get; set; }
    /// <summary>
    /// 技能槽颜色
    /// </summary>
    public int SkillColor { get; set; }

    // Use this for initialization
    void Start()
    {
	}
    /// <summary>
    /// 设置是否是碎片图片
    /// </summary>
    /// <param name="fisFragment"></param>
    public void SetFragment(bool fisFragment)
    {
        isFragment = fisFragment;
    }
    /// <summary>
    /// 设置技能内容
    /// </summary>
    public virtual void Set(int id)
    {
        NGUITools.SetActive(gameObject, true);
        if(m_FrameSprite!=null)
            m_FrameSprite.enabled = true;

        SkillID = id;
        // The SkillData lookup happens before the id != 0 check, so even ID 0 must have an entry.
        SkillColor = DataManager.Instance.SkillData[id].SkillColor;

        if (m_FrameSprite != null)
        {
            // Colors 1, 3 and 5 give sprite "A_01", and colors 2, 4 and 6 give "P_01"; any other
            // color leaves the previous sprite name in place.
            switch (SkillColor)
            {
                case 1:
                case 3:
                case 5:
                    m_FrameSprite.spriteName = string.Format("A_{0:00}", 1);
                    break;
                case 2:
                case 4:
                case 6:
                    m_FrameSprite.spriteName = string.Format("P_{0:00}", 1);
                    break;
                default:
                    break;
            }
        }
       

        // ID 0 keeps the frame visible but hides the icon.
        if (id != 0)
        {
            m_Icon.enabled = true;
            if (!isFragment)
            {
                ResourceManager.LoadTexture(m_Icon, DataManager.Instance.SkillData[id].BundleName);
            }
            else
            {
                ResourceManager.LoadTexture(m_Icon, "icon_Unknown");
            }
        }
        else
        {
            m_Icon.enabled = false;
        }
    }
    /// <summary>
    /// 设置技能状态
    /// </summary>
    public virtual void SetState(SkillLearnInfo info)
    {
    }
    /// <summary>
    /// 设置技能是否锁住
    /// </summary>
    public virtual void SetLock(int level)
    {
    }
    /// <summary>
    /// 技能槽为空
    /// </summary>
    public virtual void MakeEmpty()
    {
        // Resets both properties to 0 and hides the whole object along with its frame and icon.
        SkillID = 0;
        SkillColor = 0;
        NGUITools.SetActive(gameObject, false);
        if(m_FrameSprite!=null)
            m_FrameSprite.enabled = false;
        m_Icon.enabled = false;
    }
}
