///-------------------------------------------------------------------------------------------------
/// Class:      SkillLearnInfo
/// Description:    学习技能信息
///-------------------------------------------------------------------------------------------------
using System;

public class SkillLearnInfo
{
    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="_id">技能ID</param>
    /// <param name="_time">冷却时间</param>
    public SkillLearnInfo(int _id, long _time)
    {
        ID = _id;
        // A time that has already passed is stored as 0, so IsInCoolDown can answer without
        // checking the clock.
        if (SyncTime.GetLeftTime(_time).TotalSeconds <= 0)
        {
            Cooldown = 0;    
        }
        else
        {
            Cooldown = _time;
        }
    }

    /// <summary>
    /// 技能ID
    /// </summary>
    public int ID;

    /// <summary>
    /// 冷却时间
    /// </summary>
    public long Cooldown;

    /// <summary>
    /// 是否在冷却中
    /// </summary>
    public bool IsInCoolDown
    {
        get
        {
            // Zero means no cooldown. Otherwise the skill stays in cooldown while time is left
            // until the stored time, and this turns false once that time passes, even though
            // Cooldown itself is not reset.
            if (Cooldown == 0)
            {
                return false;
            }
            TimeSpan costTime = SyncTime.GetLeftTime(Cooldown);
            if (costTime.TotalSeconds > 0)
            {
                return true;
            }
            return false;
        }
    }
}
