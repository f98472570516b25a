/*
 * Button for one map in the equipment search list. Start shows the map's name from LevelData and
 * hooks its own XUIButton. A click either opens the quest panel on that hard-mode map or shows a
 * locked-map popup.
 */
using UnityEngine;

public class SearchMapEquipmentItem : MonoBehaviour
{
    public int MapID;
    [SerializeField]
    private NGUILabel m_MapName;
    private XUIButton m_IntoMapBtn;
    // Use this for initialization
    void Start()
    {
        LevelData ldata = DataManager.Instance.LevelData[MapID];
        m_MapName.text = ldata.Name;
        m_IntoMapBtn = this.gameObject.GetComponent<XUIButton>();
        if (m_IntoMapBtn != null)
            m_IntoMapBtn.AddClickDelegate(IntoMap);
    }
    public void SetEabel(bool isF)
    {
        if (m_IntoMapBtn != null)
            m_IntoMapBtn.isEnabled = isF;
    }
    void IntoMap(GameObject fObj)
    {
        if (PassMap(MapID))
        {
            PanelManagerCtrl.DestroyDialog("SearchMap");
            PanelManagerCtrl.DestroyDialog("EquipDetial1_Dlg");
            PlayerInfomation.Instance.LastQuestID_Hard = MapID;
            Panel_Quest.Model = true;
            PanelManagerCtrl.BringIn("Quest_Panel", SwitchType.Move);
            Panel_TopUI.Instance.SetBackPanel("StartNew_Panel");
        }
        else
        {
            PanelManagerCtrl.DestroyDialog("SearchMap");
            PanelManagerCtrl.ShowPopup(StringLoc.Loc("tSearchMapEquipLockMap"), null);
        }
    }
    /// <summary>
    /// A map is reachable when its ID is at most the NextID of the last cleared hard mission: a
    /// state of 105 with NextID 106 allows maps up to 106. An unknown state falls back to a limit
    /// of 101.
    /// </summary>
    private bool PassMap(int tMapID)
    {
        int id = PlayerInfomation.Instance.MissionState_Hard;
        if (DataManager.Instance.LevelData.ContainsKey(id))
            id = DataManager.Instance.LevelData[id].NextID;
        else
            id = 101;
        if (tMapID <= id)
            return true;
        return false;
    }
}
