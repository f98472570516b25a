/*
 * Shows a title given through Set, and destroys its own dialog, looked up by this GameObject's
 * name, when the close button is clicked.
 */
using UnityEngine;

public class Panel_Message : MonoBehaviour
{
    [SerializeField]
    private NGUILabel m_Title;

    [SerializeField]
    private XUIButton m_CloseBtn;


    void Start()
    {
        Init();
    }


    void Init()
    {
        m_CloseBtn.AddClickDelegate(CloseDelegate);
    }

    void CloseDelegate(GameObject gObj)
    {
        PanelManagerCtrl.DestroyDialog(gameObject.name);
    }

    public void Set(string title)
    {
        m_Title.text = title;
    }
}
