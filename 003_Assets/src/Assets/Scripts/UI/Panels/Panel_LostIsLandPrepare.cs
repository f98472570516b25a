/*
 * Set fills the opponent slots from the server's card list and runs the automatic choice, which
 * the Auto button also runs. The choice is sent to the server and shown. Start Battle shows the
 * wait panel, and the battle panel comes in on MenuObject's onCombatStart event, subscribed in
 * Start and removed in OnDestroy. Quit tells the server and returns to the island home panel.
 */
using System.Collections.Generic;
using UnityEngine;

// The Lost Island battle preparation (LostIslandPrepare_Panel), as Panel_PVPPrepare prepares an arena fight: the opponent's cards,
// the player's attack cards (chosen automatically, the highest of those valid on the island), start and quit.
public class Panel_LostIsLandPrepare : MonoBehaviour
{
    [SerializeField]
    List<CardHolder> m_OppSlots;
    [SerializeField]
    List<CardHolder> m_MySlots;
    [SerializeField]
    XUIButton m_AutoBtn;
    [SerializeField]
    XUIButton m_StartBtn;
    [SerializeField]
    XUIButton m_QuitBtn;

    void Start()
    {
        m_AutoBtn.AddClickDelegate(AutoChooseDelegate);
        m_StartBtn.AddClickDelegate(StartBattleDelegate);
        m_QuitBtn.AddClickDelegate(QuitDelegate);
        MenuObject.Instance.onCombatStart += On_CombatStart;
    }

    void OnDestroy()
    {
        MenuObject.Instance.onCombatStart -= On_CombatStart;
    }

    public void Set(vectorItemInfos cardVec)
    {
        for (int i = 0; i < m_OppSlots.Count; i++)
        {
            // Opponent slots beyond the list are blanked, and cards beyond the slot count are not
            // shown.
            if (i < cardVec.Count)
                m_OppSlots[i].Set(new CardInfo((SItemInfo)cardVec[i], 0));
            else
                m_OppSlots[i].MakeEmpty();
        }
        AutoChooseDelegate(null);
    }

    void AutoChooseDelegate(GameObject obj)
    {
        List<CardInfo> orderList = new List<CardInfo>(PlayerInfomation.Instance.DeckData.Values);
        orderList.AddRange(PlayerInfomation.Instance.BagData.Values);
        // Sorting comes before filtering, and FindAll keeps that order. The key EvolveLevel * 1000
        // + Level puts evolve 2 level 15 (2015) ahead of evolve 1 level 60 (1060); equal keys go
        // by ascending ID.
        orderList.Sort(new CardCompareLevelAll(true));
        List<CardInfo> list = orderList.FindAll(c => c.LostIslandValid && GameEnum.IsBattleCard(c));
        // Only the first four survive, so these are the strongest valid battle cards.
        if (list.Count > 4)
            list.RemoveRange(4, list.Count - 4);

        vectorPvPAttackCard cards = new vectorPvPAttackCard();
        foreach (CardInfo c in list)
        {
            SPvPAttackCard att = new SPvPAttackCard();
            // Each card is named to the server by its bag and slot, not by its ID.
            att.bagID = (byte)c.BagID;
            att.slot = (uint)c.bagSlot;
            cards.Add(att);
        }
        CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.SetIslandAttackCard(cards));
        // The slots show exactly the list that was sent; with fewer than four valid cards, the
        // rest are blanked.
        for (int i = 0; i < m_MySlots.Count; i++)
        {
            if (i < list.Count)
                m_MySlots[i].Set(list[i]);
            else
                m_MySlots[i].MakeEmpty();
        }
    }

    void StartBattleDelegate(GameObject obj)
    {
        PanelManagerCtrl.ShowWait();
        CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.StartIslandGame());
    }

    void QuitDelegate(GameObject obj)
    {
        CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.QuitIslandGame());
        PanelManagerCtrl.BringIn("HomeLostIsland_Panel", SwitchType.Fade);
    }

    void On_CombatStart(int mapID)
    {
        PanelManagerCtrl.BringIn("Ingame_Panel", SwitchType.Fade);
        Panel_TopUI.Instance.Hide(0.5f);
    }
}
