/*
 * Shows or hides m_ToolTipObject to match the flag passed to OnTooltip.
 */
using UnityEngine;

public class WebButtonTip : MonoBehaviour 
{
    [SerializeField]
    private GameObject m_ToolTipObject;

    void OnHover(bool press)
    {
        Debug.LogError("NO  UNITY_WEBPLAYER");
    }

    void OnTooltip(bool show)
    {
        m_ToolTipObject.SetActive(show);
    }
}
