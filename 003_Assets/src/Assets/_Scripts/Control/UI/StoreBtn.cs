using UnityEngine;

public class StoreBtn : MonoBehaviour
{
    [SerializeField]
    NGUITexture m_StoreTexture;

    void Start()
    {
        if (m_StoreTexture != null)
        {
            ResourceManager.LoadTexture(m_StoreTexture, "LobbyButton05");
        }
    }

    void OnClick() {
		PanelManagerCtrl.BringIn( GameEnum.PanelName.T_Mall_Panel , SwitchType.Move);
		Panel_TopUI.Instance.SetBackPanel(GameEnum.PanelName.T_StartNew_Panel); 
        PlayerInfomation.Instance.LastQuestID = 0;
        PlayerInfomation.Instance.LastQuestID_Hard = 0;
        Panel_TopUI.Instance.SetQuestTab();
	}
}
