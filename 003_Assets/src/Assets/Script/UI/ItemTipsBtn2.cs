/*
 * Opens a detail dialog for an item when this object is clicked. Card IDs go to the card detail
 * dialog, and any other ID goes to the item tips dialog placed at this object's position.
 */
using UnityEngine;

public class ItemTipsBtn2 : MonoBehaviour {
    private EquipMatirialItem m_bagItem;
	[SerializeField]
	private int BagID;

	// Use this for initialization
	void Start () {
        m_bagItem = this.gameObject.GetComponent<EquipMatirialItem>();
	}
	
    private void SetPosition()
    {
    }
	
	
    /// <summary>
    /// The ID comes from a sibling EquipMatirialItem and falls back to the serialized BagID when
    /// that component is missing or gives 0. An ID of 0 from both sources means there is nothing to
    /// show.
    /// </summary>
    private void OnClick()
    {
        SetPosition();
        int id = 0;
        if (m_bagItem != null)
        {
           id = m_bagItem.m_ItemID;
        }

        if (id == 0)
        {
            id = BagID;
        }

        if (id == 0)
        {
            return;
        }

        // Whether the ID is in DataManager's CardData decides which dialog opens.
        if (DataManager.Instance.CardData.ContainsKey(id))
        {
            PanelManagerCtrl.ShowDialog("CardDetail_Dlg");
            PanelManagerCtrl.GetDialogComponent<Panel_CardDetail>("CardDetail_Dlg").Set(new CardInfo(id, false));
        }
        else
        {
            PanelManagerCtrl.ShowDialog("ItemTips_Dlg");
            PanelManagerCtrl.GetDialogComponent<Panel_ItemTips>("ItemTips_Dlg").Set(id);
            PanelManagerCtrl.GetDialogComponent<Panel_ItemTips>("ItemTips_Dlg").SetPosition(this.gameObject.transform.position);
        }
    }
}
