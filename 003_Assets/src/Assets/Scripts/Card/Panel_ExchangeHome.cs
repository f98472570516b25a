/*
 * Runs a card-exchange screen: the player picks bag cards of one rarity in a selection dialog, the
 * picks fill the deck slots, and the exchange button sends their bag slots to the server. Start
 * subscribes to MenuObject events and OnDestroy removes them. A server result opens a compound
 * dialog, and its OnFinised callback restores this panel and empties the slots. The energy-stone
 * counter is redrawn on start, on energy updates and after each exchange.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Panel_ExchangeHome : MonoBehaviour
{
    [SerializeField]
    BagItem m_bagItem;

    [SerializeField]
    NGUILabel m_Num;

    [SerializeField]
    List<CardHolder> m_DeckItems;
    [SerializeField]
    XUIButton m_ChooseCard;

    [SerializeField]
    XUIButton m_Exchange;

    vectorInt m_SellSlot = new vectorInt();

    int SelectRarity = 3;

    void Start()
    {
        Panel_TopUI.Instance.SetBackPanel("CardHome_Panel");
        // Exchange starts disabled and is only enabled by OnSelectExchangeDelegate after a full
        // selection.
        m_Exchange.isEnabled = false;
        m_ChooseCard.AddClickDelegate(ChooseCardDelegate);
        m_Exchange.AddClickDelegate(ExchangeDelegate);
        MenuObject.Instance.onExchangeSuperRareCardResult += onExchangeSuperRareCardResult;
        MenuObject.Instance.onUpdateEnergy += onUpdateEnergy;
        m_bagItem.Set(100005, 0);
        UpdateItem();
    }

    void OnDestroy()
    {
        MenuObject.Instance.onExchangeSuperRareCardResult -= onExchangeSuperRareCardResult;
        MenuObject.Instance.onUpdateEnergy -= onUpdateEnergy;
    }

    void onUpdateEnergy()
    {
        UpdateItem();
    }

    void onExchangeSuperRareCardResult(int ID)
    {       
        // Hides the panel by moving it 3000 units down rather than disabling it; OnFinised moves
        // it back to zero.
        PanelManagerCtrl.GetPanelComponent<Panel_ExchangeHome>("ExchangeCard_Panel").transform.localPosition = Vector3.down * 3000f;
        Panel_TopUI.Instance.Hide(0f);

        PanelManagerCtrl.ShowDialog("EquipmentCompound_Dlg");

        var card = new CardInfo(ID);
        PanelManagerCtrl.GetDialogComponent<Panel_EquipmentCompound>("EquipmentCompound_Dlg").SetCard(card.ID, OnFinised);
    }

    /// <summary>
    /// Shows current/max energy stones, with current in green once it reaches the max and red
    /// otherwise; for example, 4 of 5 shows the 4 in red.
    /// </summary>
    void UpdateItem()
    {
        int maxECost = GameEnum.MaxEnergyStone;
        int curECost = PlayerInfomation.Instance.energyStone;

        if (curECost >= maxECost)
        {
            m_Num.text = string.Format("{0}/{1}", "[00ff00]" + curECost + "[-]", maxECost);
        }
        else
        {
            m_Num.text = string.Format("{0}/{1}", "[ff0000]" + curECost + "[-]", maxECost);
        }
    }

    void OnFinised()
    {
        PanelManagerCtrl.GetPanelComponent<Panel_ExchangeHome>("ExchangeCard_Panel").transform.localPosition = Vector3.zero;
        Panel_TopUI.Instance.Show(0f);

  
        // Empties every slot so the spent cards no longer appear and a new selection is required.
        for (int i = 0; i < m_DeckItems.Count; i++)
        {
            m_DeckItems[i].MakeEmpty();
        }

        m_Exchange.isEnabled = false;

        UpdateItem();
    }

    void ChooseCardDelegate(GameObject tObj)
    {
        // Keeps only battle cards that have a CardData entry whose Rarity equals SelectRarity;
        // checking ContainsKey first avoids a failed lookup on the indexer.
        List<CardInfo> tList = new List<CardInfo>(PlayerInfomation.Instance.BagData.Values);
        List<CardInfo> rList2 = new List<CardInfo>();

        for (int i = 0; i < tList.Count; i++)
        {
            if (GameEnum.IsBattleCard(tList[i]) && DataManager.Instance.CardData.ContainsKey(tList[i].ID) && DataManager.Instance.CardData[tList[i].ID].Rarity == SelectRarity)
            {
                    rList2.Add(tList[i]);
            }
        }
        PanelManagerCtrl.ShowDialog("CardSelect_Dlg");
        PanelManagerCtrl.GetDialogComponent<Panel_CardSelect>("CardSelect_Dlg").Init(rList2, 5, StringLoc.Loc("tSelectChoose"), StringLoc.Loc("tSelecttoExchange"), new CardCompareLevel(false), OnSelectExchangeDelegate, false);

        this.transform.localPosition = Vector3.down * 3000f;
        Panel_TopUI.Instance.Hide(0f);
    }
    void OnSelectExchangeDelegate(List<CardInfo> cardlist)
    {
        // A null list means the dialog was cancelled, so the panel is restored and the current
        // slots are left as they were.
        if (cardlist == null)
        {
            this.transform.localPosition = Vector3.zero;
            Panel_TopUI.Instance.Show(0f);

            PanelManagerCtrl.DestroyDialog("CardSelect_Dlg");
            return;
        }

        this.transform.localPosition = Vector3.zero;
        Panel_TopUI.Instance.Show(0f);

        PanelManagerCtrl.DestroyDialog("CardSelect_Dlg");

        // Old slots are cleared before the new picks are written, so a shorter selection leaves no
        // stale cards behind.
        m_SellSlot.Clear();

        foreach (CardInfo c in cardlist)
        {
            m_SellSlot.Add(c.bagSlot);
        }

        for (int i = 0; i < m_DeckItems.Count; i++)
        {
            m_DeckItems[i].MakeEmpty();
        }

        int i2;
        // Picks beyond the number of deck slots are ignored.
        for (i2 = 0; i2 < m_SellSlot.Count; i2++)
        {
            if (m_DeckItems.Count > i2)
            {
                m_DeckItems[i2].Set(PlayerInfomation.Instance.BagData[(int)m_SellSlot[i2]]);
            }
        }

        int maxECost = GameEnum.MaxEnergyStone;
        int curECost = PlayerInfomation.Instance.energyStone;

        // Enabled only when the picks exactly fill the slots and stones are at the max; m_SellSlot
        // is then cleared because ExchangeDelegate rereads the slots from the deck items.
        m_Exchange.isEnabled = m_SellSlot.Count == m_DeckItems.Count && curECost >= maxECost;
        m_SellSlot.Clear();
    }

    void ExchangeDelegate(GameObject tObj)
    {
        vectorInt tSellSlot = new vectorInt();

        for (int i = 0; i < m_DeckItems.Count; i++)
        {
            if (m_DeckItems[i].Card != null)
            {
                tSellSlot.Add(m_DeckItems[i].Card.Info.bagSlot);
            }
        }

        // With fewer than five filled slots, an error popup is shown and nothing is sent.
        if (tSellSlot.Count < 5)
        {
            PanelManagerCtrl.ShowPopup("Error", null);
            return;
        }

        PanelManagerCtrl.ShowWait();

        // The reply is handled by onExchangeSuperRareCardResult, which receives the new card's ID.
        CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.ExchangeSuperRareCard(tSellSlot));
    }
}
