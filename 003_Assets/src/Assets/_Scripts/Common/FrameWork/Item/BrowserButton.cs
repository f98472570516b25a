/*
 * Opens a promo web page on click by appending a serialized relative path to the promo base URL;
 * Start puts back "index.html" if that path is blank.
 */
using UnityEngine;

public class BrowserButton : MonoBehaviour
{
    [SerializeField]
    string m_Url = "index.html";

    // Use this for initialization
    void Start()
    {
        if (m_Url == string.Empty)
        {
            m_Url = "index.html";
        }
    }

    void OnClick()
    {
        if (m_Url != string.Empty)
        {
            Browser.Open(GameEnum.PROMO_URL + m_Url);
        }
    }
}
