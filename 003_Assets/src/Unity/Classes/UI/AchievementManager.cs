using System.Collections.Generic;

// The player's achievements as the server reports them: which are complete, and the count reached on each one's criterion.
public static class AchievementManager
{
    public class Achievement
    {
        public int CurrentCount;
        public bool Complete;
    }

    public static Dictionary<int, Achievement> achievements;

    public static void Init()
    {
        achievements = new Dictionary<int, Achievement>();
    }

    static Achievement Get(int id)
    {
        Achievement a;
        if (!achievements.TryGetValue(id, out a))
        {
            achievements[id] = a = new Achievement();
        }
        return a;
    }

    public static void OnInitCompleted(mapCompletedAchievement completed)
    {
        foreach (int id in completed.Keys)
        {
            Get(id).Complete = true;
        }
    }

    public static void OnComplete(int id)
    {
        Get(id).Complete = true;
    }

    public static void OnInitCriteriaProgress(mapCriteriaProgress progress)
    {
        foreach (KeyValuePair<int, CriteriaProgress> kv in progress)
        {
            SetProgress(kv.Key, kv.Value.counter);
        }
    }

    public static void OnProgress(CriteriaProgress progress)
    {
        SetProgress(progress.criteriaID, progress.counter);
    }

    // Every achievement counted on this criterion (its CriteriaEntry) has reached count.
    static void SetProgress(int criteria, int count)
    {
        foreach (AchievementData data in DataManager.Instance.AchivementData.Values)
        {
            if (data.CriteriaEntry == criteria)
            {
                Get(data.Id).CurrentCount = count;
            }
        }
    }

    // The platform's achievement screen: no game service is signed in here.
    public static void ShowAchievements()
    {
        LogManager.Log_Info("Achievements: not signed in");
    }
}
