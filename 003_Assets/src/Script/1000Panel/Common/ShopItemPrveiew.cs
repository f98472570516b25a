/*
 * On click, opens the summon preview panel for the sibling StoreItem's shop entry, but only when
 * that entry's ID has card bag detail data.
 */
using UnityEngine;

public class ShopItemPrveiew : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
    }
    public void OnClick()
    {
        StoreItem pStoreItem = this.GetComponent<StoreItem>();
        if (DataManager.Instance.CardBagDetailData.ContainsKey(pStoreItem.GetSShopItemInfo().ID) == false)
        {
            return;
        }
         PanelManagerCtrl.BringIn("SummonPreviews_Panel", SwitchType.Fade);
         PanelManagerCtrl.GetPanelComponent<Panel_SummonPreviews>("SummonPreviews_Panel").Set(pStoreItem.GetSShopItemInfo());
    }
}
