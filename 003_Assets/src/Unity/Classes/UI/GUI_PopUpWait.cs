using System.Collections;
using UnityEngine;

// The popup on PopupWait_Dlg: a confirm whose cancel button counts the seconds down and cancels when they run out (0: no count).
public class GUI_PopUpWait : GUI_PopUp
{
    public void Set(string cancelText, int timeout)
    {
        StopAllCoroutines();
        if (timeout > 0)
        {
            StartCoroutine(CountDown(cancelText, timeout));
        }
    }

    IEnumerator CountDown(string cancelText, int timeout)
    {
        for (int left = timeout; left > 0; left--)
        {
            SetCancelText(string.Format("{0}({1})", cancelText, left));
            yield return new WaitForSeconds(1);
        }
        End(PopupEndResult.CANCEL);
    }
}
