/*
 * Share button that opens the share choice dialog with its configured type. It does so either
 * directly or, when m_TakeScreenShot is set, after capturing the screen to PNG bytes. The label
 * text is set in Start, and reset on click for type 0.
 */
using UnityEngine;
using System.Collections;

public class SocialShareButton : MonoBehaviour
{
    [SerializeField]
    private int m_Type = 0;
    [SerializeField]
    private NGUILabel m_Text = null;
    [SerializeField]
    private bool m_TakeScreenShot = false;

    private bool m_CanGetGold = false;
    private XUIButton m_Btn;

    // Use this for initialization
    void Start()
    {
        m_Btn = this.gameObject.GetComponent<XUIButton>();
        m_Btn.AddClickDelegate(ButtonDelegate);

        // Type 1 keeps whatever label text the object already has.
        if (m_Type == 1)
        {
            return;
        }

        if (m_CanGetGold)
            m_Text.text = StringLoc.Loc("tShareGold");
        else
            m_Text.text = StringLoc.Loc("tShareDefault");
    }

    void ButtonDelegate(GameObject obj)
    {
        if (m_Type == 0)
        {
            m_Text.text = StringLoc.Loc("tShareDefault");

        }

        if (m_TakeScreenShot)
            StartCoroutine(postImageCoroutine());
        else
        {
            PanelManagerCtrl.ShowDialog("ShareChoose_Dlg");
            PanelManagerCtrl.GetDialogComponent<Panel_ShareChoose>("ShareChoose_Dlg").SetType(m_Type, null,m_CanGetGold);
        }
    }

    IEnumerator postImageCoroutine()
    {
        CameraTool.Lock(true);
        yield return new WaitForSeconds(0.5f);
        // ReadPixels runs after WaitForEndOfFrame so the frame has finished rendering; the capture
        // covers the full screen in RGB24 without mipmaps. CameraTool stays locked for the whole
        // capture and is released only after the dialog is shown.
        yield return new WaitForEndOfFrame();
        Texture2D tex = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
        tex.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        tex.Apply();
        byte[] ByteImg = tex.EncodeToPNG();

        yield return new WaitForEndOfFrame();
        yield return new WaitForSeconds(0.5f);
        PanelManagerCtrl.ShowDialog("ShareChoose_Dlg");
        PanelManagerCtrl.GetDialogComponent<Panel_ShareChoose>("ShareChoose_Dlg").SetType(m_Type, ByteImg, m_CanGetGold);
        CameraTool.Lock(false);
    }
}
