/*
 * Button for a card or item ID. A click opens the card search dialog when the ID has an entry in
 * SearchmaterailFindCardData, and otherwise opens an item tips dialog at this object's position.
 * Both Set overloads store the ID and parent object that the click handler uses.
 */
using UnityEngine;

public class SmFindCardItem : MonoBehaviour
{
    [SerializeField]
    private XUIButton m_IntoMap;

    private int m_ID;

    private GameObject m_ParentObj;

    // Use this for initialization
    void Start()
    {
        if (m_IntoMap != null)
            m_IntoMap.AddClickDelegate(IntoMapDelegate);
    }
    /// <summary>
    /// 设置数据
    /// </summary>
    public void Set(CardInfo pCardInfo,GameObject pParentObj)
    {
        m_ParentObj = pParentObj;
        m_ID = pCardInfo.ID;
        // An ID with search data leaves the object's active state untouched; any other ID hides
        // the object.
        if (DataManager.Instance.SearchmaterailFindCardData.ContainsKey(pCardInfo.ID))
        {
            return;
        }
        NGUITools.SetActive(this.gameObject, false);
    }
    /// <summary>
    /// 设置数据
    /// </summary>
    public void Set(int pID, GameObject pParentObj,bool flag)
    {
        m_ParentObj = pParentObj;
        m_ID = pID;
        // Here an ID without search data sets the object active or inactive by flag, instead of
        // always hiding it.
        if (DataManager.Instance.SearchmaterailFindCardData.ContainsKey(m_ID))
        {
            return;
        }
        NGUITools.SetActive(this.gameObject, flag);
    }
    void IntoMapDelegate(GameObject gObj)
    {
        if (DataManager.Instance.SearchmaterailFindCardData.ContainsKey(m_ID))
        {
            PanelManagerCtrl.ShowDialog("SearchCard_Dlg");
            PanelManagerCtrl.GetDialogComponent<Panel_SearchCard>("SearchCard_Dlg").Set(m_ID,m_ParentObj);
            return;
        }
        else
        {
            TipDelegate(m_ID);
        }
    }
    /// <summary>
    /// 点击独立显示道具来
    /// </summary>
    /// <param name="tID"></param>
    void TipDelegate(int tID)
    {
        PanelManagerCtrl.ShowDialog("ItemTips_Dlg");
        PanelManagerCtrl.GetDialogComponent<Panel_ItemTips>("ItemTips_Dlg").Set(tID);
        // Both calls fetch the same dialog component, so the tip is placed at this button's world
        // position after its data is set.
        PanelManagerCtrl.GetDialogComponent<Panel_ItemTips>("ItemTips_Dlg").SetPosition(this.gameObject.transform.position);
    }
}
