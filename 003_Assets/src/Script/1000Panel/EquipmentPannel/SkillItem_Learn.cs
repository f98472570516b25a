/*
 * Learned-skill slot built on SkillItem. It adds a level label, a lock overlay with the unlock
 * level, icon dimming, and a cooldown effect whose visibility setCardInfo derives from the card's
 * skill learn map. The first visibility change is delayed by 0.4 seconds through a coroutine, and
 * later ones apply at once, tracked by isFirstf.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 已经学习的技能控件
/// </summary>
public class SkillItem_Learn : SkillItem
{
    /// <summary>
    /// 装备按钮
    /// </summary>
    [SerializeField]
    private XUIButton m_Btn;
    /// <summary>
    /// 技能等级
    /// </summary>
    [SerializeField]
    private NGUILabel m_LvText;
    /// <summary>
    /// 解锁等级
    /// </summary>
    [SerializeField]
    private NGUILabel m_LockLevel;
    /// <summary>
    /// 解锁槽
    /// </summary>
    [SerializeField]
    private GameObject m_LockGroup;
    /// <summary>
    /// 冷却特效显示
    /// </summary>
    [SerializeField]
    private NGUIFilledSprite m_CoolDownSprite;

    /// <summary>
    /// VFX脚本
    /// </summary>
    [SerializeField]
    private circumVFX m_circumVFX;

    private Transform m_test;
    /// <summary>
    /// 设置是否可用
    /// </summary>
    /// <param name="enable"></param>
    public void SetEnable( bool enable)
    {
        if (enable)
        {
            m_Icon.alpha = 1f;
        }
        else
        {
            // Disabling dims the icon and turns off the effect component; enabling only restores
            // the alpha and leaves the effect component as it was.
            m_Icon.alpha = 0.2f;
            m_circumVFX.enabled = false;
        }
    }

    /// <summary>
    /// 设置等级状态 仅用于增加组合技的等级
    /// </summary>
    public override void Set(int id)
    {
        base.Set(id);
        m_LvText.enabled = true;
        // The level shown is the last two digits of the ID: ID 80903 shows 3.
        m_LvText.text = (id % 100).ToString();
    }
    /// <summary>
    /// 设置技能是否锁住
    /// </summary>
    public override void SetState(SkillLearnInfo info)
    {
        base.SetState(info);
        // SetState always hides the lock overlay, and SetLock always shows it.
        m_LockGroup.SetActive(false);
    }
    public void setCardInfo(CardInfo info)
    {
        bool isne = false;
        bool fIsCD = false;
        // Only IDs whose last two digits are below 10 are checked, and the rest of the ID (809 for
        // 80903) is the key into SkillLearnMap. The effect is shown only when that entry exists
        // and is in cooldown; otherwise it is hidden.
        int ne = SkillID % 100;
        if (ne < 10)
        {
            if (info.SkillLearnMap.ContainsKey(SkillID / 100))
            {
                if (info.SkillLearnMap[SkillID / 100].IsInCoolDown)
                {
                    fIsCD = true;
                }
                else
                {
                    isne = true;
                }
            }
        }
        if(fIsCD && !isne)
        {
            // The first call only starts DelayShow and sets isFirstf, so the effect appears or
            // hides 0.4 seconds later; later calls set it immediately.
            if (isFirstf)
            {
                NGUITools.SetActive(m_circumVFX.gameObject, true);
            }
            else
            {
                isFirstf = true;
                StartCoroutine(DelayShow(true));
            }
        }
        else
        {
            if(isFirstf)
            {
                NGUITools.SetActive(m_circumVFX.gameObject, false);
            }
            else
            {
                isFirstf = true;
                StartCoroutine(DelayShow(false));
            }
        }
       
    }
    /// <summary>
    /// 设置等级状态
    /// </summary>
    public override void SetLock(int level)
    {
        base.SetLock(level);
        m_LockGroup.SetActive(true);
        m_LockLevel.text = level.ToString();
    }
    /// <summary>
    /// 技能槽为空
    /// </summary>
    public override void MakeEmpty()
    {
        base.MakeEmpty();
        m_LvText.enabled = false;
        // This disables the effect component, not the GameObject that setCardInfo toggles.
        m_circumVFX.enabled = false;
    }

    void OnHold()
    {
        if (DragManager.Instance == null) return;
    }
    bool isFirstf = false;

    IEnumerator DelayShow(bool isShow)
    {
        yield return new WaitForSeconds(0.4f);
        NGUITools.SetActive(m_circumVFX.gameObject, isShow);
    }
}
