/*
 * Fills a row of area buttons with the levels that belong to one base ID, locks or flags each one
 * from the player's progress, and shows details for the selected level. Init picks a starting slot
 * and passes it to ListItemClickDelegate, the same handler the buttons use. That handler calls
 * ShowDetail, ShowSearchItemBtn and the attack display in turn. ShowDetail stores SelectMapID,
 * which the search button's position and the search dialog both read afterward. The static
 * ShowFlagMap lets the next Init open the last played level instead of the furthest one.
 */
using UnityEngine;
using System.Collections.Generic;

public class Panel_AreaInfo : MonoBehaviour
{
    /// <summary>
    /// One-shot flag read by Init. Init resets it to false on either branch, so it must be set
    /// again before each Init that should honour it.
    /// </summary>
    public static bool ShowFlagMap;
    [SerializeField] XUIButton m_SearchItemBtn;
    [SerializeField] MapAttackNum m_Attack;
    [SerializeField] List<XUIButton> m_ListButton;
    [SerializeField] NGUILabel m_TitleText;
    [SerializeField] NGUILabel m_DescText;
    [SerializeField] NGUIDraggablePanel m_DragPanel;
    [SerializeField] NGUILabel m_Fire;
    [SerializeField] NGUILabel m_Liquid;
    [SerializeField] NGUILabel m_Eatth;
    [SerializeField] NGUILabel m_Wind;
    [SerializeField] NGUILabel m_Hope;
    [SerializeField] GameObject m_SelectMap2;
    [SerializeField] MissionModelShowItem m_MissionModelShow;
    /// <summary>
    /// Level ID last passed to ShowDetail. It stays zero until a slot has been shown.
    /// </summary>
    public int SelectMapID;

    /// <summary>
    /// Click handlers are added in Awake, so re-enabling the panel does not add them a second time.
    /// </summary>
    void Awake()
    {
        foreach (XUIButton item in m_ListButton)
        {
            item.AddClickDelegate(ListItemClickDelegate);
        }
        if (m_SearchItemBtn != null)
        {
            m_SearchItemBtn.AddClickDelegate(SearchItemDelegate);
        }
    }

    void OnEnable()
    {
        // Added in OnEnable and removed in OnDisable, so the reset handler runs only while the
        // panel is active.
        MenuObject.Instance.onResetPveMapCountResult += On_ResetPveMapCountResult;
    }

    void OnDisable()
    {
        MenuObject.Instance.onResetPveMapCountResult -= On_ResetPveMapCountResult;
    }

    void SearchItemDelegate(GameObject obj)
    {
        PanelManagerCtrl.ShowDialog("SearchItem_Dlg");
        // Passes the level currently shown, so the search dialog matches the detail view.
        PanelManagerCtrl.GetDialogComponent<Panel_SearchItem>("SearchItem_Dlg").Set(SelectMapID);
    }

	public void Init(int baseID)
    {
        List<LevelData> _Datas = new List<LevelData>();

        int mapID = Panel_Quest.GetLastMapID();
        // Levels are taken in the dictionary's enumeration order, and slot i gets the i-th match.
        // Slots beyond the match count are cleared with Set(false, false).
        foreach (KeyValuePair<int, LevelData> item in DataManager.Instance.LevelData)
        {
            if (item.Value.BaseID == baseID)
                _Datas.Add(item.Value);
        }

        int index = 0;
        int checkOpenLastIndex = 0;
        for (int i = 0; i < m_ListButton.Count; i++)
        {
            QuestArea area = m_ListButton[i].GetComponent<QuestArea>();
            if (i < _Datas.Count)
            {
                area.SetID(_Datas[i].Id);
                bool compareUnLock = PlayerInfomation.Instance.IsUnlock(_Datas[i].Id);
                bool compareNew = PlayerInfomation.Instance.IsNew(_Datas[i].Id);
                area.Set(true, compareNew);
                m_ListButton[i].GetComponent<XUIButton>().isEnabled = compareUnLock;
                
                // index ends at the last slot that is unlocked or new. For example, unlock [yes,
                // yes, no] with nothing new gives index 1, while a locked slot 2 marked new would
                // make it 2.
                if (compareUnLock)
                    index = i;

                if (compareNew)
                    index = i;

                if (mapID == _Datas[i].Id)
                {
                    if(compareUnLock)
                        checkOpenLastIndex = i;
                }
            }
            else
            {
                area.Set(false, false);
            }
        }

        // Zero doubles as "no match". A last played level sitting in slot 0 therefore falls to the
        // else branch and selects slot index instead.
        if (checkOpenLastIndex != 0 && ShowFlagMap) 
        {
            m_ListButton[checkOpenLastIndex].GetComponent<NGUICheckbox>().isChecked = true;
            ListItemClickDelegate(m_ListButton[checkOpenLastIndex].gameObject);
        }
        else 
        {
            m_ListButton[index].GetComponent<NGUICheckbox>().isChecked = true;
            ListItemClickDelegate(m_ListButton[index].gameObject);
        }
        ShowFlagMap = false;
	}

    void ShowDetail(int mapID)
    {
        SelectMapID = mapID;

        LevelData data = DataManager.Instance.LevelData[mapID];
        m_TitleText.text = data.Name;
        m_DescText.text = data.Desc;
        m_DragPanel.ResetPosition();
        // Panel_Quest.Model selects the HardHope cost instead of Hope.
        if (Panel_Quest.Model)
        {
            m_Hope.text = DataManager.Instance.LevelData[mapID].HardHope.ToString();
        }
        else
        {
            m_Hope.text = DataManager.Instance.LevelData[mapID].Hope.ToString();
        }
        // ElementNum is a '+'-separated list read by fixed position. For "3+5+1+2", Liquid shows
        // 3, Fire 5, Wind 1 and Earth 2. Fewer than four parts throws on these lines, which sit
        // outside the try block.
        string[] _TempElementNum = data.ElementNum.Split('+');
        m_Fire.text = string.Format(StringLoc.Loc("tFire"), '×', _TempElementNum[1]);
        m_Liquid.text = string.Format(StringLoc.Loc("tLiquid"), '×', _TempElementNum[0]);
        m_Eatth.text = string.Format(StringLoc.Loc("tEarth"), '×', _TempElementNum[3]);
        m_Wind.text = string.Format(StringLoc.Loc("tWind"), '×', _TempElementNum[2]);
        UpdateMissionModelType(mapID);

            int[] temp;
        // If any part fails int.Parse, the empty catch takes over and m_SelectMap2 stays where it
        // was.
        try
        {
            temp = new int[_TempElementNum.Length];
            for (int i = 0; i < _TempElementNum.Length; i++)
            {
                temp[i] = int.Parse(_TempElementNum[i]);
            }

            // The strict comparison keeps the first of equal maxima, and all-zero values leave
            // maxindex at 0. "3+5+1+2" gives maxindex 1, so the marker moves to (47, -80, -3).
            int max = 0;
            int maxindex = 0;
            for (int i = 0; i < temp.Length; i++)
            {
                if (max < temp[i])
                {
                    max = temp[i];
                    maxindex = i;
                }
            }

            if (m_SelectMap2 != null)
            {
                if (maxindex == 0)
                    m_SelectMap2.transform.localPosition = new Vector3(47, -10, -3);
                else if (maxindex == 1)
                    m_SelectMap2.transform.localPosition = new Vector3(47, -80, -3);
                else if (maxindex == 2)
                    m_SelectMap2.transform.localPosition = new Vector3(406, -80, -3);
                else if (maxindex == 3)
                    m_SelectMap2.transform.localPosition = new Vector3(406, -10, -3);
            }

        }
        catch (System.Exception)
        {

        }
    }

    void UpdateMissionModelType(int areID)
    {
        if (m_MissionModelShow != null)
        {
            m_MissionModelShow.UpdateInfo(areID);
        }
    }

    /// <summary>
    /// Shared by button clicks and Init. The object must carry a QuestArea whose mapID is a
    /// LevelData key, or the dictionary lookup in ShowDetail throws.
    /// </summary>
    void ListItemClickDelegate(GameObject obj)
    {
        Debug.LogError("Test:");
        QuestArea area = obj.GetComponent<QuestArea>();
        area.Show();
        ShowDetail(area.mapID);

        ShowSearchItemBtn();
        m_Attack.UpdateShow(area.mapID);
    }

    void ShowSearchItemBtn()
    {
        if (m_SearchItemBtn == null)
        {
            return;
        }
        // An ID divisible by 5, such as 1005, tweens the button to x 550, and any other ID tweens
        // it to x 900. Both tweens run linearly over 0.2 seconds.
        if (SelectMapID % 5 == 0)
        {
            TweenPosition tp = TweenPosition.Begin(m_SearchItemBtn.gameObject, 0.2f, new Vector3(550, -21, 0));
            tp.method = NGUITweener.Method.Linear;
        }
        else
        {
            TweenPosition tp = TweenPosition.Begin(m_SearchItemBtn.gameObject, 0.2f, new Vector3(900, -21, 0));
            tp.method = NGUITweener.Method.Linear;
        }
    }

    /// <summary>
    /// The mapID argument is not used; every area button is refreshed through Show.
    /// </summary>
    private void On_ResetPveMapCountResult(int mapID)
    {
        for (int i = 0; i < m_ListButton.Count; i++)
        {
            QuestArea area = m_ListButton[i].GetComponent<QuestArea>();
            area.Show();
        }
    }
}
