/*
 * Shows a guild PvE damage leaderboard for one selected map. Set sends a rankings request and
 * shows a wait indicator. The reply arrives through an event that is subscribed only while the
 * panel is enabled. The reply handler sorts the entries and reuses, creates or destroys rows so
 * the row count matches the entry count. Closing the panel or quitting the clan destroys the
 * dialog by this object's name.
 */
using UnityEngine;
using System.Collections.Generic;

public class Panel_ClanBossranking : MonoBehaviour
{  
    [SerializeField]
    private XUIButton m_Close;
    [SerializeField]
    private NGUIGrid m_Grid;
    [SerializeField]
    private NGUIDraggablePanel m_DragPanel;
    [SerializeField]
    private GameObject m_ItemPrefab;

    /// <summary>
    /// Map id sent with the rankings request.
    /// </summary>
    private int m_SelectID;
    /// <summary>
    /// Rows in display order; index n shows rank n+1.
    /// </summary>
    private List<ClanRankItem> m_Items = new List<ClanRankItem>();
    void Start()
    {
        m_Close.AddClickDelegate(CloseDelegate);
    }
    void OnEnable()
    {
        // Paired with the removals in OnDisable, so a disabled panel receives no replies.
        MenuObject.Instance.onClanPveLeaderBoardRequestOk += On_RequestOK;
        MenuObject.Instance.onClanQuit += On_ClanQuit;
    }
    void OnDisable()
    {
        MenuObject.Instance.onClanPveLeaderBoardRequestOk -= On_RequestOK;
        MenuObject.Instance.onClanQuit -= On_ClanQuit;
    }
    public void Set(int tSelectId)
    {
        m_SelectID = tSelectId;
        LogManager.Log_Debug("m_SelectID" + m_SelectID);
        CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.GuildPveRankings_request(m_SelectID));
        PanelManagerCtrl.ShowWait();
    }

    void On_RequestOK(int PveMapId, vectorGuildPveRankings Rankings)
    {
        List<GuildPveRankings> tList = new List<GuildPveRankings>();
        foreach (GuildPveRankings item in Rankings)
        {
            tList.Add(item);
        }
        // Highest damage first; equal damage is ordered by name.
        tList.Sort(SortDamage);

        int n = 0;
        foreach (var tTF in tList)
        {
            ClanRankItem tItem = null;

            // Existing rows are reused before new ones are instantiated; for example, 3 rows and 5
            // entries reuses 3 rows and creates 2.
            if (n < m_Items.Count)
                tItem = m_Items[n];
            else
            {
                GameObject gameObj = Instantiate(m_ItemPrefab) as GameObject;
                tItem = gameObj.GetComponent<ClanRankItem>();

                gameObj.transform.parent = m_Grid.transform;
                gameObj.transform.localScale = Vector3.one;
                gameObj.transform.localPosition = Vector3.zero;
                gameObj.name = string.Format("Item{0:000}", n);
                gameObj.GetComponent<NGUIDragPanelContents>().draggablePanel = m_DragPanel;
                m_Items.Add(tItem);
            }

            tItem.Set(tTF, n + 1);
            n++;
        }

        // Removes surplus rows, such as rows 3 and 4 when 5 rows show 3 entries; n stays fixed
        // because RemoveAt shifts the list.
        while (n < m_Items.Count)
        {
            Destroy(m_Items[n].gameObject);
            m_Items.RemoveAt(n);
        }

        // The grid is laid out again after rows are added or removed.
        m_Grid.Reposition();
    }

    void CloseDelegate(GameObject obj)
    {
        PanelManagerCtrl.DestroyDialog(gameObject.name);
    }
    void On_ClanQuit()
    {
        PanelManagerCtrl.DestroyDialog(gameObject.name);
    }
    /// <summary>
    /// A negative result puts a before b, so larger damage sorts earlier.
    /// </summary>
    int SortDamage(GuildPveRankings a, GuildPveRankings b)
    {
        if (a.Damage > b.Damage)
            return -1;
        if (a.Damage == b.Damage)
            return a.Name.CompareTo(b.Name);
        if (a.Damage < b.Damage)
            return 1;
        return 0;
    }
}
