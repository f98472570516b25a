/*
 * Builds the reward icons shown under a mail. SetObjectItem first destroys the previous icons,
 * then creates one grid child for each recognized reward, choosing a card, equipment or bag item
 * look from the DataManager tables. It adds a bag item for each nonzero field such as gold or
 * crystal. Every created object is tracked in list so that RemoveAll can clear them before the
 * next mail.
 */
using UnityEngine;
using System.Collections.Generic;

public class MailObjectItem : MonoBehaviour 
{
    [SerializeField]
    NGUIPanel m_DragPanel;
    [SerializeField]
    NGUIGrid m_Grid;

    [SerializeField]
    GameObject m_BagItemPrefab;

    public List<GameObject> list = new List<GameObject>();

	// Use this for initialization
	void Start () {
	
	}

    void OnDestroy()
    {
    }
    #region 方法

    /// <summary>
    /// Reposition lays the children out, and the grid is then placed at the fixed local position
    /// (-700, -90, 0) whatever the count.
    /// </summary>
    void SetGridPosition(int num)
    {
        m_Grid.GetComponent<NGUIGrid>().Reposition();
        int size =  num - 1;
        if (size >= 5)
        {
            size = 5;
        }
        float WitdhSize = -300f * size / 2;
        m_Grid.transform.localPosition = new Vector3(-700, -90f, 0);
    }

    /// <summary>
    /// Clones the bag item prefab under the grid and names it by zero-padded ID, so 42 becomes
    /// "Item042".
    /// </summary>
    void CreateBagItem(int id, int val)
    {
        GameObject clone = Instantiate(m_BagItemPrefab) as GameObject;
        BagItem m_BagItem = clone.GetComponent<BagItem>();
        clone.transform.parent = m_Grid.transform;
        clone.transform.localScale = Vector3.one;
        clone.transform.localPosition = Vector3.zero;
        clone.name = string.Format("Item{0:000}", id);
        m_BagItem.Set(id, val);


        list.Add(clone);
    }
    /// <summary>
    /// Equipment and card icons are prefab clones linked to the drag panel, given a BoxCollider so
    /// they take input, stripped of their own NGUIPanel and scaled down to 0.3.
    /// </summary>
    void CreateEquipItem(int id)
    {
        GameObject clone = Instantiate(ResourceManager.Instance.EquipPrefab) as GameObject;
        clone.transform.parent = m_Grid.transform;
        clone.AddComponent("NGUIDragPanelContents");

        XUIButton m_btn = clone.AddComponent<XUIButton>();

        BoxCollider mCol = clone.AddComponent<BoxCollider>();
        mCol.size = new Vector3(800, 1000, -6);
        clone.GetComponent<NGUIDragPanelContents>().draggablePanel = m_DragPanel.GetComponent<NGUIDraggablePanel>();
        Destroy(clone.GetComponent<NGUIPanel>());

        clone.transform.localPosition = new Vector3(0, -93, 0);
        clone.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
        clone.transform.localRotation = Quaternion.identity;
        EquipItem m_EquipItem = clone.GetComponent<EquipItem>();

        m_EquipItem.Set(new EquipmentInfo(id));
        list.Add(clone);
    }

    void CreateCardItem(int id)
    {
        GameObject clone = Instantiate(ResourceManager.Instance.CardPrefab) as GameObject;
        clone.transform.parent = m_Grid.transform;
        clone.AddComponent("NGUIDragPanelContents");

        XUIButton m_btn = clone.AddComponent<XUIButton>();

        BoxCollider mCol = clone.AddComponent<BoxCollider>();
        mCol.size = new Vector3(800, 1000, -6);
        clone.GetComponent<NGUIDragPanelContents>().draggablePanel = m_DragPanel.GetComponent<NGUIDraggablePanel>();
        Destroy(clone.GetComponent<NGUIPanel>());

        clone.transform.localPosition = new Vector3(0, -93, 0);
        clone.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
        clone.transform.localRotation = Quaternion.identity;

        CardItem m_CardItem = clone.GetComponent<CardItem>();

        m_CardItem.Set(new CardInfo(id, 1), true);
        list.Add(clone);
    }
    
    void OnCardClick(GameObject tObject)
    {
        CardItem tCardItem = tObject.GetComponent<CardItem>();
        PanelManagerCtrl.ShowDialog("CardDetail_Dlg");
        PanelManagerCtrl.GetDialogComponent<Panel_CardDetail>("CardDetail_Dlg").Set(tCardItem.Info);
    }
    #endregion

    #region MyRegion
    public void UpdateObjectItem(SMailInfo mail)
    {
        SetObjectItem(mail);
    }

    /// <summary>
    /// Walks the list backwards so that removing entries never skips one. Each object is unparented
    /// first because Destroy only takes effect at the end of the frame, and otherwise the grid
    /// would still hold it when it repositions.
    /// </summary>
    public void RemoveAll()
    {
        m_DragPanel.GetComponent<NGUIDraggablePanel>().ResetPosition();
        for (int i = list.Count - 1; i >= 0; i--)
        {
            GameObject Item = list[i];
            Item.transform.parent = null;
            Destroy(Item);
            list.Remove(Item);
        }
    }

    /// <summary>
    /// 设置奖励实例
    /// </summary>
    /// <param name="mail"></param>
    public void SetObjectItem(SMailInfo mail)
    {
        RemoveAll();

        int size = 0;
        //奖励实例
        for (int i = 0; i < mail.itemVec.Count; i++)
        {
            // The order of checks matters: an ID found in CardData is shown as a card even if
            // other tables have it too. ItemData entries of type SplitEquipment are shown as
            // equipment. IDs 99999 to 100008 are accepted as bag items without any table entry.
            SItemInfo tmpData = (mail.itemVec[i] as SItemInfo);
            if (DataManager.Instance.CardData.ContainsKey(tmpData.ID))
            {
                CreateCardItem(tmpData.ID);
            }
            else if (DataManager.Instance.EquipmentData.ContainsKey(tmpData.ID))
            {
                CreateEquipItem(tmpData.ID);
            }
            else if (DataManager.Instance.ItemData.ContainsKey(tmpData.ID) && DataManager.Instance.ItemData[tmpData.ID].ItemType == GameEnum.SplitEquipment)
            {
                CreateEquipItem(tmpData.ID);
            }
            else if (DataManager.Instance.ItemData.ContainsKey(tmpData.ID))
            {
                CreateBagItem(tmpData.ID, tmpData.count);
            }
            else if (tmpData.ID > 99998 && tmpData.ID < 100009)
            {
                CreateBagItem(tmpData.ID, tmpData.count);
            }
            // size counts every entry, including ones that no branch recognized.
            size++;
        }

        //奖励 金币元宝体力
        if (mail.gold != 0)
        {
            // Each nonzero field becomes a bag item with its own fixed ID, so a gold value of 500
            // gives bag item 100000 showing 500.
            size++;
            CreateBagItem(100000, mail.gold);
        }
        if (mail.coin != 0)
        {
            size++;
            CreateBagItem(99999, mail.coin);
        }
        if (mail.crystal != 0)
        {
            size++;
            CreateBagItem(100002, mail.crystal);
        }
        if (mail.Popularity != 0)
        {
            size++;
            CreateBagItem(100001, mail.Popularity);
        }

        if (mail.energy != 0)
        {
            size++;
            CreateBagItem(30002, mail.energy);
        }
        SetGridPosition(size);

    }
   
    #endregion
}
