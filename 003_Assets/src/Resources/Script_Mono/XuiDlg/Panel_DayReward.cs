/*
 * Fills a daily reward calendar of up to 31 day slots from DayRewardData, keyed by day number, and
 * hides slots for days with no configured reward. Init also marks earlier claimed days and
 * attaches the highlight effect to today's slot. InitAllDayReward shows every configured day as
 * unclaimed.
 */
using System.Collections.Generic;
using UnityEngine;
using msg;

public class Panel_DayReward : MonoBehaviour
{
    [SerializeField]
    XUIButton m_CloseBtn;

    [SerializeField]
    NGUILabel m_TitleText;

    [SerializeField]
    List<BagItem_DayReward> m_Items;

    [SerializeField]
    Transform m_GetVFX;

    void Start()
    {
        m_CloseBtn.AddClickDelegate( CloseDelegate );
    }

    void CloseDelegate(GameObject obj)
    {
        PanelManagerCtrl.DestroyDialog("DayReward_Dlg");
    }


    public void Init(SDayReward rewardSerial, SDayReward rewardAccumulate, vectorInt itemVec)
    {
        for (int i = 0; i < 31; ++i)
        {
            if (DataManager.Instance.DayRewardData.ContainsKey(i+1))
            {
                m_Items[i].Set(DataManager.Instance.DayRewardData[i+1].Id, DataManager.Instance.DayRewardData[i + 1].Amount);
                // Index i holds day i + 1. A day shows as claimed when its status entry is 1 and
                // it is not today's dayID.
                if (rewardSerial.dayID != i + 1 && (int)rewardSerial.dayRewardStatusVec[i] == 1)
                {
                    m_Items[i].SetDayReward(i+1, true);
                }
                else
                {
                    m_Items[i].SetDayReward(i+1, false);
                }
            }
            else
            {
                m_Items[i].gameObject.SetActive(false);
            }
        }

        //VFX设置位置
        Transform vfxObj = Instantiate(m_GetVFX) as Transform;
        // dayID is 1-based, so day 1 uses m_Items[0]. The effect sits 5 units toward negative z
        // from that slot.
        vfxObj.parent = m_Items[rewardSerial.dayID - 1].transform;
        vfxObj.localPosition = Vector3.forward * (-5.0f);
    }

    public void InitAllDayReward ()
    {
        // Also stops at the end of m_Items when it holds fewer than 31 slots.
        for (int i = 0; i < 31 && i<m_Items.Count; ++i)
        {
            if (DataManager.Instance.DayRewardData.ContainsKey(i + 1))
            {
                m_Items[i].Set(DataManager.Instance.DayRewardData[i + 1].Id, DataManager.Instance.DayRewardData[i + 1].Amount);
                m_Items[i].SetDayReward(i + 1, false);
            }
            else
            {
                m_Items[i].gameObject.SetActive(false);
            }
        }
    }
	
}
