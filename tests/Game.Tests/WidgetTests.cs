using UnityEngine;
using Xunit;

[Collection("Engine")]
public class WidgetTests
{
    [Fact]
    public void ClickingTheContinueButtonOfTheStartPanelSubmitsTheGame()
    {
        EngineLoop.Reset();
        var panel = new GameObject("StartContinue_Panel").AddComponent<Panel_StartContinue>();
        bool submitted = false;
        panel.onSubmitGame += () => submitted = true;
        EngineLoop.Frame();
        panel.transform.Find("m_ContinueBtn").gameObject.SendMessage("OnClick", SendMessageOptions.RequireReceiver);
        Assert.True(submitted);
    }
}
