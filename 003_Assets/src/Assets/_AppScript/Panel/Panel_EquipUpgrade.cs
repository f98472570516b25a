/*
 * Drives the equipment upgrade panel: it shows cost, success rate and required materials for one
 * equipment, sends a level-up request, and plays the outcome. Set fills the UI, and the Start
 * button sends the request and shows a wait indicator. The server reply arrives through the
 * MenuObject event handler, which starts two timed coroutines in parallel while the camera is
 * locked. When the effects finish, the equipment is re-read from player data and the panel
 * refreshes. m_ItemCount, set by InitInfo, paces both coroutines, and oldData keeps the
 * pre-upgrade data for the success dialog.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
 
public class Panel_EquipUpgrade : MonoBehaviour 
{
    [SerializeField]
    private List<EquipMatirialItem> m_Items;
    [SerializeField]
    private XUIButton m_Start;
    [SerializeField]
    private NGUILabel m_SuccessRate;
    [SerializeField]
    private NGUILabel m_Cost;
    [SerializeField]
    private EquipHolder m_EquipHolder;

    [SerializeField]
    private Transform m_CenterHolder;
    [SerializeField]
    public Transform m_CenterVFXPrefab;

    [SerializeField]
    public NGUIGrid m_Grid;
    [SerializeField]
    public NGUIGrid m_MatirialListGrid;

    [SerializeField]
    private GameObject m_BagEquipItemPrefab;

    private EquipmentData oldData;
    private EquipmentInfo m_EquipmentInfo;

    private List<BagItem> m_BagList = new List<BagItem>();

    [SerializeField]
    private GameObject m_SuccessVFX;
    [SerializeField]
    private GameObject m_FailVFX;

    [SerializeField]
    private Transform m_VFXHolder;

    /// <summary>
    /// Number of required material entries for the current equipment; both result coroutines loop
    /// this many times.
    /// </summary>
    private int m_ItemCount;

    /// <summary>
    /// Grid base position is captured once so the centering offset is applied from the original
    /// spot rather than accumulating on each refresh.
    /// </summary>
    private bool m_GridPosInited;
    private Vector3 m_GridBasePos;

    public float Delay = 1;
    public float AnimDuration = 0.5f;
    public float AbsorbDelay = 0.3f;

    void Start()
    {
        // Events are subscribed here and removed in OnDestroy so the MenuObject singleton does not
        // keep calling a destroyed panel.
        m_Start.AddClickDelegate(StartDelagate);
        AddMenuObject();
    }

    void OnDestroy()
    {
        RemoveMenuObject();
    }

    void AddMenuObject()
    {
        MenuObject.Instance.onLevelupEquipResult += onLevelupEquipResult;
        MenuObject.Instance.onBagUpdate += onBagUpdate;
    }

    void RemoveMenuObject()
    {
        MenuObject.Instance.onLevelupEquipResult -= onLevelupEquipResult;
        MenuObject.Instance.onBagUpdate -= onBagUpdate;
    }

    public void Set(EquipmentInfo fEquipmenuInfo)
    {
        Panel_TopUI.Instance.SetBackPanel("CardEquipDeck_Panel");
        m_EquipmentInfo = fEquipmenuInfo;
        m_EquipHolder.Set(m_EquipmentInfo, false);

        InitInfo();
        CreateNeddMatirial();
        // The material list is built only here; the post-upgrade refresh in UpdateEquipmentInfo
        // rebuilds the info and required slots but not this list.
        CreateMatirialList();

        m_Start.isEnabled = m_EquipmentInfo.CanUpgrade;
    }

    void InitInfo()
    {
        EquipmentData info = m_EquipmentInfo.Data;
        m_Cost.text = string.Format(StringLoc.Loc("tEvolveMoney"), info.UpgradeCost);
        m_SuccessRate.text = string.Format(StringLoc.Loc("tEquipUpgradeSuccessRate"), info.SuccessRate);
        // Must run before the coroutines start, since they read this count rather than the
        // dictionary.
        m_ItemCount = info.UpgradeMaterial.Count;
    }
    void CreateNeddMatirial()
    {
        int tCount = 0;
        int tNeedCount = 0;
        EquipmentData info = m_EquipmentInfo.Data;
        foreach (KeyValuePair<int, int> key in info.UpgradeMaterial)
        {
            // Fills slots in dictionary order, so m_Items needs at least as many entries as the
            // equipment has materials.
            NGUITools.SetActive(m_Items[tCount].gameObject, true);
            m_Items[tCount].Set(key.Key, key.Value);
            tCount++;
            tNeedCount++;
        }
        for (int i = tCount; i < m_Items.Count; i++)
        {
            NGUITools.SetActive(m_Items[i].gameObject, false);
        }
        m_Grid.Reposition();

        if (!m_GridPosInited)
        {
            m_GridBasePos = m_Grid.transform.localPosition;
            m_GridPosInited = true;
        }
        Vector3 pos = m_GridBasePos;
        // Centers the visible slots within room for three: with one material and a cellWidth of
        // 100 the grid shifts right by 100, with three it stays put, and more than three shifts it
        // left.
        pos.x = pos.x + m_Grid.cellWidth * (3 - tNeedCount) / 2;
        m_Grid.transform.localPosition = new Vector3(pos.x, pos.y, pos.z);
    }

    public void SuccessEvolve(byte srcbagID, int srcslot, int equipslot)
    {
        // The lock is released only at the end of CenterVFXCoroutine, after the result is shown.
        CameraTool.Lock(true);
        StartCoroutine(AnimationCoroutine());
        StartCoroutine(CenterVFXCoroutine(srcbagID, srcslot, equipslot, true));
    }

    public void FailUpgrade(byte srcbagID, int srcslot, int equipslot)
    {
        CameraTool.Lock(true);
        StartCoroutine(AnimationCoroutine());
        StartCoroutine(CenterVFXCoroutine(srcbagID, srcslot, equipslot, false));
    }

    IEnumerator CenterVFXCoroutine(byte srcbagID, int srcslot, int equipslot, bool win)
    {
        // Starts AbsorbDelay after AnimationCoroutine's first move, so each center burst trails
        // its material. With the defaults and three materials, moves fire at 1.0, 1.5 and 2.0 s,
        // and bursts fire at 1.3, 1.8 and 2.3 s. The result effect follows at 2.9 s, the refresh
        // at 3.9 s, and the unlock at 4.2 s.
        yield return new WaitForSeconds(Delay + AbsorbDelay);

        int tCount = 0;
        while (tCount < m_ItemCount)
        {
            Transform vfx = Instantiate(m_CenterVFXPrefab) as Transform;
            vfx.parent = m_CenterHolder;
            vfx.localPosition = Vector3.forward * -5;
            vfx.localScale = Vector3.one;

            yield return new WaitForSeconds(AnimDuration);

            tCount++;
        }
        yield return new WaitForSeconds(0.1f);

        if (win)
        {
            CreateSucess();

            yield return new WaitForSeconds(1.0f);

            // Refresh runs before OpenSuccess because it fills oldData and the new
            // m_EquipmentInfo.Data that the dialog compares.
            UpdateCardInfo(srcbagID, srcslot, equipslot);
            OpenSuccess();
        }
        else
        {
            CreateFail();

            yield return new WaitForSeconds(1.0f);

            UpdateCardInfo(srcbagID, srcslot, equipslot);

            PanelManagerCtrl.ShowPopup(StringLoc.Loc("tLevelupEquip_FailInfo"));
        }
        yield return new WaitForSeconds(0.3f);
        CameraTool.Lock(false);
    }

    void OpenSuccess()
    {
        PanelManagerCtrl.ShowDialog("EquipUpradeSucces_Dlg");
        PanelManagerCtrl.GetDialogComponent<Panel_EquipUpgradeResult>("EquipUpradeSucces_Dlg").Set(oldData, m_EquipmentInfo.Data);
    }

    IEnumerator AnimationCoroutine()
    {
        yield return new WaitForSeconds(Delay);

        for (int i = 0; i < m_ItemCount; i++)
        {
            m_Items[i].PlayMove(m_EquipHolder.transform);
            SoundManager.Instance.uiSounds.Play("MW_SFX_UI_Card_Upgrade-Spirit", SoundManager.Instance.gameObject);
            yield return new WaitForSeconds(AnimDuration);
        }
    }

    void UpdateCardInfo(byte srcbagID, int srcslot, int equipslot)
    {
        // Static data for the pre-upgrade id, captured before m_EquipmentInfo is replaced below.
        oldData = DataManager.Instance.EquipmentData [m_EquipmentInfo.Data.Id];

        // The source bag decides where the upgraded equipment now lives: the equipment bag by
        // slot, or the equipment slot of a deck or bag card. Any other id leaves m_EquipmentInfo
        // unchanged, and the panel redraws the old equipment.
        if (srcbagID == (byte)EBagType.EBT_EQUIPMENT)
        {
            m_EquipmentInfo = PlayerInfomation.Instance.EquipmentBagData[srcslot];
        }
        else if (srcbagID == (byte)EBagType.EBT_EQUIP)
        {
            CardInfo card = PlayerInfomation.Instance.DeckData[srcslot];
            m_EquipmentInfo = card.Equipments[equipslot];
        }
        else if (srcbagID == (byte)EBagType.EBT_CARD)
        {
            CardInfo card = PlayerInfomation.Instance.BagData[srcslot];
            m_EquipmentInfo = card.Equipments[equipslot];

        }

        UpdateEquipmentInfo();
    }

    void UpdateEquipmentInfo()
    {
        m_EquipHolder.Set(m_EquipmentInfo, false);

        InitInfo();
        CreateNeddMatirial();

        m_Start.isEnabled = m_EquipmentInfo.CanUpgrade;
    }

    void CreateSucess()
    {
        GameObject vfx = Instantiate(m_SuccessVFX) as GameObject;
        vfx.transform.parent = m_VFXHolder;
        vfx.transform.localPosition = Vector3.zero;
    }

    void CreateFail()
    {
        GameObject vfx = Instantiate(m_FailVFX) as GameObject;
        vfx.transform.parent = m_VFXHolder;
        vfx.transform.localPosition = Vector3.zero;
    }

    void StartDelagate(GameObject tObj)
    {
        vectorInt tUpgradeCardSlot = new vectorInt();
        // Only material slots holding an item (nonzero id) contribute their bag slot to the
        // request.
        for (int i = 0; i < m_Items.Count; i++)
        {
            if (m_Items[i].m_ItemID != 0)
                tUpgradeCardSlot.Add(m_Items[i].ItemSlot);
        }

        for (int i = 0; i < tUpgradeCardSlot.Count; i++)
        {
        }

        // Equipment worn by a card is addressed by the card's bag and slot plus the equipment
        // slot. Loose equipment uses its own bag and slot with equipment slot 0. The server echoes
        // these as srcbagID, srcslot and equipslot.
        if (m_EquipmentInfo.OwnerCard != null)
        {
            CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.LevelupEquip((byte)m_EquipmentInfo.OwnerCard.BagID,
                (uint)m_EquipmentInfo.OwnerCard.bagSlot, tUpgradeCardSlot, m_EquipmentInfo.bagSlot));
        }
        else
        {
            CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.LevelupEquip((byte)m_EquipmentInfo.BagID,
                (uint)m_EquipmentInfo.bagSlot, tUpgradeCardSlot, 0));
        }

        PanelManagerCtrl.ShowWait();
    }

    void onLevelupEquipResult(EServerErrorType result, byte srcbagID, int srcslot, int equipslot)
    {
        // Success and the dedicated upgrade-failed code both play the full animation. Any other
        // error only shows its localized message, without touching the camera lock.
        if (result.Get() == (int)EServerErrorType.eSuccess)
        {
            SuccessEvolve(srcbagID, srcslot, equipslot);
        }
        else if (result.Get() == (int)EServerErrorType.eItemError_LevelupEquip_Fail)
        {
            FailUpgrade(srcbagID, srcslot, equipslot);
        }
        else
        {
            PanelManagerCtrl.ShowPopup(EServerErrorTypeLoc.GetLocalizedString(result));
        }
    }

    void ShowStartbtn()
    {

    }

    void CreateMatirialList()
    {
        List<UseItemData> tList = new List<UseItemData>();
        foreach (KeyValuePair<int, UseItemData> tKey in DataManager.Instance.ItemData)
        {
            UseItemData tItem = tKey.Value;
            // Only items of the bag item type are offered as materials.
            if (tItem.ItemType == GameEnum.BagItemType)
                tList.Add(tItem);
        }
        m_BagList.Clear();

        // Iterates backwards, so the list is added in reverse of the ItemData enumeration. Each
        // object's name keeps the original index padded to three digits, such as "matirial 007".
        for (int i = tList.Count - 1; i >= 0; i--)
        {
            GameObject tActorHolder = Instantiate(m_BagEquipItemPrefab) as GameObject;
            tActorHolder.transform.parent = m_MatirialListGrid.transform;
            tActorHolder.transform.localScale = Vector3.one;
            tActorHolder.transform.localPosition = Vector3.zero;

            tActorHolder.name = string.Format("matirial {0:000}:   {1}", i, tList[i].Id);
            // Count shown is the player's current holding of that item in BankBagData, which
            // onBagUpdate later refreshes.
            int tNum = PlayerInfomation.Instance.BankBagData.GetNum(tList[i].Id);
            var tItem = tActorHolder.GetComponent<BagItem>();
            tItem.Set(tList[i].Id, tNum);
            m_BagList.Add(tItem);
        }

        m_MatirialListGrid.Reposition();
    }

    void onBagUpdate()
    {

        for (int i = 0; i < m_BagList.Count; i++)
        {
            // Re-queries each listed item's count by its ID so the material list tracks bag
            // changes after an upgrade consumes materials.
            m_BagList[i].updateBagNum(m_BagList[i].ID, PlayerInfomation.Instance.BankBagData.GetNum(m_BagList[i].ID));
        }

    }
}
