/*
 * Two NGUI widgets driven by player achievement data. AchievementNum mirrors
 * PlayerInfomation.Instance.AchievementNum in a label, hides its content when the count is zero,
 * and refreshes whenever MenuObject raises onUpdateAchievement. Achievement_Item renders one
 * AchievementData row: Set stores the data, and Init reads progress from
 * AchievementManager.achievements to choose colors, the state text and whether the content or the
 * collection object is shown.
 */
using UnityEngine;

public class AchievementNum : MonoBehaviour 
{
    [SerializeField]
    GameObject m_Content;
    [SerializeField]
    NGUILabel   m_Num;
    void Start()
    {
        // Refreshes once right away instead of waiting for the first event, then subscribes;
        // OnDestroy unsubscribes so the handler does not outlive this component.
        onUpdateAchievement();
        MenuObject.Instance.onUpdateAchievement += onUpdateAchievement;
    }
    void OnDestroy()
    {
        MenuObject.Instance.onUpdateAchievement -= onUpdateAchievement;
    }
    private void onUpdateAchievement()
    {
        m_Num.text = PlayerInfomation.Instance.AchievementNum.ToString();
        NGUITools.SetActive(m_Content, PlayerInfomation.Instance.AchievementNum != 0);
    }
}
public class Achievement_Item : MonoBehaviour 
{
    [SerializeField]
    NGUILabel   m_AchievementName;
    [SerializeField]
    NGUILabel   m_AchievementState;
    [SerializeField]
    BagItem m_Reward;
    [SerializeField]
    UnityEngine.Color Finish = new UnityEngine.Color(0.6f, 1f, 0.2f);
    [SerializeField]
    UnityEngine.Color NoFinish = new UnityEngine.Color(0.6f, 1f, 0.2f);
    AchievementData m_AchievementData;
    [SerializeField]
    UnityEngine.GameObject m_Content;
    [SerializeField]
    UnityEngine.GameObject m_Collection;

    void Start()
    {
    }
    public void Set(AchievementData _AchievementData)
    {
        m_AchievementData = _AchievementData;
        Init(_AchievementData);
    }
    void Init(AchievementData _AchievementData)
    {
        NGUITools.SetActive(m_Content, true);
        NGUITools.SetActive(m_Collection, false);
        int currcount = 0;
        bool isfinish = false;
        // If the dictionary is null or lacks the id, progress stays at 0 and the row counts as not
        // finished.
        if (AchievementManager.achievements != null && AchievementManager.achievements.ContainsKey(_AchievementData.Id))
        {
            currcount = AchievementManager.achievements[_AchievementData.Id].CurrentCount;
            isfinish = AchievementManager.achievements[_AchievementData.Id].Complete;
        }
        UnityEngine.Color mycolor = NoFinish;
        if (isfinish)
            mycolor = Finish;
        m_AchievementName.color = mycolor;
        m_AchievementName.text = _AchievementData.Description;
        m_AchievementState.color = mycolor;

        // Finished rows swap m_Content for m_Collection. Unfinished Category 2 rows always show
        // "0/1". Other rows show current/target, where a CriteriaValue of 0 or less shows as 1 and
        // a negative count as 0; for example, a count of 3 with CriteriaValue 0 gives "3/1".
        if (isfinish)
        {
            m_AchievementState.text = StringLoc.Loc("tComplete");
            NGUITools.SetActive(m_Content, false);

            NGUITools.SetActive(m_Collection, true);
        }
        else if (m_AchievementData.Category == 2)
            m_AchievementState.text = string.Format("{0}/{1}", "0", 1);
        else if (currcount >= 0)
            m_AchievementState.text = string.Format("{0}/{1}", currcount, _AchievementData.CriteriaValue <= 0 ? 1 : _AchievementData.CriteriaValue);
        else
            m_AchievementState.text = string.Format("{0}/{1}", 0, _AchievementData.CriteriaValue <= 0 ? 1 : _AchievementData.CriteriaValue);
        m_Reward.Set(_AchievementData.RewardID, _AchievementData.RewardNum);
    }
}
