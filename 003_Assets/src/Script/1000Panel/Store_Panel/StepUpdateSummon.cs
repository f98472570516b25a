/*
 * Updates a store item when a gacha change acknowledgement arrives. It writes the new price and
 * currency type into the item's shop info and refreshes the displayed money, doing nothing if no
 * shop info is set.
 */
using UnityEngine;

public class StepUpdateSummon : MonoBehaviour
{
    [SerializeField]
    private NGUILabel m_Info;
    [SerializeField]
    private NGUILabel m_InfoChange;
    [SerializeField]
    private StoreItem m_StoreItem;

    // Use this for initialization
    void Start()
    {
    }

    void OnDestroy()
    {
    }
    /// <summary>
    /// 改变数据的回调
    /// num：数量
    /// rate：倍率
    /// money：钻石数量
    /// </summary>
    public void onChangeGachaAck(int num, int rate, int money,int moneyType)
    {
        if (m_StoreItem.m_ShopItemInfo == null)
            return;
        // The change label is formatted with the count, the rate and a multiplication sign.
        m_InfoChange.text = string.Format(GameEnum.SetpEventSummon, num, rate,'×');
        m_StoreItem.m_ShopItemInfo.price = money;
        m_StoreItem.m_ShopItemInfo.moneyType = moneyType;
        m_StoreItem.UpdateMoney();
    }
}
