/*
 * Shows how many FastEndTicket items the bank bag holds and hides its object at zero, recounting
 * on every bag update and once at Start.
 */
using UnityEngine;
 
public class FastEndItem : MonoBehaviour
{
    [SerializeField]
    GameObject m_Obj;
    [SerializeField]
    NGUILabel m_label;

    void Start()
    {
        MenuObject.Instance.onBagUpdate += On_BagUpdate;
        On_BagUpdate();
    }

    void OnDestroy()
    {
        MenuObject.Instance.onBagUpdate -= On_BagUpdate;
    }

    void On_BagUpdate()
    {
        int num = PlayerInfomation.Instance.BankBagData.GetNum(GameEnum.FastEndTicket);
        m_label.text = num.ToString();
        NGUITools.SetActive(m_Obj.gameObject, !(num == 0));
    }
}
