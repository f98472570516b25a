/*
 * Set records the card and fills the material slots from Needs. The advance button turns the same
 * needs into bank bag slots, sends the request and shows the wait screen. The
 * MenuObject.onAdvanceCard reply hides the wait, shows the success dialog and calls Set again with
 * the updated card.
 */
using System.Collections.Generic;
using UnityEngine;

// The card advance screen (DevilBlood_Panel): the card, the materials its next advance needs (DM.DevilBloodData) against what the
// bank bag holds, and the advance button; on success it shows the card before and after.
public class Panel_DevilBlood : MonoBehaviour
{
    [SerializeField]
    CardHolder m_Holder;
    [SerializeField]
    List<BagItem> m_Materials;
    [SerializeField]
    XUIButton m_AdvanceBtn;

    CardInfo m_CardInfo;

    void Start()
    {
        m_AdvanceBtn.AddClickDelegate(AdvanceDelegate);
        // The handler is removed in OnDestroy, so a destroyed panel no longer gets the reply.
        MenuObject.Instance.onAdvanceCard += On_AdvanceCard;
    }

    void OnDestroy()
    {
        MenuObject.Instance.onAdvanceCard -= On_AdvanceCard;
    }

    public void Set(CardInfo info)
    {
        m_CardInfo = info;
        m_Holder.Set(info);
        DevilBloodData data = DataManager.Instance.GetDevilBloodData(info, true);
        int i = 0;
        if (data != null)
        {
            // Materials beyond the slot count are not shown; the loop below hides every slot left
            // unused.
            foreach (KeyValuePair<int, int> need in Needs(data))
            {
                if (i < m_Materials.Count)
                {
                    NGUITools.SetActive(m_Materials[i].gameObject, true);
                    m_Materials[i++].Set(need.Key, need.Value);
                }
            }
        }
        for (; i < m_Materials.Count; i++)
            NGUITools.SetActive(m_Materials[i].gameObject, false);
        // Turning the button off only blocks the click; the material slots are still shown.
        m_AdvanceBtn.isEnabled = info.CardAugment;
    }

    /// <summary>
    /// Maps material ID to count, skipping any pair with a zero ID or a zero count; a repeated ID
    /// keeps its last count, so materials 1 and 3 both 501 with counts 2 and 5 give {501: 5}.
    /// </summary>
    static Dictionary<int, int> Needs(DevilBloodData data)
    {
        Dictionary<int, int> needs = new Dictionary<int, int>();
        int[] ids = { data.Evolvematerial1, data.Evolvematerial2, data.Evolvematerial3, data.Evolvematerial4, data.Evolvematerial5 };
        int[] nums = { data.Num1, data.Num2, data.Num3, data.Num4, data.Num5 };
        for (int i = 0; i < ids.Length; i++)
        {
            if (ids[i] != 0 && nums[i] != 0)
                needs[ids[i]] = nums[i];
        }
        return needs;
    }

    void AdvanceDelegate(GameObject obj)
    {
        vectorInt slots = new vectorInt();
        foreach (KeyValuePair<int, int> need in Needs(DataManager.Instance.GetDevilBloodData(m_CardInfo, true)))
        {
            // The keys of Get's result for each material ID and count are taken as slots; the
            // slots of every material go into one list sent with the card's bag ID and slot.
            foreach (int slot in PlayerInfomation.Instance.BankBagData.Get(need.Key, need.Value).Keys)
                slots.Add(slot);
        }
        CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.AdvanceCard((byte)m_CardInfo.BagID, (uint)m_CardInfo.bagSlot, slots));
        PanelManagerCtrl.ShowWait();
    }

    void On_AdvanceCard()
    {
        PanelManagerCtrl.HideWait();
        // The updated card is read from the same slot, in the bag when the old card's BagID is Bag
        // and in the deck otherwise.
        CardInfo newInfo = m_CardInfo.BagID == (int)GameEnum.RowLabel.Bag
            ? PlayerInfomation.Instance.BagData[m_CardInfo.bagSlot]
            : PlayerInfomation.Instance.DeckData[m_CardInfo.bagSlot];
        PanelManagerCtrl.ShowDialog("CardDevilBloodSuccess_Dlg");
        // m_CardInfo still holds the card from before the advance, so the dialog gets both
        // versions before Set replaces it.
        PanelManagerCtrl.GetDialogComponent<Panel_CardDevilBloodSuccess>("CardDevilBloodSuccess_Dlg").Set(m_CardInfo, newInfo);
        Set(newInfo);
    }
}
