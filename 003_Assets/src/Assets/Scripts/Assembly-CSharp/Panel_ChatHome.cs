/*
 * Chat panel with two message lists: guild messages (EChatType.Client) and world messages
 * (EChatType.Server). Start subscribes to MenuObject.onChatMessage, and Init wires the buttons,
 * selects the world tab and builds items from the messages stored in PlayerInfomation. Only the
 * selected list is visible. A new message goes to its grid, then either scrolls that list or
 * lights that tab's marker. The Out and In buttons slide the content between x 345 and x 2400.
 */
using Logic;
using proto;
using System;
using System.Collections.Generic;
using UnityEngine;

public class Panel_ChatHome : MonoBehaviour
{
    [SerializeField]
    GameObject m_GuildListObj;
    [SerializeField]
    GameObject m_WorldListObj;
    [SerializeField]
    ChatItem m_PrefabChatItem;
    [SerializeField]
    NGUIGrid m_GuildGrid;
    [SerializeField]
    NGUIDraggablePanel m_GuildPanel;
    [SerializeField]
    NGUIDraggablePanel m_WorldPanel;
    [SerializeField]
    NGUIGrid m_WorldGrid;
    [SerializeField]
    XUIButton m_WorldBtn;
    [SerializeField]
    XUIButton m_GuildBtn;
    [SerializeField]
    XUIButton m_SendBtn;
    [SerializeField]
    GameObject m_NewWorldMessageObj;
    [SerializeField]
    GameObject m_NewGuildMessageObj;
    [SerializeField]
    GameObject m_NewMessageObj;//new message icon.
    [SerializeField]
    NGUIInput m_InputInfo;
    [SerializeField]
    GameObject m_ChatContent;
    [SerializeField]
    XUIButton m_OutBtn;
    [SerializeField]
    XUIButton m_InBtn;

    /// <summary>
    /// Defaults to 0. It is set to 0 when the In tween to x 2400 finishes and to 1 when the Out
    /// tween to x 345 finishes.
    /// </summary>
    private int mPostition;//0 is the origin position 1 is new position.

    private List<ChatItem> m_GuildList = new List<ChatItem>();
    private List<ChatItem> m_WorldList = new List<ChatItem>();
    /// <summary>
    /// This field decides which list is shown and which type outgoing messages carry. It starts as
    /// Client, but Init switches it to Server.
    /// </summary>
    private EChatType ChatType = new EChatType(EChatType.Client);
    #region plublic functions

    private void Start()
    {
        MenuObject.Instance.onChatMessage += AddNewChatMessage;
        Init();
    }

    private void OnDestroy()
    {
        MenuObject.Instance.onChatMessage -= AddNewChatMessage;
    }

    #endregion

    #region private functions
    private void Init()
    {
        m_WorldBtn.AddClickDelegate(WorldChatDelegate);
        m_GuildBtn.AddClickDelegate(GuildChatDelegate);
        m_GuildBtn.AddPreResponder(GuildChatPressDelegate);
        m_SendBtn.AddClickDelegate(SendDelegate);
        m_OutBtn.AddClickDelegate(OutDelegate);
        m_InBtn.AddClickDelegate(InDelegate);
        // The tab is set before InitChatType, so the world list is the one shown on opening.
        ChatType.Set(EChatType.Server);
        InitChatType();
        InitAllChatItem();
        // Position 0 matches the default of mPostition, so the Out button is the one shown first.
        SwapChatPositionBtn(0);
        ShowNewMessageObj(EChatType.Client, false);
        ShowNewMessageObj(EChatType.Server, false);
        ShowOutNewMessageIcon(false);      
    }

    private void InitChatType()
    {
        // The hidden list is moved 6000 units down rather than deactivated. Any type other than
        // Client or Server hides both lists.
        if (ChatType.Get() == EChatType.Client)
        {
            m_GuildListObj.transform.localPosition = new Vector3(0, 0, 0);
            m_WorldListObj.transform.localPosition = new Vector3(0, -6000f, 0);
            ShowNewMessageObj(EChatType.Client, false);
        }
        else if (ChatType.Get() == EChatType.Server)
        {
            m_GuildListObj.transform.localPosition = new Vector3(0, -6000f, 0);
            m_WorldListObj.transform.localPosition = new Vector3(0, 0, 0);
            ShowNewMessageObj(EChatType.Server, false);
        }
        else
        {
            m_GuildListObj.transform.localPosition = new Vector3(0, -6000f, 0);
            m_WorldListObj.transform.localPosition = new Vector3(0, -6000f, 0);
        }

    }

    /// <summary>
    /// initial the send mwssage.
    /// </summary>
    /// <param name="tSendMessage"></param>
    private void InitSendMessge(string tSendMessage)
    {
        // The message is sent with the currently selected tab's type and an empty second argument.
        CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.ChatRequest(ChatType, string.Empty, tSendMessage));
    }

    /// <summary>
    /// initial all chat message (from server).
    /// </summary>
    private void InitAllChatItem()
    {
        for (int i = 0, max = PlayerInfomation.Instance.ChatMessageGuild.Count; i < max; i++)
        {
            ChatMessage tMessage = PlayerInfomation.Instance.ChatMessageGuild[i];
            InitChatItem(tMessage, m_GuildGrid.gameObject);
        }

        for (int i = 0, max = PlayerInfomation.Instance.ChatMessageBroadcast.Count; i < max; i++)
        {
            ChatMessage tMessage = PlayerInfomation.Instance.ChatMessageBroadcast[i];
            InitChatItem(tMessage, m_WorldGrid.gameObject);
        }
        InitPositionGuild();
        InitPositionWorld();

    }
    private void InitChatItem(ChatMessage cMessage, GameObject tPartent)
    {
        GameObject chatObj = NGUITools.AddChild(tPartent, m_PrefabChatItem.gameObject);
        ChatItem tChatItem = chatObj.GetComponent<ChatItem>();
        tChatItem.Set(cMessage);

        // The tracking list is chosen by the message's own type. A message of any other type still
        // gets an item in the grid but is counted in neither list.
        if (cMessage.type == EChatType.Client)
        {
            m_GuildList.Add(tChatItem);
        }
        else if (cMessage.type == EChatType.Server)
        {
            m_WorldList.Add(tChatItem);
        }
    }
    void InitPositionGuild()
    {
        m_GuildGrid.Reposition();
        // With more than 5 items, the panel springs to y = cellHeight × (count − 4) at strength
        // 12. For example, 8 items with a cellHeight of 50 give a target y of 200.
        if (m_GuildList.Count > 5)
        {
            Vector3 p1 = new Vector3(m_GuildPanel.gameObject.transform.localPosition.x, m_GuildGrid.cellHeight * (m_GuildList.Count - 4), -1);
            SpringPanel tSpring = SpringPanel.Begin(m_GuildPanel.gameObject, p1, 12.0f);         
        }
    }
    void InitPositionWorld()
    {
        m_WorldGrid.Reposition();
        if (m_WorldList.Count > 5)
        {
            Vector3 p1 = new Vector3(m_WorldPanel.gameObject.transform.localPosition.x, m_WorldGrid.cellHeight * (m_WorldList.Count - 4), -1);
            SpringPanel tSpring = SpringPanel.Begin(m_WorldPanel.gameObject, p1, 12.0f);
        }
    }

    /// <summary>
    /// Shows the out new message icon.
    /// </summary>
    /// <param name="falg">If set to <c>true</c> falg.</param>
    private void ShowOutNewMessageIcon(bool falg)
    {
        // The icon appears only when the content is at position 0 and the flag is true. Every
        // other case hides it.
        if (mPostition == 0 && falg != false)
        {
            m_NewMessageObj.SetActive(true);
        }
        else
        {
            m_NewMessageObj.SetActive(false);
        }
    }

    private void ShowNewMessageObj(int eType, bool falg)
    {
        // Types other than Server and Client leave both markers unchanged.
        if (eType == EChatType.Server)
        {
            m_NewWorldMessageObj.SetActive(falg);
        }
        else if (eType == EChatType.Client)
        {
            m_NewGuildMessageObj.SetActive(falg);
        }
    }
    private void WorldChatDelegate(GameObject gObj)
    {
        ChatType.Set(EChatType.Server);
        InitChatType();
    }
    private void GuildChatDelegate(GameObject gObj)
    {
        ChatType.Set(EChatType.Client);
        InitChatType();
    }

    /// <summary>
    /// Guilds the chat press delegate.
    /// </summary>
    /// <param name="gObj">G object.</param>
    private void GuildChatPressDelegate(GameObject gObj)
    {
        // IsGuild returns true when Clan is null. In that case the press clears PreClickValid on
        // the button and shows the no-guild popup.
        if (IsGuild())
        {
            gObj.GetComponent<XUIButton>().PreClickValid = false;
            PanelManagerCtrl.ShowPopup(StringLoc.Loc("tDontHaveGuild"), null);
            return;
        }      
    }

    /// <summary>
    /// 玩家是否未入会.
    /// </summary>
    /// <returns>true：未入会</returns>
    private bool IsGuild()
    {
        return PlayerInfomation.Instance.Clan == null;
    }
    private void SendDelegate(GameObject gObj)
    {
        // Input made only of whitespace is rejected. Otherwise the trimmed text is sent and the
        // field is cleared.
        if (m_InputInfo.text.Trim().Length == 0)
        {
            //send can not be empty.
            PanelManagerCtrl.ShowPopup(StringLoc.Loc("tChatSendMessageNotNull"), null);
            return;
        }

        InitSendMessge(m_InputInfo.text.Trim());
        m_InputInfo.text = string.Empty;
    }
    private void OutDelegate(GameObject gObj)
    {
        // Both buttons stay hidden during the 0.2-second tween, so no second move can start.
        // OutFinished then shows the In button.
        m_OutBtn.gameObject.SetActive(false);
        m_InBtn.gameObject.SetActive(false);
        TweenPosition DCC = TweenPosition.Begin(m_ChatContent, 0.2f, new Vector3(345f, 0f, 0f));
        DCC.onFinished += OutFinished;
        // Moving out clears the outer new-message icon. Moving in does not set it again.
        ShowOutNewMessageIcon(false);
    }
    private void InDelegate(GameObject gObj)
    {
        m_OutBtn.gameObject.SetActive(false);
        m_InBtn.gameObject.SetActive(false);
        TweenPosition DCC =  TweenPosition.Begin(m_ChatContent, 0.2f, new Vector3(2400f, 0f, 0f));
        DCC.onFinished += InFinished;
    }
    private void InFinished(NGUITweener tweenP)
    {
        mPostition = 0;
        SwapChatPositionBtn(0);
    }
    private void OutFinished(NGUITweener tweenP)
    {
        mPostition = 1;
        SwapChatPositionBtn(1);
    }
    private void SwapChatPositionBtn(int position)
    {
        // Only one button is turned on here; the other is not turned off. This relies on Out and
        // In having already hidden both.
        if (position == 0)
        {
            m_OutBtn.gameObject.SetActive(true);
        }
        else
        {
            m_InBtn.gameObject.SetActive(true);
        }
    }


    private void AddNewChatMessage(ChatMessage cMessage)
    {
        // A new message is added to its grid. If its tab is selected the list scrolls, otherwise
        // that tab's marker lights. In both cases the outer icon is requested, but it only shows
        // at position 0.
        if (cMessage.type == EChatType.Client)
        {
            InitChatItem(cMessage, m_GuildGrid.gameObject);
            m_GuildGrid.Reposition();
            if (ChatType.Get() == EChatType.Client)
            {
                InitPositionGuild();
            }
            else
            {

                ShowNewMessageObj(EChatType.Client, true);
            }
            ShowOutNewMessageIcon(true);
        }
        else if(cMessage.type == EChatType.Server)
        {
            InitChatItem(cMessage, m_WorldGrid.gameObject);
            m_WorldGrid.Reposition();
            if (ChatType.Get() == EChatType.Server)
            {
                InitPositionWorld();
            }
            else
            {
                ShowNewMessageObj(EChatType.Server, true);
            }
            ShowOutNewMessageIcon(true);
        }
    }
   
    #endregion
}
