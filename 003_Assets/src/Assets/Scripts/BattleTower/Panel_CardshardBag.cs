/*
 * Fills a grid with one bag entry for each card-shard item the player holds, then lays the grid
 * out. Start points the top bar's back action at the card home panel and builds the entries. A
 * bank-bag entry is skipped when its id is missing from the item table or its item type is neither
 * of the two card-shard types.
 */
using UnityEngine;

public class Panel_CardshardBag : MonoBehaviour {

    [SerializeField]
    NGUIDraggablePanel  m_DragPanel;
    [SerializeField]
    NGUIGrid            m_Grid;
    [SerializeField]
    BagItem             m_PrefabItem;

    void    Start()
    {
        Panel_TopUI.Instance.SetBackPanel("CardHome_Panel");
        Init();
    }

    void    Init()
    {
        CreateItem();
    }

    void    CreateItem()
    {
        foreach (var item in PlayerInfomation.Instance.BankBagData.BagData)
        {
            int id = item.Key;
            BankItem info = item.Value;
            if (!DataManager.Instance.ItemData.ContainsKey(id))
            {
                continue;
            }
            int type = DataManager.Instance.ItemData[id].ItemType;
            if (type != GameEnum.CardShardType && type != GameEnum.CardShardType01)
            {
                continue;
            }
            GameObject itemObj = NGUITools.AddChild(m_Grid.gameObject, m_PrefabItem.gameObject);
            BagItem bagItem = itemObj.GetComponent<BagItem>();
            // The count shown comes from BankBagData.GetNum for this id.
            bagItem.Set(id, PlayerInfomation.Instance.BankBagData.GetNum(id));
            bagItem.GetComponent<XUIButton>().AddClickDelegate(BagItemDelegate);

            SmFindCardItem findCardItem = bagItem.GetComponent<SmFindCardItem>();
            if ( findCardItem != null )
            {
                findCardItem.Set(id,this.gameObject, true);
            }
        }
        // Reposition runs once, after every child has been added, so the grid lays them all out in
        // a single pass.
        m_Grid.Reposition();
    }

    void    BagItemDelegate(GameObject gObj)
    {
        
    }
}
