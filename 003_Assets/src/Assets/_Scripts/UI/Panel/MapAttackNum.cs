/*
 * Shows how many attacks remain today on the current PVE map and offers a VIP-gated way to buy
 * more. UpdateShow stores the map ID and calls ShowView. ShowView hides the widget when the level
 * has no attack limit for the active mode, and resizes the auto panel's clip region to use the
 * freed space. A purchase goes through a confirm popup and then a reset request to the server. The
 * reset result event refreshes the count only for the matching map. The static helpers read hard
 * or normal count info depending on Panel_Quest.Model.
 */
using UnityEngine;

public class MapAttackNum : MonoBehaviour
{
    [SerializeField]
    private NGUIPanel m_AutoPanel;
    [SerializeField]
    private XUIButton m_AddBtn;
    [SerializeField]
    private NGUILabel m_Label;

    /// <summary>
    /// Start calls UpdateNum before any UpdateShow, so this starting ID has to exist in LevelData
    /// or the lookup there fails.
    /// </summary>
    private int m_CurrentMapID = 101;

    /// <summary>
    /// Reused for every purchase; BuyMapAttack sets it to the current mode just before the request
    /// is built.
    /// </summary>
    private EMissionMode m_MissionMode = new EMissionMode(EMissionMode.eSimpleMode);

    void Start()
    {
        // The handler is removed in OnDestroy so the singleton does not keep calling into a
        // destroyed component.
        MenuObject.Instance.onResetPveMapCountResult += On_ResetPveMapCountResult;
        m_AddBtn.AddClickDelegate(AddDelegate);
        UpdateNum();
    }


    void OnDestroy()
    {
        MenuObject.Instance.onResetPveMapCountResult -= On_ResetPveMapCountResult;
    }


    public void UpdateShow(int MapID)
    {
        m_CurrentMapID = MapID;
        ShowView();
    }

    /// <summary>
    /// A limit of 0 for the active mode means the counter is hidden; otherwise it is shown and the
    /// count is recomputed.
    /// </summary>
    private void ShowView()
    {
        if (Panel_Quest.Model)
        {
            if (DataManager.Instance.LevelData[m_CurrentMapID].HardAttackCount == 0)
            {
                AutoPanel(true);
                NGUITools.SetActive(this.gameObject,false);
                return;
            }
            AutoPanel(false);
            NGUITools.SetActive(this.gameObject, true);
            UpdateNum();
        }
        else
        {
            if (DataManager.Instance.LevelData[m_CurrentMapID].NormalAttackCount == 0)
            {
                AutoPanel(true);
                NGUITools.SetActive(this.gameObject, false);
                return;
            }
            AutoPanel(false);
            NGUITools.SetActive(this.gameObject, true);
            UpdateNum();
        }
    }

    /// <summary>
    /// The clip is (centerX, centerY, width, height). For true the center moves from -175 to -215
    /// and the height from 350 to 430. The top edge stays at 0 in both cases (-175+175 and
    /// -215+215), so the list grows 80 units downward into the space the hidden counter leaves.
    /// </summary>
    private void AutoPanel(bool flag)
    {
        if(flag)
        {
            m_AutoPanel.clipRange = new Vector4(0, -215, 660, 430);
        }
        else
        {
            m_AutoPanel.clipRange = new Vector4(0, -175, 660, 350);
        }
    }

    /// <summary>
    /// Used attacks come from today's record and default to 0 when there is no record for the map.
    /// Remaining attacks are HardAttackCount minus used. With a limit of 3 and 3 used, the label
    /// shows 0 in red and the add button appears. With 1 used, it shows 2 in green and the button
    /// is hidden.
    /// </summary>
    private void UpdateNum()
    {
        int AttackCount = 0;

        if (GetDayPve() != null && GetDayPve().dayPveMap != null && GetDayPve().dayPveMap.ContainsKey(m_CurrentMapID))
        {
                AttackCount = GetDayPve().dayPveMap[m_CurrentMapID].attackCount;
        }
        
        int ShengyuAttackCount = DataManager.Instance.LevelData[m_CurrentMapID].HardAttackCount - AttackCount;
        if (ShengyuAttackCount == 0)
        {
            m_Label.text = string.Format(StringLoc.Loc("tMapCureenAttakNum"), "[ff0000]" + ShengyuAttackCount.ToString() + "[-]");
        }
        else
        {
            m_Label.text = string.Format(StringLoc.Loc("tMapCureenAttakNum"), "[00ff00]" + ShengyuAttackCount.ToString() + "[-]");
        }

        if (m_AddBtn != null)
        {
            NGUITools.SetActive(m_AddBtn.gameObject, ShengyuAttackCount == 0);
        }
    }

    /// <summary>
    /// Returns silently when the VIP feature is unavailable, and calls OverVip once today's buy
    /// count reaches the VIP allowance. The price comes from BuyMapMoney indexed by buy count,
    /// clamped to the last entry: with a 5-entry table and 7 buys, index 4 is used. The message
    /// shows that price and the buys left, which is the allowance minus the buy count.
    /// </summary>
    void AddDelegate(GameObject fObj)
    {
        if(!Panel_TopUI.Instance.IsVipFunction(VIPType.BossQuest))
        {
            return;
        }

        Debug.LogError(GetBuyCount(m_CurrentMapID) + ":Current:" + Panel_TopUI.Instance.GetCurrentVIPNumber(VIPType.BossQuest));
        if(GetBuyCount(m_CurrentMapID) >= Panel_TopUI.Instance.GetCurrentVIPNumber(VIPType.BossQuest))
        {
            Panel_TopUI.Instance.OverVip(VIPType.BossQuest);
            return;
        }

        string CurrentDiamString = string.Empty;
      
        if(GetBuyCount(m_CurrentMapID) >= GameEnum.BuyMapMoney.Length)
        {
            CurrentDiamString = GameEnum.BuyMapMoney[GameEnum.BuyMapMoney.Length - 1].ToString();
        }
        else
        {
            CurrentDiamString = GameEnum.BuyMapMoney[GetBuyCount(m_CurrentMapID)].ToString();
        }

        int ALeftTime = GetBuyCount(m_CurrentMapID);

        float Time = Panel_TopUI.Instance.GetCurrentVIPNumber(VIPType.BossQuest);
        string str = string.Format(StringLoc.Loc("tBuyMapAttackNum"), CurrentDiamString, Time - ALeftTime);

        PanelManagerCtrl.ShowConfirm(str, BuyMapAttack);
    }

    /// <summary>
    /// Only OK sends the request. The wait indicator stays up until the server answers, and the
    /// answer arrives through onResetPveMapCountResult.
    /// </summary>
    void BuyMapAttack(PopupEndResult Result)
    {
        if(Result == PopupEndResult.OK)
        {
            m_MissionMode.Set(Panel_Quest.Model ? EMissionMode.eHardMode : EMissionMode.eSimpleMode);

            PanelManagerCtrl.ShowWait();
            CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.ResetPveMapCount(m_CurrentMapID, m_MissionMode));
        }
    }

    void On_ResetPveMapCountResult(int mapID)
    {
        if(mapID == m_CurrentMapID)
        {
            UpdateNum();
        }
    }

    /// <summary>
    /// Returns 0 when the mode's count info is null. Otherwise it indexes dayPveMap directly, so
    /// the map ID has to be present there.
    /// </summary>
    public static int GetAttackNum(int mapID)
    {
        if (Panel_Quest.Model)
        {
            if (PlayerInfomation.Instance.PveHardMapCountInfo == null)
            {
                return 0;
            }
            return PlayerInfomation.Instance.PveHardMapCountInfo.dayPveMap[mapID].attackCount;
        }
        else
        {
            if (PlayerInfomation.Instance.PveNormalMapCountInfo == null)
            {
                return 0;
            }
            return PlayerInfomation.Instance.PveNormalMapCountInfo.dayPveMap[mapID].attackCount;
        }
    }

    /// <summary>
    /// Same lookup as GetAttackNum but reads buyCount, which AddDelegate uses for both the VIP
    /// limit and the price index.
    /// </summary>
    public static int GetBuyCount(int mapID)
    {
        if (Panel_Quest.Model)
        {
            if (PlayerInfomation.Instance.PveHardMapCountInfo == null)
            {
                return 0;
            }
            return PlayerInfomation.Instance.PveHardMapCountInfo.dayPveMap[mapID].buyCount;
        }
        else
        {
            if (PlayerInfomation.Instance.PveNormalMapCountInfo == null)
            {
                return 0;
            }
            return PlayerInfomation.Instance.PveNormalMapCountInfo.dayPveMap[mapID].buyCount;
        }
    }

    /// <summary>
    /// May return null when the player has no count info for the active mode; UpdateNum checks for
    /// that.
    /// </summary>
    public static SPveMapCount GetDayPve()
    {
        if (Panel_Quest.Model)
        {
            return PlayerInfomation.Instance.PveHardMapCountInfo;
        }

        return PlayerInfomation.Instance.PveNormalMapCountInfo;
    }
}
