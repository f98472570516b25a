///-------------------------------------------------------------------------------------------------
/// Class:      ChatMessage
/// Description:    发送消息数据结构
///-------------------------------------------------------------------------------------------------

public class ChatMessage
{
    public ChatMessage(EChatType chatType, string senderName, string chatMsg)
    {
        // The enum is stored as the int its Get returns, so the message holds a plain number.
        type = chatType.Get();
        sender = senderName;
        msg = chatMsg;
    }
	public int type;
	/// <summary>
	/// The constructor always overwrites these defaults, so a null argument is stored as null.
	/// </summary>
	public string sender = string.Empty;
	public string msg = string.Empty;
}
