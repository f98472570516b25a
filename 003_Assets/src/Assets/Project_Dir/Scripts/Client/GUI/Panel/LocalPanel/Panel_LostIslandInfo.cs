/*
 * Shows the lost-island stages that share a base ID and details for the stage that is selected.
 * Init filters LevelData by BaseID, binds each list button's QuestArea to one stage, and enables
 * only the stage matching the player's LostIslandID (the first stage when that ID is 0). It then
 * runs the click handler on that button. The click handler reads the map ID from the button and
 * fills the labels, recording SelectMapID. The start button sends an island-game creation request
 * unless the player's LostIslandID has reached a limit.
 */
using UnityEngine;
using System.Collections.Generic;

public class Panel_LostIslandInfo : MonoBehaviour {
    [SerializeField]
    private XUIButton m_StartBtn;
    [SerializeField]
    private List<XUIButton> m_ListButton;
    [SerializeField]
    private NGUILabel m_TitleText;
    [SerializeField]
    private NGUILabel m_DescText;
    [SerializeField]
    private NGUILabel m_EarnText;
    [SerializeField]
    private NGUILabel m_Hope;
    [SerializeField]
    private BagItem m_bagItem;

    public int SelectMapID;


    void Start() {
        foreach (XUIButton _btn in m_ListButton) {
            _btn.AddClickDelegate(ListItemClickDelegate);
        }
        m_StartBtn.AddClickDelegate(StartClickDelegate);
    }

    void ListItemClickDelegate(GameObject _Object) {
        QuestArea selArea = _Object.GetComponent<QuestArea>();

        ShowDetail(selArea.mapID);

    }

    void ShowDetail(int mapID) {
        SelectMapID = mapID;
        LevelData val = DataManager.Instance.LevelData[mapID];
        m_Hope.text = DataManager.Instance.LevelData[mapID].Hope.ToString();
        m_TitleText.text = val.Name;
        m_DescText.text = val.Desc;
        UpdateLostIslandInfo(mapID);
    }

    public void UpdateLostIslandInfo(int mapID)
    {
        // The format gets one argument: the stage's HonourCoin joined to the currency name
        // GameEnum gives for lost-arena points.
        m_EarnText.text = string.Format(StringLoc.Loc("tEarnLm"), DataManager.Instance.LevelData[mapID].HonourCoin + GameEnum.GetMoneyType((int)GameEnum.CurrencyType.CT_LostArenaPoint));
    }
    void PrizeClickDelegate(GameObject obj) {
    }
    void StartClickDelegate(GameObject obj) {
        // From 5517 upward, a localized popup is shown and no request is sent.
        if (PlayerInfomation.Instance.LostIslandID >= 5517) {
            PanelManagerCtrl.ShowPopup(StringLoc.Loc("tIslaMareOver"));
            return;
        }
        PanelManagerCtrl.ShowWait();
        CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.CreateIslandGame());
    }
    public void Init(int baseID) {
        List<LevelData> LostIslandListTemp = new List<LevelData>();
        // Stages keep the order in which LevelData enumerates them, and stage i is bound to button
        // i.
        foreach (KeyValuePair<int,LevelData> t in DataManager.Instance.LevelData)
        {
            if (t.Value.BaseID == baseID)
            {
                LostIslandListTemp.Add(t.Value);
            }
        }
        int CurrentMapID = PlayerInfomation.Instance.LostIslandID;
        int index = 0;
        int selID = 0;
        for (int i = 0; i < m_ListButton.Count; i++) {
            QuestArea item = m_ListButton[i].GetComponent<QuestArea>();
            if (i < LostIslandListTemp.Count)
            {
                item.SetID(LostIslandListTemp[i].Id);
                bool newVFX = CurrentMapID == LostIslandListTemp[i].Id;
                bool checkbox = CurrentMapID == LostIslandListTemp[i].Id;
                // A LostIslandID of 0 means no current stage, so the first stage is highlighted
                // and enabled.
                if (CurrentMapID == 0 && i == 0) { newVFX = true; }
                if (CurrentMapID == 0 && i == 0) { checkbox = true; }
                item.Set(newVFX, checkbox);
                bool enabel = checkbox;
                item.GetComponent<XUIButton>().isEnabled = enabel;
                if (LostIslandListTemp[i].Id == CurrentMapID)
                {
                    index = i;
                    selID = LostIslandListTemp[i].Id;
                }
            }
            else
            {
                // Buttons beyond the stage count are shown unhighlighted and unchecked.
                item.Set(false, false);
            }
        }
        // index stays 0 when no stage matches, so button 0 is clicked; m_ListButton must hold at
        // least one button.
        ListItemClickDelegate(m_ListButton[index].gameObject);
    }

    public void Test() {

    }
}
