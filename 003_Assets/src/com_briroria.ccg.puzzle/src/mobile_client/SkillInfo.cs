///-------------------------------------------------------------------------------------------------
/// Class:      SkillInfo
/// Description:    技能数据信息
///-------------------------------------------------------------------------------------------------



public class SkillInfo
{
    public SkillInfo() { }

    public int ID;

    /// <summary>
    /// Read fresh from the shared skill table by ID on every access, so changing ID changes the
    /// data returned.
    /// </summary>
    public SkillData Data
    {
        get
        {
            return DataManager.Instance.SkillData[ID];
        }
    }
}
