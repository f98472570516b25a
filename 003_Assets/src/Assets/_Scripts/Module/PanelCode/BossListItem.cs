/*
 * Shows one boss as a row in a list. Set reads an SBossInfo and looks up the boss's card data by
 * its ID to fill in the HP text and bar, the tinted name, the owner, the icon, the countdown and a
 * "new" marker. After that, Update refreshes the countdown every frame. Start hooks up the button
 * so that a click opens the boss info dialog with the stored info and hides the list panel. Until
 * Set is called, m_BossInfo is null, so Update and the click do nothing.
 */
using System;
using UnityEngine;

public class BossListItem : MonoBehaviour {

    /// <summary>
    /// Update, the click handler and EquipBoss all check this for null before using it.
    /// </summary>
    public SBossInfo m_BossInfo { get; private set; }

    [SerializeField] NGUITexture m_Icon;
    [SerializeField] NGUILabel m_BossName;
    [SerializeField] NGUILabel m_RemainHp;
    [SerializeField] NGUISlider m_RemainHpBar;

    [SerializeField] NGUILabel m_RemainTime;
    [SerializeField] NGUILabel m_OwnerText;
    [SerializeField] XUIButton m_StartButton;


    /// <summary>
    /// This is optional, and Set skips the "new" marker when it is not assigned.
    /// </summary>
    [SerializeField] GameObject m_NewObj;

	// Use this for initialization
    void Start ()
    {
        m_StartButton.AddClickDelegate(ClickStartDelegate);
	}
	
	// Update is called once per frame
	void Update () 
    {
        if (m_BossInfo != null)
		{
			TimeSpan remainTime = SyncTime.GetLeftTime(m_BossInfo.targetTime);
			
			// When the time is zero or negative the boss has escaped, and the button is hidden.
			// Neither this code nor Set turns the button back on.
			if (remainTime.TotalSeconds <= 0.0)
			{
				m_RemainTime.text = StringLoc.Loc("tBossEscaped");
				m_StartButton.gameObject.SetActive(false);
			}
            else
            {

                // Only Hours, Minutes and Seconds are passed, so whole days are dropped: 1 day and
                // 2 hours shows as 2 hours.
                m_RemainTime.text = string.Format(StringLoc.Loc("fRemainTimeBoss"),
                    remainTime.Hours,
                    remainTime.Minutes,
                    remainTime.Seconds);
            }
		}
	}
	
    /// <summary>
    /// Set info to list item
    /// </summary>
    /// <param name="bossInfo"></param>
    public void Set(SBossInfo bossInfo)
    {
        m_BossInfo = bossInfo;
        CardData cardData = DataManager.Instance.CardData[bossInfo.bossID];
        // For example, 150 left of 1000 gives 0.15, which is below 0.2, so the text is red; 500 of
        // 1000 gets the other color.
        float rate = (float)bossInfo.leftHP / (float)cardData.HP;

        // Argument {2} is the color tag, and [-] closes it, so only the current HP is tinted. The
        // #,# format groups thousands, so 12345 shows as 12,345.
        m_RemainHp.text = string.Format("{2}{0:#,#}[-]/{1:#,#}", bossInfo.leftHP, cardData.HP,
         (rate < 0.2f) ? "[ff0000]" : "[ffcc33]");
        m_RemainHpBar.sliderValue = (float)bossInfo.leftHP / (float)cardData.HP;

        // Monster types that the switch does not list keep 3, the same index as MovingCastle.
        int colorIndex = 3;
        switch (cardData.MonsterType)
        {
            case (int)CardData.MonsterKind.Slime:           colorIndex = 0; break;
            case (int)CardData.MonsterKind.DesertMonster:   colorIndex = 1; break;
            case (int)CardData.MonsterKind.Plant:           colorIndex = 2; break;
            case (int)CardData.MonsterKind.MovingCastle:    colorIndex = 3; break;
            case (int)CardData.MonsterKind.FrozonMonster:   colorIndex = 4; break;
            case (int)CardData.MonsterKind.IceMonster:      colorIndex = 5; break;
        }
        m_BossName.text = string.Format("{1}{0}[-]", cardData.Name, GameEnum.BossColorString[colorIndex]);
        // World bosses replace the per-kind color with one shared world color, and further down
        // they also hide the owner label.
        if (m_BossInfo.bossType.Get() == (int)EBossType.EBossType_World)
        {
           m_BossName.text = string.Format("{1}{0}[-]", cardData.Name, GameEnum.worldBossColor);
        }
        m_OwnerText.text = string.Format(StringLoc.Loc("fBossOwner"), bossInfo.ownerNickname);
        ResourceManager.LoadTexture(m_Icon, GameEnum.GetSmallIcon(cardData.BundleName));

        // 남은시간 for text
        TimeSpan remainTime = SyncTime.GetLeftTime(m_BossInfo.targetTime);
        m_RemainTime.text = string.Format(StringLoc.Loc("fRemainTimeBoss"),
            remainTime.Hours,
            remainTime.Minutes,
            remainTime.Seconds);


        // bosslist에 new 유무
        if (null != m_NewObj)
        {
            // The marker starts hidden. It is shown when the player has no damage entry for this
            // boss, or when the recorded damage is zero or less.
            NGUITools.SetActive(m_NewObj, false);
            if (PlayerInfomation.Instance.BossDamage.ContainsKey(m_BossInfo.bossID))
            {
                NGUITools.SetActive(m_NewObj, (PlayerInfomation.Instance.BossDamage[m_BossInfo.bossID] <= 0));
            }
            else
            {
                NGUITools.SetActive(m_NewObj, true);
            }
        }

        if (m_BossInfo.bossType.Get() == (int)EBossType.EBossType_World)
        {
            NGUITools.SetActive(m_OwnerText.gameObject, false);
        }

    }

    void ClickStartDelegate(GameObject obj)
    {
        if (m_BossInfo != null)
        {
            // Both branches open the same dialog and differ only in which list panel gets hidden.
            if (PlayerInfomation.Instance.isValid == true)
            {
                PanelManagerCtrl.ShowDialog("BossInfo_Dlg");
                PanelManagerCtrl.GetDialogComponent<Panel_BossInfo>("BossInfo_Dlg").Set(m_BossInfo);
                PanelManagerCtrl.GetPanel("BossList2_Panel").gameObject.SetActive(false);
            }
            else
            {

                PanelManagerCtrl.ShowDialog("BossInfo_Dlg");
                PanelManagerCtrl.GetDialogComponent<Panel_BossInfo>("BossInfo_Dlg").Set(m_BossInfo);
                PanelManagerCtrl.GetPanel("BossList_Panel").gameObject.SetActive(false);
            }
        }
    }

    void InsufficientBosshope(PopupEndResult res)
    {
        // Only an OK result opens the energy dialog; any other result does nothing.
        if (res == PopupEndResult.OK)
        {
            PanelManagerCtrl.ShowDialog("EnergyAdd_Dlg");
            PanelManagerCtrl.GetDialogComponent<Panel_EnergyAdd>("EnergyAdd_Dlg").Set(30004);
        }

    }
	 
	/**
	 * @brief	보스아이디 비교
	 * @param	bossId	보스아이디
	 */
	public bool EquipBoss(long bossId)
	{
		// This returns true only when info has been set and the IDs match, so a row that was never
		// Set never matches.
		if(null != m_BossInfo && bossId == m_BossInfo.bossID)
			return true;
		return false;
	}
}
