using UnityEngine;

// The popup on Popup_Dlg, PopupS_Dlg and PopupAuto_Dlg: shows its text and calls its end event with the button pressed.
public class GUI_PopUp : MonoBehaviour
{
    [SerializeField]
    NGUILabel m_ContentText;
    [SerializeField]
    NGUILabel m_OkText;
    [SerializeField]
    NGUILabel m_CancelText;
    [SerializeField]
    XUIButton m_OkButton;
    [SerializeField]
    XUIButton m_CancelButton;

    protected PopUpEndEvent m_EndEvent;

    void Awake()
    {
        m_OkButton.AddClickDelegate(OkDelegate);
        m_CancelButton.AddClickDelegate(CancelDelegate);
    }

    public void SetContentText(string text) { m_ContentText.text = text; }
    public void SetOkText(string text) { m_OkText.text = text; }
    public void SetCancelText(string text) { m_CancelText.text = text; }

    public void Show(PopUpEndEvent fun)
    {
        m_EndEvent = fun;
    }

    void OkDelegate(GameObject obj) { End(PopupEndResult.OK); }
    void CancelDelegate(GameObject obj) { End(PopupEndResult.CANCEL); }

    protected void End(PopupEndResult result)
    {
        PopUpEndEvent fun = m_EndEvent;
        m_EndEvent = null;
        if (fun != null)
        {
            fun(result);
        }
        // the end event still sees its popup (and may show it again)
        if (m_EndEvent == null)
            PanelManagerCtrl.DestroyDialog(gameObject.name);
    }
}
