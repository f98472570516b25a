/*
 * Base behaviour for panels and dialogs that links them to the back button and to logout. Start
 * registers the handlers, and OnDestroy removes them, then fires onClose once and clears it. The
 * back button or a logout destroys the object through PanelManagerCtrl, which is picked by the
 * name suffix.
 */
using UnityEngine;

public class DialogBase : MonoBehaviour
{
    public delegate void voidDelegate();
    public event voidDelegate onClose;

    [SerializeField]
    protected bool m_OverrideBackButton = true;

    [SerializeField]
    protected bool m_DestroyOnBackButton = false;

    private void Start()
    {
        // The same flag decides unregistration in OnDestroy, so changing it after Start leaves the
        // registrations unmatched.
        if (m_OverrideBackButton)
        {
            InputManager.Instance.Register(On_BackButton);
        }

        MenuObject.Instance.onLogOut += OnLogOut;
    }

    private void OnDestroy()
    {
        if (m_OverrideBackButton)
        {
            InputManager.Instance.UnRegister(On_BackButton);
        }

        MenuObject.Instance.onLogOut -= OnLogOut;

        if (onClose != null)
        {
            onClose();
            onClose = null;
        }
    }

    private void On_BackButton()
    {
        if (m_DestroyOnBackButton)
        {
            destroyPanel(gameObject.name);
        }
    }

    void OnLogOut()
    {
        destroyPanel(gameObject.name);
    }

    private void destroyPanel(string name)
    {
        // A name with neither suffix is not destroyed.
        if (name.EndsWith("_Panel"))
        {
            PanelManagerCtrl.DestroyPanel(name);
        }
        else if (name.EndsWith("_Dlg"))
        {
            PanelManagerCtrl.DestroyDialog(name);
        }
    }
}
