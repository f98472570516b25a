/*
 * Counts the card sets whose cards are all in CollectInfo but whose set id is not yet in
 * CollectGroupInfo, shows that number, and hides m_Content when it is zero. It recounts on every
 * onUpdateCollection event and, when IsInit is set, once in Start.
 */
using UnityEngine;

public class CollectionNumBtn : MonoBehaviour
{
    [SerializeField]
    private GameObject m_Content;
    [SerializeField]
    private NGUILabel m_Num;
    public bool IsInit = false;
	void Start ()
    {
        MenuObject.Instance.onUpdateCollection += UpdateCollection;
        if(IsInit)
        {
            UpdateCollection();
        }
	}

    void OnDestroy()
    {
        MenuObject.Instance.onUpdateCollection -= UpdateCollection;
    }

    void UpdateCollection()
    {
        int num = 0;
        foreach (var item in DataManager.Instance.CardSetData)
        {
            bool CollectionFlag = TestOverCollection(item.Key);
            if (CollectionFlag)
            {
                bool IsCollect = CollectGroupCardOver(item.Key);
                // For example, three fully owned sets with one already in CollectGroupInfo give
                // num 2.
                num += IsCollect ? 0 : 1;
            }
        }
        m_Num.text = num.ToString();
        NGUITools.SetActive(m_Content,num != 0);
    }
    
    bool CollectGroupCardOver(int _Id)
    {
        CardSetData cardSetData = DataManager.Instance.CardSetData[_Id];
        if(PlayerInfomation.Instance.CollectGroupInfo.ContainsKey(cardSetData.Id))
        {
            return true;
        }
        return false;
    }

    bool TestOverCollection(int _Id)
    {
         CardSetData cardSetData = DataManager.Instance.CardSetData[_Id];
        // sheng starts at the set size and drops once for each card found in CollectInfo, so it
        // reaches zero only when every card is owned; a set with no cards also returns true.
        int sheng = cardSetData.CardID.Length;
        for (int i = 0; i < cardSetData.CardID.Length; i++)
        {
            if (i < cardSetData.CardID.Length)
            {
                int CardID = cardSetData.CardID[i];
                if (PlayerInfomation.Instance.CollectInfo.ContainsKey(CardID))
                {
                    sheng--;
                }
            }
        }

        if (sheng == 0)
        {
            return true;
        }
        return false;


        
    }
}
