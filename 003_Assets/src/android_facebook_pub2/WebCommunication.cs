/*
 * Asks the hosting web page, through Unity's external-call bridge, for a Facebook profile as soon
 * as the component starts.
 */
using UnityEngine;

class WebCommunication : MonoBehaviour
{
    private string m_keytoken;
    private string m_IP;
    private string m_Port;
    private string m_userID;

    // Use this for initialization
    public void Start()
    {
        Application.ExternalCall("RequestFacebookProfile");
    }
}
