/*
 * Checks that PanelManagerCtrl's first frames make the start panel as a copy of the StartNew_Panel
 * prefab. The copy hangs under the controller's own transform at the origin and becomes
 * CurrentPanel.
 */
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class PanelManagerTests
{
    [Fact]
    public void TheFirstFrameBringsInTheStartPanelMadeFromItsPrefab()
    {
        EngineLoop.Reset();
        new GameObject("InputManager").AddComponent<InputManager>();
        new GameObject("MenuObject").AddComponent<MenuObject>();
        var prefabs = new GameObject("Prefabs");
        // The parent is inactive, so the prefab's own components stay inactive; only the copy
        // runs.
        prefabs.SetActive(false);
        var prefab = new GameObject("StartNew_Panel");
        prefab.transform.parent = prefabs.transform;
        prefab.AddComponent<Panel_StartNew>();
        var ui = new GameObject("PanelManagerCtrl");
        // The controller stays inactive until m_MenuPanels is set, because activating it starts
        // its Unity callbacks.
        ui.SetActive(false);
        var ctrl = ui.AddComponent<PanelManagerCtrl>();
        ctrl.m_MenuPanels = new[] { prefab };
        ui.SetActive(true);
        EngineLoop.Run(0.2f);
        MonoBehaviour panel = PanelManagerCtrl.CurrentPanel;
        Assert.IsType<Panel_StartNew>(panel);
        Assert.NotSame(prefab, panel.gameObject);
        Assert.Same(ui.transform, panel.transform.parent);
        Assert.Equal(Vector3.zero, panel.transform.localPosition);
    }
}
