using UnityEngine;

public class StoreBtn : MonoBehaviour
{
    [SerializeField]
    NGUITexture m_StoreTexture;

    void Start()
    {
        // Skips the texture load when no texture is assigned in the Inspector.
        if (m_StoreTexture != null)
        {
            ResourceManager.LoadTexture(m_StoreTexture, "LobbyButton05");
        }
    }

    void OnClick() {
		PanelManagerCtrl.BringIn( GameEnum.PANEL.Mall_Panel , SwitchType.Move);
		// Going back from the mall returns to StartNew_Panel.
		Panel_TopUI.Instance.SetBackPanel(GameEnum.PANEL.StartNew_Panel); 
        // Both last-quest IDs are cleared before SetQuestTab is called.
        PlayerInfomation.Instance.LastQuestID = 0;
        PlayerInfomation.Instance.LastQuestID_Hard = 0;
        Panel_TopUI.Instance.SetQuestTab();
	}
}
