using UnityEngine;
using Xunit;

[Collection("Engine")]
public class WidgetTests
{
    [Fact]
    public void ClickingTheQuestTabOfTheTopBarBringsInTheQuestPanel()
    {
        EngineLoop.Reset();
        new GameObject("InputManager").AddComponent<InputManager>();
        new GameObject("MenuObject").AddComponent<MenuObject>();
        var prefabs = new GameObject("Prefabs");
        prefabs.SetActive(false);
        var startNew = Prefab<Panel_StartNew>(prefabs, "StartNew_Panel");
        var quest = Prefab<Panel_Quest>(prefabs, "Quest_Panel");
        var topUI = Prefab<Panel_TopUI>(prefabs, "TopUI_Dlg");
        foreach (string tab in new[] { "m_CardHomeBtn", "m_QuestBtn", "m_CatchBtn", "m_ShopBtn", "m_ArenaBtn", "m_SocialBtn", "m_StoreBtn" })
            topUI.transform.Find(tab).gameObject.AddComponent<NGUICheckbox>().radioButtonRoot = topUI.transform;
        var ui = new GameObject("PanelManagerCtrl");
        ui.SetActive(false);
        var ctrl = ui.AddComponent<PanelManagerCtrl>();
        ctrl.m_MenuPanels = new[] { startNew, quest };
        ctrl.m_MenuDialogs = new[] { topUI, Prefab<PanelSwitch>(prefabs, "PanelSwitchM_Dlg") };
        ui.SetActive(true);
        EngineLoop.Run(0.2f);

        Transform questTab = PanelManagerCtrl.GetDialogComponent<Panel_TopUI>("TopUI_Dlg").transform.Find("m_QuestBtn");
        questTab.gameObject.SendMessage("OnClick", SendMessageOptions.RequireReceiver);
        EngineLoop.Run(2f);

        Assert.IsType<Panel_Quest>(PanelManagerCtrl.CurrentPanel);
        Assert.True(questTab.GetComponent<NGUICheckbox>().isChecked);
    }

    static GameObject Prefab<T>(GameObject parent, string name) where T : MonoBehaviour
    {
        var go = new GameObject(name);
        go.transform.parent = parent.transform;
        go.AddComponent<T>();
        return go;
    }
}
