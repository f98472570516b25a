/*
 * Shows the clan auction items and the player's MyDedicate value. OnEnable subscribes to the
 * market, donate-level-up and new-price events and requests item page m_CurrentPage; OnDisable
 * removes the handlers. onGetItems applies the item reply and reuses item views, and a new-price
 * event updates one shown item in place.
 */
using UnityEngine;
using System.Collections.Generic;

public class Panel_ClanMarket :MonoBehaviour
{
    [SerializeField]
    private GameObject m_ItemPrefab;
    [SerializeField]
    private NGUIGrid m_Grid;
    [SerializeField]
    private NGUIDraggablePanel m_Panel;
    [SerializeField]
    private NGUILabel m_Money;

    private List<ClanMarketItem> m_Items=new List<ClanMarketItem>();

    private int m_CurrentPage=0;	
    
	// Use this for initialization
	void Start ()
    {
        Init();
	}

    /// <summary>
    /// Runs from Start and on each onClanDonateLevelUp event, so the value refreshes after a
    /// donation level-up.
    /// </summary>
    private void Init()
    {
        m_Money.text=PlayerInfomation.Instance.Clan.MyDedicate.ToString();
    }

    void OnEnable()
    {
        MenuObject.Instance.onRequestClanMarket+=onGetItems;
        MenuObject.Instance.onClanDonateLevelUp+=Init;
        MenuObject.Instance.onGuildAuctionItemNewPrice+=On_GuildAuctionItemNewPrice;

        CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.GuildGetAuctionItemList(m_CurrentPage));

        PanelManagerCtrl.ShowWait();
    }

    void OnDisable()
    {
        MenuObject.Instance.onRequestClanMarket-=onGetItems;
        MenuObject.Instance.onClanDonateLevelUp-=Init;
        MenuObject.Instance.onGuildAuctionItemNewPrice-=On_GuildAuctionItemNewPrice;
    }

    private void onGetItems(vectorGuildAuctionItems itemlist)
    {
        PanelManagerCtrl.HideWait();

        // Reuses views by index and destroys surplus ones, as Panel_ClanHomeEmpty.Init does;
        // unlike there, the scroll position is not reset.
        int index=0;
        foreach(GuildAuctionItem item in itemlist)
        {
            ClanMarketItem nitem=null;
            if(index<m_Items.Count)
            {
                nitem=m_Items[index];
            }
            else
            {
                GameObject obj=Instantiate(m_ItemPrefab) as GameObject;
                nitem=obj.GetComponent<ClanMarketItem>();
                obj.transform.parent=m_Grid.transform;
                obj.transform.localScale=Vector3.one;
                obj.transform.localPosition=Vector3.zero;
                obj.name=string.Format("Item{0:000}",index);
                obj.GetComponent<NGUIDragPanelContents>().draggablePanel = m_Panel;

                // Removing the prefab's own NGUIPanel puts its widgets under the list's panel
                // instead.
                Destroy(obj.GetComponent<NGUIPanel>());

                m_Items.Add(nitem);
            }

            nitem.Set(item);
            index++;
        }

        while(index<m_Items.Count)
        {
            Destroy(m_Items[index].gameObject);
            m_Items.RemoveAt(index);
        }

        m_Grid.Reposition();
    }

    /// <summary>
    /// Matches on ItemId, not Id, and updates only the first match. If no item matches, nothing
    /// changes.
    /// </summary>
    private void On_GuildAuctionItemNewPrice(long ItemId,int NewPrice)
    {
        for(int i = 0; i < m_Items.Count; i++)
        {
            if(m_Items[i].m_Info.ItemId == ItemId)
            {
                GuildAuctionItem info = m_Items[i].m_Info;
                info.Price = NewPrice;
                m_Items[i].Set(info);
                break;
            }
        }
    }

}
