/*
 * Badge that totals pending collection and achievement items and is hidden when the total is 0. A
 * card set counts when every card in it is in CollectInfo and its ID is not yet in
 * CollectGroupInfo. AchievementNum is then added to that count. The count is recomputed on
 * collection and achievement update events.
 */
using UnityEngine;
using System.Collections.Generic;

public class MoreNum : MonoBehaviour
{
    [SerializeField]
    private GameObject m_Content;
    [SerializeField]
    private NGUILabel m_Num;

    /// <summary>
    /// When false, Start only subscribes, and the badge keeps its scene state until the first
    /// update event.
    /// </summary>
    public bool IsInit = false;

    void Start()
    {
        MenuObject.Instance.onUpdateCollection += UpdateCollection;
        MenuObject.Instance.onUpdateAchievement += UpdateCollection;

        if(IsInit)
        {
            UpdateCollection();
        }
    }

    void OnDestroy()
    {
        MenuObject.Instance.onUpdateCollection -= UpdateCollection;
        MenuObject.Instance.onUpdateAchievement -= UpdateCollection;
    }

    void UpdateCollection()
    {
        int Num = 0;

        foreach(KeyValuePair<int,CardSetData> kp in DataManager.Instance.CardSetData)
        {
            bool TestCollectionOver = TestOverCollection(kp.Key);
            if(TestCollectionOver)
            {
                bool CollectGroupCardOver = this.CollectGroupCardOver(kp.Key);
                Num += CollectGroupCardOver ? 0 : 1;
            }
        }

        Num += PlayerInfomation.Instance.AchievementNum;

        m_Num.text = Num.ToString();
        
        NGUITools.SetActive(m_Content, Num == 0 ? false : true);
    }


    /// <summary>
    /// True when the set's Id is already recorded in CollectGroupInfo, in which case the set no
    /// longer counts toward the badge.
    /// </summary>
    private bool CollectGroupCardOver(int _Id)
    {
        CardSetData data = DataManager.Instance.CardSetData[_Id];
        if (PlayerInfomation.Instance.CollectGroupInfo.ContainsKey(data.Id))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Starts from the set's card count and subtracts one for each card ID found in CollectInfo. A
    /// set of 4 with all 4 collected reaches 0 and returns true. An empty CardID array also returns
    /// true, and a duplicated ID is subtracted twice.
    /// </summary>
    private bool TestOverCollection(int _Id)
    {
        CardSetData data = DataManager.Instance.CardSetData[_Id];
        int Num = data.CardID.Length;
        for (int i = 0; i < data.CardID.Length; i++)
        {
            if (i < data.CardID.Length)
            {
                int CID = data.CardID[i];
                if (PlayerInfomation.Instance.CollectInfo.ContainsKey(CID))
                {
                     Num -= 1;
                }
            }

        }

        if (Num == 0)
        {
            return true;
        }
        return false;
    }

}
