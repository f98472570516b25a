/*
 * Collects a clan name and badge and sends a guild create request. Create sends the name with the
 * static m_Badge and shows a wait indicator; the onClanCreate event hides the indicator and closes
 * the dialog. The badge picker writes m_Badge and calls Init, which loads the matching icon.
 */
using UnityEngine;

public class Panel_ClanCreate : MonoBehaviour
{

    [SerializeField]
    private NGUIInput m_NameField;
    [SerializeField]
    private XUIButton m_CreateBtn;
    [SerializeField]
    private XUIButton m_CancelBtn;
    [SerializeField]
    private NGUITexture m_Icon;
    [SerializeField]
    private XUIButton m_ModifyBtn;
    [SerializeField]
    private NGUILabel m_Cost;

    /// <summary>
    /// Static so the badge dialog can set it; Cancel resets it to 1.
    /// </summary>
    public static int m_Badge = 1;
    private string m_ClanName;

    void Start()
    {
        m_CreateBtn.AddClickDelegate(CreateDelegate);
        m_CancelBtn.AddClickDelegate(CancelDelegate);
        m_ModifyBtn.AddClickDelegate(ModifyDelegate);

        MenuObject.Instance.onClanCreate += On_CreateOK;
        Init();
    }
    public void Init()
    {
        // The texture name is the prefix plus the badge number; for example, badge 3 loads
        // ClanBadge3.
        ResourceManager.LoadTexture(m_Icon, "ClanBadge" + m_Badge.ToString());
    }
    void OnDestroy()
    {
        MenuObject.Instance.onClanCreate -= On_CreateOK;
    }
    void CreateDelegate(GameObject obj)
    {
        doCreate();
    }

    void CancelDelegate(GameObject obj)
    {
        PanelManagerCtrl.DestroyDialog("ClanCreate_Dlg");
        m_Badge = 1;
    }
    void ModifyDelegate(GameObject obj)
    {
        PanelManagerCtrl.ShowDialog("ClanBadgeChoose_Dlg");
    }
    void doCreate()
    {        
        m_ClanName = m_NameField.text;
        CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.GuildCreateRequest(m_ClanName, m_Badge));
        PanelManagerCtrl.ShowWait();
    }

    void On_CreateOK()
    {
        PanelManagerCtrl.HideWait();
        PanelManagerCtrl.DestroyDialog("ClanCreate_Dlg");
    }
}
