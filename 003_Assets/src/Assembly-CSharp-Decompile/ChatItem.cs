/*
 * Shows a chat message in a list row: Set stores the ChatMessage and writes it into the name
 * label.
 */
using UnityEngine;

public class ChatItem : MonoBehaviour
{
    [SerializeField]
    private NGUILabel m_ChatName;
    [SerializeField]
    private NGUILabel m_SendTime;
    [SerializeField]
    private NGUILabel m_SendContent;
    private ChatMessage m_Message;

    private void Start()
    {
        Init();
    }

    void Init()
    {

    }
    private void InitInfo()
    {
        // Sender and message share one label, e.g. "Ann: hi".
        m_ChatName.text = m_Message.sender + ": " + m_Message.msg;
    }
    public void Set(ChatMessage cMessage)
    {
        m_Message = cMessage;
        InitInfo();
    }
}
