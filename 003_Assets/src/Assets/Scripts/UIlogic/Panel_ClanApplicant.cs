/*
 * Builds a scrollable list of clan applicants. Init destroys any rows it made before, then creates
 * one row from the prefab for each entry in the clan's ApplicantList and lays the rows out in the
 * grid. Init runs on Start and again whenever MenuObject raises onClanApplicant, until OnDestroy
 * unsubscribes.
 */
using UnityEngine;
using System.Collections.Generic;

public class Panel_ClanApplicant : MonoBehaviour
{
    [SerializeField] private GameObject m_ItemPrefab;
    [SerializeField] private NGUIGrid m_Grid;
    [SerializeField] private NGUIDraggablePanel m_Panel;

    private List<ClanApplicantItem> m_Items = new List<ClanApplicantItem>();
	void Start ()
    {
        Init();
        MenuObject.Instance.onClanApplicant += Init;
	}

    void OnDestroy()
    {
        MenuObject.Instance.onClanApplicant -= Init;
    }
    public void Init()
    {
        foreach (var item in m_Items)
        {
            // Detaching before Destroy keeps the old row out of the grid's Reposition, because
            // Unity removes destroyed objects only at the end of the frame.
            item.transform.parent = null;
            Destroy(item.gameObject);
        }
        m_Items.Clear();

        int n = 0;
        foreach (var kv in PlayerInfomation.Instance.Clan.ApplicantList)
        {
            GameObject gameObj = Instantiate(m_ItemPrefab) as GameObject;
            ClanApplicantItem tItem = gameObj.GetComponent<ClanApplicantItem>();

            gameObj.transform.parent = m_Grid.transform;
            gameObj.transform.localScale = Vector3.one;
            gameObj.transform.localPosition = Vector3.zero;
            gameObj.name = string.Format("Item{0:000}", n);
            gameObj.GetComponent<NGUIDragPanelContents>().draggablePanel = m_Panel;
            tItem.Set(kv.Value);
            tItem.SetFrame(n);
            m_Items.Add(tItem);
            n++;
        }
        m_Grid.Reposition();
    }
}
