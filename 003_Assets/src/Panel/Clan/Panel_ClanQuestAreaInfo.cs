/*
 * Shows one clan PVE area: the boss's icon, name and remaining HP, the attacks left for the area,
 * and its drop rewards. The reset button is wired in Awake and sends a reset request for the area.
 * Init stores the map ID in SelectMapID, which the boss display, the attack count and the reset
 * request all read, so Init must run first.
 */
using UnityEngine;
using System.Collections.Generic;

public class Panel_ClanQuestAreaInfo : MonoBehaviour {

    public int SelectMapID;

    [SerializeField]
    private XUIButton m_ResetBtn;

    [SerializeField]
    private NGUILabel m_Attack;

    [SerializeField]
    private List<XUIButton> m_ListButton;

    [SerializeField]
    private NGUILabel m_ProgressText;

    [SerializeField]
    private NGUITexture m_Icon;

    [SerializeField]
    private NGUILabel m_BossName;

    [SerializeField]
    private NGUILabel m_RemainHp;

    [SerializeField]
    private NGUISlider m_RemainHpBar;

    [SerializeField]
    private ClanModelDropOutItem m_ClanModelDropOutItem;

	void Awake () {        
        m_ResetBtn.AddClickDelegate(resetDelegate);
    }

    void OnDestroy()
    {
    }


    void UpdateAttackNum()
    {
        var data = DataManager.Instance.ClanData[PlayerInfomation.Instance.Clan.Level];
        // Remaining attacks are the clan level's AttackCount minus those used on this map, clamped
        // at 0; e.g. 5 allowed and 7 used shows 0 of 5.
        m_Attack.text = string.Format(StringLoc.Loc("tRemaingBattles"), data.AttackCount - PlayerInfomation.Instance.Clan.PVEProgress[SelectMapID].AttackCount >= 0 ? data.AttackCount - PlayerInfomation.Instance.Clan.PVEProgress[SelectMapID].AttackCount : 0, data.AttackCount);
    }

    void resetDelegate(GameObject obj)
    {
        CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.GuildResetPve(SelectMapID));
        // Only shows a wait indicator after sending; the panel's values are not refreshed here.
        PanelManagerCtrl.ShowWait();
    }

    public void Init(int mapID)
    {
        SelectMapID = mapID;
        InitBoss();
        UpdateAttackNum();        
        UpdateDropReward(mapID);
    }

    void InitBoss()
    {
        // Only the first ClanData entry whose UnlockArea matches the map is used (see the break);
        // if none match, the boss widgets keep their previous values.
        foreach (var item in DataManager.Instance.ClanData)
        {
            if (item.Value.UnlockArea == SelectMapID)
            {
                var data = item.Value;
                var card = DataManager.Instance.CardData[data.BossId];

                ResourceManager.LoadTexture(m_Icon, GameEnum.GetSmallIcon(card.BundleName));

                m_BossName.text = string.Format("{0}", card.Name);

                // Progress is parsed as the boss's total HP; e.g. 10000 total and 2500 done gives
                // 7500 left and a bar of 0.75.
                var remainHp = long.Parse(data.Progress) - PlayerInfomation.Instance.Clan.PVEProgress[SelectMapID].Progress <= 0 ? 0
                    : long.Parse(data.Progress) - PlayerInfomation.Instance.Clan.PVEProgress[SelectMapID].Progress;

                m_RemainHpBar.sliderValue = (float)remainHp / (float)long.Parse(data.Progress);

                // The "#,#" format prints zero as an empty string, so a defeated boss uses plain
                // {0}.
                if (remainHp == 0)
                {
                    m_RemainHp.text = string.Format("{0}/{1:#,#}", remainHp, long.Parse(data.Progress));
                }
                else
                {
                    m_RemainHp.text = string.Format("{0:#,#}/{1:#,#}", remainHp, long.Parse(data.Progress));
                }
                break;
            }
        }
    }

    void UpdateDropReward(int areID)
    {
        // Drop rewards are skipped when no drop item component is assigned.
        if (m_ClanModelDropOutItem != null)
            m_ClanModelDropOutItem.Set(areID);
    }
}
