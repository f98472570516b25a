/*
 * Shows a share dialog whose text box is prefilled from a localized template and the player's
 * friend code. OK passes the edited text to onClose. Either button then clears onClose and
 * destroys ShareInput_Dlg.
 */
using UnityEngine;

public class Panel_ShareInput : MonoBehaviour {

    public delegate void OnClose(string text);
    public OnClose onClose;

    [SerializeField]
    private XUIButton m_CloseBtn;
    [SerializeField]
    private XUIButton m_OKBtn;
    [SerializeField]
    private NGUIInput m_TextInput;

    void Start()
    {
        if(m_CloseBtn != null)
            m_CloseBtn.AddClickDelegate(CloseDelegate);

        m_OKBtn.AddClickDelegate(OKDelegate);

        m_TextInput.text = string.Format(StringLoc.Loc("shDefault"), PlayerInfomation.Instance.Friendcode);
    }

    void CloseDelegate(GameObject obj)
    {
        // Cleared without being invoked, so closing discards the text.
        onClose = null;
        PanelManagerCtrl.DestroyDialog("ShareInput_Dlg");
    }

    void OKDelegate(GameObject obj)
    {
        if (onClose != null) onClose(m_TextInput.text);
        
        onClose = null;
        PanelManagerCtrl.DestroyDialog("ShareInput_Dlg");
    }
}
