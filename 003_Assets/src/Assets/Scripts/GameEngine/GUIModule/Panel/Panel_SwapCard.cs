/*
 * Shows deck slots 0 to m_Items.Count - 1 from DeckData. Clicking a filled one asks the server to
 * swap it with the bag slot passed to Set, then closes the dialog, as Cancel also does.
 */
using System.Collections.Generic;
using UnityEngine;

// The swap dialog (SwapCard_Dlg) for a full deck: the four deck cards; the one clicked changes places with the bag card.
public class Panel_SwapCard : MonoBehaviour
{
    [SerializeField]
    XUIButton m_CancelButton;
    [SerializeField]
    List<CardHolder> m_Items;

    int m_BagSlot;

    void Start()
    {
        m_CancelButton.AddClickDelegate(CancelDelegate);
    }

    public void Set(int bagSlot)
    {
        m_BagSlot = bagSlot;
        for (int i = 0; i < m_Items.Count; i++)
        {
            CardInfo info;
            if (PlayerInfomation.Instance.DeckData.TryGetValue(i, out info))
            {
                m_Items[i].Set(info);
                // Only filled slots get the click delegate, so an empty deck slot does nothing
                // when clicked.
                m_Items[i].GetComponent<XUIButton>().AddClickDelegate(ItemClickDelegate);
            }
        }
    }

    void ItemClickDelegate(GameObject obj)
    {
        // The item's index is the deck slot, because Set filled item i from DeckData key i.
        int deckSlot = m_Items.FindIndex(x => x.gameObject == obj);
        CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.SwapItem(
            (int)GameEnum.RowLabel.Bag, (uint)m_BagSlot, (int)GameEnum.RowLabel.Deck, (uint)deckSlot));
        PanelManagerCtrl.DestroyDialog("SwapCard_Dlg");
    }

    void CancelDelegate(GameObject obj)
    {
        PanelManagerCtrl.DestroyDialog("SwapCard_Dlg");
    }
}
