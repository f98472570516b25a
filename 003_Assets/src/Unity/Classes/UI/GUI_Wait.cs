using System.Collections;
using UnityEngine;

// The waiting dialog (Wait_Dlg): shows its text until it is destroyed, or calls its end event when the timeout runs out.
public class GUI_Wait : MonoBehaviour
{
    [SerializeField]
    NGUILabel m_Text;

    public void Set(string text, int timeout, PopUpEndEvent fun)
    {
        m_Text.text = text;
        StopAllCoroutines();
        StartCoroutine(Timeout(timeout, fun));
    }

    IEnumerator Timeout(int timeout, PopUpEndEvent fun)
    {
        yield return new WaitForSeconds(timeout);
        PanelManagerCtrl.HideWait();
        if (fun != null)
        {
            fun(PopupEndResult.CANCEL);
        }
    }
}
