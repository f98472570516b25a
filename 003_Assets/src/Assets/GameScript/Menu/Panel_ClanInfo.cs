/*
 * Shows the clan history one page at a time. OnEnable resets m_FirstTime, subscribes to
 * onRequestClanHistory and requests a page starting at time 0; OnDisable removes the handler, so
 * only an enabled panel receives pages. Each non-empty reply replaces every item: the JSON of each
 * entry is turned into localized text by its type code. The times of the first and last entries
 * are kept as cursors, and the next and prev buttons send them with their requests. The Get*Name
 * helpers turn ids inside the JSON into display names.
 */
using UnityEngine;
using System.Text;
using System.Collections.Generic;

public class Panel_ClanInfo:MonoBehaviour
{
    [SerializeField]
    private NGUILabel m_HistoryText;

    [SerializeField]
    private XUIButton m_PrevBtn;

    [SerializeField]
    private XUIButton m_NextBtn;

    [SerializeField]
    private GameObject m_ItemPrefab;
    [SerializeField]
    private NGUIGrid m_Grid;
    [SerializeField]
    private NGUIDraggablePanel m_Panel;

    private List<ClanInfoItem> m_Items=new List<ClanInfoItem>();

    /// <summary>
    /// Time of the first entry on the shown page. It is 0 until a page arrives, and OnEnable resets
    /// it to 0 so that the first request starts from 0.
    /// </summary>
    long m_FirstTime=0;
    /// <summary>
    /// Time of the last entry on the shown page; prevDelegate sends it.
    /// </summary>
    long m_LastTime;

    // Use this for initialization
    void Start ()
    {
        m_PrevBtn.AddClickDelegate(prevDelegate);
        m_NextBtn.AddClickDelegate(nextDelegate);        
    }

    void OnEnable()
    {
        m_FirstTime=0;

        MenuObject.Instance.onRequestClanHistory+=onGetHistory;

        CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.GuildDynamicRequest(m_FirstTime,2));

        PanelManagerCtrl.ShowWait();
    }

    void OnDisable()
    {
        MenuObject.Instance.onRequestClanHistory-=onGetHistory;
    }

    /// <summary>
    /// Requests a page from the last shown entry's time with 2 as the second argument; nextDelegate
    /// sends the first entry's time with 1 instead.
    /// </summary>
    private void prevDelegate(GameObject obj)
    {
        CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.GuildDynamicRequest(m_LastTime,2));

        PanelManagerCtrl.ShowWait();
    }

    private void nextDelegate(GameObject obj)
    {
        CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.GuildDynamicRequest(m_FirstTime,1));

        PanelManagerCtrl.ShowWait();
    }

    private void onGetHistory(vectorGuildDynamicInfos infos)
    {
        PanelManagerCtrl.HideWait();

        // An empty reply keeps the current page and both cursors unchanged, so paging past the end
        // leaves the list as it is.
        if(infos.Count==0)
            return;

        foreach(ClanInfoItem item in m_Items)
        {
            // Destroy only takes effect at the end of the frame, so the item is detached first to
            // keep it out of the Reposition call below.
            item.transform.parent=null;
            Destroy(item.gameObject);
        }

        m_Items.Clear();

        m_FirstTime=0;

        int index=0;
        foreach(GuildDynamicInfo info in infos)
        {
            JSONObject js= JSONConvert.DeserializeObject(info.JsonData);

            // Only the first entry of the reply sets m_FirstTime. m_LastTime is overwritten for
            // each entry below, so it ends with the last entry's time.
            if(m_FirstTime==0)
                m_FirstTime=info.Time;

            // int.Parse throws if the type value is not an integer string.
            int stype=int.Parse(js["type"].ToString());

            StringBuilder strText=new StringBuilder();
            // Each type code picks a localization key, and JSON fields fill its format
            // placeholders in the order given. A code not listed here leaves the text empty, but
            // an item is still created for it.
            switch(stype)
            {
                case 0:
                    strText.AppendFormat(StringLoc.Loc("eGuildDynamic_Join"), js["who"]);
                    break;
                case 1:
                    strText.AppendFormat(StringLoc.Loc("eGuildDynamic_Exit"), js["who"]);
                    break;
                case 2:
                    strText.AppendFormat(StringLoc.Loc("eGuildDynamic_Fire"), js["who"],js["object"]);
                    break;
                case 3:
                    strText.AppendFormat(StringLoc.Loc("eGuildDynamic_JobChange"), js["who"],js["object"],GetJobName(js,"jobIndex"));
                    break;
                case 4:
                    strText.AppendFormat(StringLoc.Loc("eGuildDynamic_ResetPve"), js["who"],GetMapName(js, "mapId"));
                    break;
                case 5:
                    strText.AppendFormat(StringLoc.Loc("eGuildDynamic_CompletePve"), GetMapName(js, "mapId"));
                    break;
                case 6:
                    strText.AppendFormat(StringLoc.Loc("eGuildDynamic_OpenBoss"), js["who"]);
                    break;
                case 7:
                    strText.AppendFormat(StringLoc.Loc("eGuildDynamic_KillBoss"), js["who"],GetBossName(js,"bossId"));
                    break;
                case 8:
                    strText.AppendFormat(StringLoc.Loc("eGuildDynamic_AuctionGetItem"),js["who"] , GetItemName(js, "itemId"),js["cost"]);
                    break;
                case 9:
                    strText.AppendFormat(StringLoc.Loc("eGuildDynamic_DonationItem"), js["who"],js["count"], GetItemName(js, "itemId"), js["getSelf"], js["getGuild"]);
                    break;
                case 10:
                    strText.AppendFormat(StringLoc.Loc("eGuildDynamic_DonationMoney"), js["who"],js["money"], js["getSelf"], js["getGuild"]);
                    break;
                case 11:
                    strText.AppendFormat(StringLoc.Loc("eGuildDynamic_DonationGold"), js["who"],js["gold"], js["getSelf"], js["getGuild"]);
                    break;
                case 12:
                    strText.AppendFormat(StringLoc.Loc("eGuildDynamic_GuildLevelUp"), js["who"], js["level"]);
                    break;
                case 13:
                    strText.AppendFormat(StringLoc.Loc("eGuildDynamic_LeaderTransfe"), js["who"],js["object"]);
                    break;
            }

            GameObject obj=Instantiate(m_ItemPrefab) as GameObject;
            ClanInfoItem item=obj.GetComponent<ClanInfoItem>();
            obj.transform.parent=m_Grid.transform;
            obj.transform.localScale=Vector3.one;
            obj.transform.localPosition=Vector3.zero;
            obj.name=string.Format("Item{0:000}",index);
            obj.GetComponent<NGUIDragPanelContents>().draggablePanel = m_Panel;

            // Set receives the text, the entry time and the position index.
            item.Set(strText.ToString(),info.Time,index);
            m_Items.Add(item);

            index++;

            m_LastTime=info.Time;
        }

        m_Grid.Reposition();
        m_Panel.ResetPosition();
    }

    /// <summary>
    /// Returns the level name for the id stored under _PIndex. If the key is missing or the id is
    /// not in LevelData, the key string itself is returned, for example "mapId".
    /// </summary>
    private string GetMapName(JSONObject result, string _PIndex)
    {
        string mapName = _PIndex;
        if (result.ContainsKey(_PIndex))
        {
            int mapId = int.Parse(result[_PIndex].ToString());

            LogManager.Log_Error("GetMapNameMapId"+mapId);
            if (DataManager.Instance.LevelData.ContainsKey(mapId))
            {
                LevelData map = DataManager.Instance.LevelData[mapId];
                mapName = map.Name;
            }
        }
        return mapName;
    }

    /// <summary>
    /// Reads the id under _PIndex and returns the Name of that CardData entry, or the key string if
    /// the JSON lacks the key.
    /// </summary>
    private string GetBossName(JSONObject result, string _PIndex)
    {
        string bossName = _PIndex;
        if (result.ContainsKey(_PIndex))
        {
            int bossId = int.Parse(result[_PIndex].ToString());
            CardData boss = DataManager.Instance.CardData[bossId];
            bossName = boss.Name;
        }
        return bossName;
    }

    private string GetItemName(JSONObject result, string _PIndex)
    {
        string itemName = _PIndex;
        if (result.ContainsKey(_PIndex))
        {
            int itemId = int.Parse(result[_PIndex].ToString());

            if (DataManager.Instance.ItemData.ContainsKey(itemId))
            {
                UseItemData item = DataManager.Instance.ItemData[itemId];
                itemName = item.Name;
            }
        }
        return itemName;
    }

    /// <summary>
    /// Maps job ids 0 to 3 to localized role names; any other id, or a missing key, returns the key
    /// string. Id 3 uses tLeader, and Panel_ClanMember shows its dismiss button for MyJob 3.
    /// </summary>
    private string GetJobName(JSONObject result, string _PIndex)
    {
        string jobName = _PIndex;
        if (result.ContainsKey(_PIndex))
        {
            int jobId = int.Parse(result[_PIndex].ToString());
            if (jobId == 2)
            {
                jobName = StringLoc.Loc("tGuarder");
            }
            else if (jobId == 1)
            {
                jobName = StringLoc.Loc("tDemon");
            }
            else if (jobId == 0)
            {
                jobName = StringLoc.Loc("tGhost");
            }
            else if (jobId == 3)
            {
                jobName = StringLoc.Loc("tLeader");
            }
        }
        return jobName;
    }
}
