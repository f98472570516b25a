/*
 * Deactivates its own GameObject when Start runs and registers ClickDelegate as the send button's
 * click handler.
 */
using UnityEngine;

public class Panel_Cheat : MonoBehaviour
{
    [SerializeField]
    NGUIInput m_Input;
    [SerializeField]
    XUIButton m_SendBtn;

    bool m_ShowDebug = false;

    void Start()
    {
        gameObject.SetActive(false);
        m_SendBtn.AddClickDelegate(ClickDelegate);
    }

    void ClickDelegate(GameObject obj)
    {        
    }  
}
