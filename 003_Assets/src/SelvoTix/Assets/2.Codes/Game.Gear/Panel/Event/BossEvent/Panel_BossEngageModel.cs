/*
 * Shows a dialog where the player picks one of three boss attack types; each button is usable only
 * when the player's boss energy is at least its number. Picking a type closes the dialog and then
 * passes the type to whoever set onBossEngageModel. Closing the dialog sends nothing.
 */
using UnityEngine;

public class Panel_BossEngageModel : MonoBehaviour
{
    public delegate void OnBossEngageModel(EBossAttackType m_EBossAttackType);

    /// <summary>
    /// Raised only from StartBtn; if it is null, picking a type just closes the dialog.
    /// </summary>
    public OnBossEngageModel onBossEngageModel;
    [SerializeField]
    private XUIButton m_EngageBtn1;
    [SerializeField]
    private XUIButton m_EngageBtn2;
    [SerializeField]
    private XUIButton m_EngageBtn3;
    [SerializeField]
    private XUIButton m_Close;

    private long m_bossId = 0;

    private EBossAttackType m_EBossAttackType;


    private void Start()
    {
        m_EBossAttackType = new EBossAttackType(EBossAttackType.eBossAttackType_One);
        m_EngageBtn1.AddClickDelegate(EngageDelegate1);
        m_EngageBtn2.AddClickDelegate(EngageDelegate2);
        m_EngageBtn3.AddClickDelegate(EngageDelegate3);
        m_Close.AddClickDelegate(CloseDelegate);
        Init();
    }

    private void Init()
    {
        // Buttons are only ever disabled here, never re-enabled: with energy 2 only button 3 is
        // off, and with energy 0 all three are off.
        if (PlayerInfomation.Instance.BossEnergyergy < 3)
        {
            m_EngageBtn3.isEnabled = false;
        }
        if (PlayerInfomation.Instance.BossEnergyergy < 2)
        {
            m_EngageBtn2.isEnabled = false;
        }
        if (PlayerInfomation.Instance.BossEnergyergy < 1)
        {
            m_EngageBtn1.isEnabled = false;
        }
    }

    public void initData(long BossID)
    {
        m_bossId = BossID;
    }
    void EngageDelegate1(GameObject fObj)
    {
        m_EBossAttackType.Set(EBossAttackType.eBossAttackType_One);
        StartBtn();
    }

    void EngageDelegate2(GameObject fObj)
    {
        m_EBossAttackType.Set(EBossAttackType.eBossAttackType_Two);
        StartBtn();
    }

    void EngageDelegate3(GameObject fObj)
    {
        m_EBossAttackType.Set(EBossAttackType.eBossAttackType_Three);
        StartBtn();
    }

    void CloseDelegate(GameObject fObj)
    {
        PanelManagerCtrl.DestroyDialog(GameEnum.PANEL.BossEngageModel_Dlg);
    }
    private void StartBtn()
    {
        // The dialog is destroyed before the callback runs, so the handler runs after this panel
        // is gone.
        PanelManagerCtrl.DestroyDialog(GameEnum.PANEL.BossEngageModel_Dlg);
        if (onBossEngageModel != null) { onBossEngageModel(m_EBossAttackType); }
    }


}
