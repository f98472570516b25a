/*
 * Fills an optional label with the lost island summon text and opens the shop when clicked.
 */
using UnityEngine;

/// <summary>
/// 在主界面处理的lostsummon对象
/// </summary>
public class LostSummonItem : MonoBehaviour 
{
    [SerializeField]
    NGUILabel m_label;

    void Start()
    {
        if (m_label != null)
        {
            m_label.text = GameEnum.LostIslandSummonText;
        }
    }

    //入口
    public void OnClick()
    {
        // Opens the shop panel, selects top bar tab 5 and makes the back target StartNew_Panel.
        PanelManagerCtrl.BringIn("Shop_Panel", SwitchType.Move);
        Panel_TopUI.Instance.SetTab(5);
        Panel_TopUI.Instance.SetBackPanel("StartNew_Panel");
    }



}
