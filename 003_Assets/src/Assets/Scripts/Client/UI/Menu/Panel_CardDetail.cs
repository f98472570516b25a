/*
 * Shows a card through a CardHolder, set from either an ID or a CardInfo, and destroys itself when
 * its button is clicked. Start and both Set overloads are virtual, so subclasses can extend them.
 */
using UnityEngine;

public class Panel_CardDetail : MonoBehaviour {

    [SerializeField]
    protected CardHolder m_Holder;
    [SerializeField]
    protected XUIButton m_Btn;

	// Use this for initialization
    protected virtual void Start()
    {
        m_Btn.AddClickDelegate(CloseDelegate);
    }

    public virtual void Set(int id)
    {
        m_Holder.Set(id);
    }

    public virtual void Set(CardInfo info)
    {
        m_Holder.Set(info);
    }

    public void CloseDelegate(GameObject obj)
    {
        Close();
    }

    protected void Close()
    {
        // Looks up the dialog by this GameObject's name.
        PanelManagerCtrl.DestroyDialog(gameObject.name);
    }
}
