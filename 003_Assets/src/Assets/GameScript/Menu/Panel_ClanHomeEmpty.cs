/*
 * Lists clans so a player can browse them, search them or create one. Start registers the button
 * handlers and three MenuObject events, then sends a clan refresh request and shows the wait
 * indicator. OnDestroy removes the same three handlers, so the destroyed panel gets no further
 * callbacks. Clan lists that arrive through onSearchClanList go through On_SearchResult into Init,
 * which fills the grid. A clan-create or request-pass event moves the UI to ClanHome_Panel.
 */
using UnityEngine;
using System.Collections.Generic;

public class Panel_ClanHomeEmpty:MonoBehaviour
{
    [SerializeField]
    private XUIButton m_RefreshBtn;

    [SerializeField]
    private XUIButton m_SearchBtn;
    
    [SerializeField]
    private NGUIInput m_SearchField;

    [SerializeField]
    private XUIButton m_CreateBtn;

    [SerializeField]
    private GameObject m_ItemPrefab;
    [SerializeField]
    private NGUIGrid m_Grid;
    [SerializeField]
    private NGUIDraggablePanel m_Panel;

    private List<ClanItem> m_Items=new List<ClanItem>();

    void Start ()
    {
        Panel_TopUI.Instance.SetBackPanel(string.Empty);

        m_RefreshBtn.AddClickDelegate(RefreshDelegate);
        m_SearchBtn.AddClickDelegate(SearchDelegate);
        m_CreateBtn.AddClickDelegate(CreateDelegate);

        // Both the create event and the request-pass event below lead to the same handler, so
        // either one opens the clan home panel.
        MenuObject.Instance.onSearchClanList +=On_SearchResult;
        MenuObject.Instance.onClanCreate+=On_ClanCreateOK;
        MenuObject.Instance.onClanRequestPass+=On_ClanCreateOK;

        CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.GuildRefreshRequest());
        PanelManagerCtrl.ShowWait();
    }

    void OnDestroy()
    {
        MenuObject.Instance.onSearchClanList -=On_SearchResult;
        MenuObject.Instance.onClanCreate-=On_ClanCreateOK;
        MenuObject.Instance.onClanRequestPass-=On_ClanCreateOK;
    }

    /// <summary>
    /// Rebuilds the grid and reuses item views: entry i uses m_Items[i] if it exists, otherwise a
    /// new item is instantiated, and surplus items are destroyed afterwards. With 5 old items and 3
    /// clans, items 0-2 are updated and the loop removes the items at 3 and 4; index stays 3
    /// because RemoveAt shifts the next item down. An empty list destroys every item.
    /// </summary>
    public void Init(List<GuildInfo> clanList)
    {
        int index=0;
        foreach(GuildInfo info in clanList)
        {
            ClanItem item;
            if(index<m_Items.Count)
            {
                item=m_Items[index];
            }
            else
            {
                GameObject obj=Instantiate(m_ItemPrefab) as GameObject;
                item=obj.GetComponent<ClanItem>();
                obj.transform.parent=m_Grid.transform;
                obj.transform.localScale=Vector3.one;
                obj.transform.localPosition=Vector3.zero;
                // Zero-padded names such as Item007 keep alphabetical order the same as index
                // order.
                obj.name=string.Format("Item{0:000}",index);
                obj.GetComponent<NGUIDragPanelContents>().draggablePanel = m_Panel;

                m_Items.Add(item);
            }

            item.Set(info);
            index++;
        }

        while(index<m_Items.Count)
        {
            Destroy(m_Items[index].gameObject);
            m_Items.RemoveAt(index);
        }

        m_Grid.Reposition();
        m_Panel.ResetPosition();
    }

    private void RefreshDelegate(GameObject obj)
    {
        CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.GuildRefreshRequest());
        PanelManagerCtrl.ShowWait();
    }

    private void SearchDelegate(GameObject obj)
    {
        OnSearch();
    }

    private void CreateDelegate(GameObject obj)
    {
        PanelManagerCtrl.ShowDialog("ClanCreate_Dlg");
    }

    private void OnSearch()
    {
        // Empty search text sends nothing and shows no wait indicator.
        if(m_SearchField.text!=string.Empty)
        {
            CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.GuildSearchRequest(m_SearchField.text));
            PanelManagerCtrl.ShowWait();
        }
    }

    private void On_SearchResult(List<GuildInfo> playerlist)
    {
        PanelManagerCtrl.HideWait();

        Init(playerlist);
    }

    private void On_ClanCreateOK()
    {
        PanelManagerCtrl.BringIn("ClanHome_Panel",SwitchType.Fade);
    }

    
}
