/*
 * Builds one grid item per achievement entry, counts the completed ones for the title, and scrolls
 * the last recorded achievement into view. Start runs Init and then clears LastAchievementID, so
 * the scroll applies only to that first build.
 */
using UnityEngine;
using System.Collections.Generic;

public class Panel_Achievement : MonoBehaviour
{
    [SerializeField] GameObject m_AchievementPrefab;
    [SerializeField] NGUIGrid m_Grid;
    [SerializeField] NGUILabel m_Title;
    [SerializeField] NGUIDraggablePanel m_PanelD;
    
    void Start()
    {
        Init();
        PlayerInfomation.Instance.LastAchievementID = 0;
    }

    void OnDestroy()
    {
    }

    public void Init()
    {
        int count = 0, lastID = 0, openAch = 0;
        foreach(KeyValuePair<int, AchievementData> ach in DataManager.Instance.AchivementData)
        {
            AchievementData data = ach.Value;
            // lastID records the entry's position in enumeration order, not its ID.
            if(PlayerInfomation.Instance.LastAchievementID != 0 && PlayerInfomation.Instance.LastAchievementID == data.Id)
            {
                lastID = count;
            }
            if(AchievementManager.achievements != null && AchievementManager.achievements.ContainsKey(data.Id) && AchievementManager.achievements[data.Id].Complete)
            {
                openAch ++;
            }
            count ++;
            CreateAchievement(data);
        }
        // Clamped so the scroll stops three rows before the end. With 10 entries, a last
        // achievement at position 9 scrolls 7 cell heights.
        if( lastID >= DataManager.Instance.AchivementData.Count - 3)
        {
            lastID = DataManager.Instance.AchivementData.Count-3;
        }
        if(PlayerInfomation.Instance.LastAchievementID != 0)
            m_PanelD.MoveRelative(new Vector3(0, m_Grid.cellHeight*lastID, 0));

        m_Title.text = string.Format(StringLoc.Loc("tAchievementTitle"), openAch.ToString(), DataManager.Instance.AchivementData.Count.ToString());
    }

    void CreateAchievement(AchievementData _AchievementData)
    {
        GameObject go = Instantiate(m_AchievementPrefab) as GameObject;
        Achievement_Item item = go.GetComponent<Achievement_Item>();
        go.transform.parent = m_Grid.transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;

        item.Set(_AchievementData);
        // Runs after each added item, so the grid is laid out once per entry.
        m_Grid.GetComponent<NGUIGrid>().Reposition();
    }
}
