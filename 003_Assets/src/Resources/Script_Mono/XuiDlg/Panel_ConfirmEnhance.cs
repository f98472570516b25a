/*
 * Lets the player choose how many of one item to feed a card to raise its HP, attack or defence.
 * Set reads the owned count and the remaining raise allowance. The plus and minus buttons keep
 * m_Current within both limits, and OK sends a use request that draws that many from the bank bag.
 */
using System.Collections.Generic;
using UnityEngine;
using msg;

public class Panel_ConfirmEnhance : MonoBehaviour {

    [SerializeField]
    XUIButton m_OkButton;

    [SerializeField]
    XUIButton m_CancelButton;

    [SerializeField]
    XUIButton m_AddButton;

    [SerializeField]
    XUIButton m_MinusButton;

    [SerializeField]
    NGUILabel m_CurrentNumText;

    [SerializeField]
    NGUILabel m_CurrentUseInfo;
    [SerializeField]
    NGUILabel m_MaxUseInfo;
    [SerializeField]
    BagItem m_Item;

    int m_Current;
    CardInfo m_Card;
    int m_MaxNum;
    /// <summary>
    /// Remaining raise allowed for the chosen stat, floored at 0.
    /// </summary>
    int m_MaxAddPro;

    /// <summary>
    /// Stat gain per item, taken from the item's attribute value.
    /// </summary>
    int m_Cardinal;

    string labelDes = string.Empty;
    /// <summary>
    /// Starts the count at 1 when one item fits the allowance. If m_Cardinal or m_MaxAddPro is
    /// still zero, IsMax(1) fails and the count stays 0.
    /// </summary>
    void Start()
    {

        m_AddButton.AddClickDelegate(AddDelegate);
        m_MinusButton.AddClickDelegate(MinusDelegate);
        m_OkButton.AddClickDelegate(OKDelegate);
        m_CancelButton.AddClickDelegate(CancelDelegate);
        if(IsMax(m_Current+1)){
            m_Current = 1;
        }
        UpdateState();
        updateCardMaxInfo();
    }

    public void Set(CardInfo card, int id)
    {
        m_Card = card;

		m_MaxNum = PlayerInfomation.Instance.BankBagData.GetNum(id);

        m_Item.Set(id, 1);
        updateAddNum(id);
        UpdateBtnUse();
        // labelDes is filled only by updateAddNum, so this line must come after it.
        m_MaxUseInfo.text = string.Format("+ {0} " + labelDes,m_MaxAddPro);
        updateCardMaxInfo();
    }

    /// <summary>
    /// Attribute key 1, 2 or 3 selects HP, attack or defence, checked in that order. The cap is 45%
    /// of the card's stat without equipment, minus what enhancement already added: HP 1000 with 300
    /// added gives 450 - 300 = 150. If none of the keys is present, the fields keep their earlier
    /// values.
    /// </summary>
    void updateAddNum(int id ){
        UseItemData tData = DataManager.Instance.ItemData[id];
        if(tData.Attributes.ContainsKey(1)){
            m_MaxAddPro = (int)(m_Card.HpNoEquipment *0.45f)- m_Card.HpEnhance;
            labelDes = StringLoc.Loc("Hp");
            m_Cardinal = tData.Attributes[1];
        }else if(tData.Attributes.ContainsKey(2)){
            m_MaxAddPro = (int)(m_Card.AtkNoEquipment *0.45f)- m_Card.AtkEnhance;
            labelDes = StringLoc.Loc("Atk");
            m_Cardinal = tData.Attributes[2];
        }else if(tData.Attributes.ContainsKey(3)){
            m_MaxAddPro =(int)(m_Card.DefNoEquipment *0.45f)- m_Card.DefEnhance;
            labelDes = StringLoc.Loc("Def");
            m_Cardinal = tData.Attributes[3];
        }
        if(m_MaxAddPro<=0){
            m_MaxAddPro = 0;
        }
    }

    /// <summary>
    /// True while n items give a positive gain below the allowance plus one item's gain, so the
    /// last item may overshoot. With a gain of 40 and an allowance of 150, n = 4 gives 160 &lt; 190
    /// and passes, while n = 5 gives 200 and fails.
    /// </summary>
    bool IsMax(int _NextNum){
        int tRes = m_Cardinal * _NextNum;
        if(tRes >0 && tRes < m_MaxAddPro+m_Cardinal){
            return true;
        }
        return false;
    }
    bool IsMaxPoP(int _NextNum){
        int tRes = m_Cardinal * _NextNum;
        if(tRes >0 && tRes < m_MaxAddPro+m_Cardinal){
            return true;
        }
        return false;
    }

    void AddDelegate(GameObject obj)
    {
        if(!IsMaxPoP(m_Current+1)){
            PanelManagerCtrl.ShowPopup(StringLoc.Loc("tUseDevilIsFull"),null);
        } 
        if (m_Current < m_MaxNum && IsMax(m_Current+1) )
        {
            ++m_Current;
            UpdateState();
            updateCardMaxInfo();
        }
    }
    void MinusDelegate(GameObject obj)
    {
        if (m_Current > 1 )
        {
            --m_Current;
            UpdateState();
            updateCardMaxInfo();
        }
    }
    void UpdateState()
    {
        m_CurrentNumText.text = m_Current.ToString();
        m_Item.updateBagNum(m_Item.ID, m_Current);
        m_MinusButton.isEnabled = m_Current > 1;
        // Add is enabled by the owned count only; AddDelegate checks the allowance.
        m_AddButton.isEnabled = m_Current < m_MaxNum;
    }

    /// <summary>
    /// The shown gain is capped at the allowance, so 4 items of 40 against 150 show "+ 150".
    /// </summary>
    void updateCardMaxInfo(){
        
        int tAdd= m_Cardinal * m_Current;
        if(tAdd >m_MaxAddPro){
            tAdd = m_MaxAddPro;
        }
        m_CurrentUseInfo.text = string.Format("+ {0} " + labelDes,tAdd);
    }

    void OKDelegate(GameObject obj)
    {
        vectorSDevilFruitInfos tDFInfo = new vectorSDevilFruitInfos();
        // Maps each bank slot to the count taken from it; each pair becomes one entry of the
        // request.
        Dictionary<int,int> tBDevilFruit = PlayerInfomation.Instance.BankBagData.Get(m_Item.ID,m_Current);
        foreach(KeyValuePair<int,int> tS in tBDevilFruit){
            SDevilFruitInfo tSInfo = new SDevilFruitInfo();
            tSInfo.srcbagID = (byte)EBagType.EBT_BANK;
            tSInfo.srcslot = (uint)tS.Key;
            tSInfo.count = (uint)tS.Value;
            tDFInfo.Add(tSInfo);
        }
        
        CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.UseDevilFruit(tDFInfo,(byte)m_Card.BagID,(uint)m_Card.bagSlot));
        PanelManagerCtrl.ShowWait();
    }


    void CancelDelegate(GameObject obj)
    {
        PanelManagerCtrl.DestroyDialog("ConfirmEnhance_Dlg");
    }

    void UpdateBtnUse()
    {
        bool enabled = m_MaxAddPro != 0;
        m_OkButton.isEnabled = enabled;
    }
}
