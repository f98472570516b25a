/*
 * Builds and maintains the scrollable list of bosses. Init sorts the incoming bosses and creates
 * one BossListItem per boss under the grid; server notifications then add an entry, opening its
 * info dialog when a boss was just created, or remove the entry whose boss has ended. Both
 * comparers put world bosses first and order bosses of the same kind by later targetTime first,
 * and item names carry each entry's sorted index.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Panel_BossList : MonoBehaviour
{
    [SerializeField]
    private GameObject m_ItemPrefab;
    [SerializeField]
    private NGUIGrid m_Grid;

    [SerializeField]
    private NGUIDraggablePanel m_Panel;

    /// <summary>
    /// Mirrors the grid's children so entries can be re-sorted and found by boss id.
    /// </summary>
    private List<BossListItem> m_Items = new List<BossListItem>();

    private void Start()
    {
        Panel_TopUI.Instance.SetBackPanel(GameEnum.PANEL.Quest_Panel);
        MenuObject.Instance.onCombatStart += On_CombatStart;
        MenuObject.Instance.onBossOverNotify += On_BossOverNotify;
        MenuObject.Instance.OnAddNewBossNotify += OnAddNewBossNotify;
        m_Panel.ResetPosition();
    }

    void OnDestroy()
    {
        MenuObject.Instance.onCombatStart -= On_CombatStart;
        MenuObject.Instance.onBossOverNotify -= On_BossOverNotify;
        MenuObject.Instance.OnAddNewBossNotify -= OnAddNewBossNotify;
    }

    public void Init(List<SBossInfo> bossList)
    {
        // Sorts the caller's list in place before items are created, so creation order matches
        // display order.
        bossList.Sort(new BossInfoComparer());
        m_Items.Clear();
        int count = 0;
        foreach (SBossInfo bossInfo in bossList)
        {
            GameObject itemCtrl = (GameObject)GameObject.Instantiate(m_ItemPrefab);
            BossListItem item = itemCtrl.GetComponent<BossListItem>();
            itemCtrl.transform.parent = m_Grid.transform;
            itemCtrl.transform.localScale = Vector3.one;
            itemCtrl.transform.localPosition = Vector3.zero;
            // Zero-padded names such as Item007 keep string order matching numeric order up to
            // 999.
            itemCtrl.name = string.Format("Item{0:000}", count);
            item.Set(bossInfo);
            m_Items.Add(item);
            ++count;
        }
        m_Grid.Reposition();
    }

    private void On_CombatStart(int mapID)
    {
        PanelManagerCtrl.BringIn(GameEnum.PANEL.Ingame_Panel, SwitchType.Fade);
        Panel_TopUI.Instance.Hide(0.5f);
    }

    private void OnAddNewBossNotify(SBossInfo bossInfo)
    {
        GameObject itemCtrl = (GameObject)GameObject.Instantiate(m_ItemPrefab);
        BossListItem item = itemCtrl.GetComponent<BossListItem>();
        itemCtrl.transform.parent = m_Grid.transform;
        itemCtrl.transform.localScale = Vector3.one;
        itemCtrl.transform.localPosition = Vector3.zero;
        // Temporary name; BossSort renames every item from its sorted position.
        itemCtrl.name = string.Format("Item{0:000}", 0);
        item.Set(bossInfo);
        m_Items.Add(item);
        BossSort();
        m_Grid.Reposition();
        Debug.LogError("TEST:" + bossInfo.bossType.Get());
        // The flag is cleared before the dialog opens, so a created boss opens its info dialog
        // only once.
        if (bossInfo != null && BossEventInfo.isCreateBoss)
        {
            BossEventInfo.isCreateBoss = false;
            PlayerInfomation.Instance.NewBoss = null;
            if (PlayerInfomation.Instance.isValid)
            {
                PanelManagerCtrl.ShowDialog(GameEnum.PANEL.BossInfo_Dlg);
                PanelManagerCtrl.GetDialogComponent<Panel_BossInfo>(GameEnum.PANEL.BossInfo_Dlg).Set(bossInfo);
                PanelManagerCtrl.GetPanel(GameEnum.PANEL.BossList2_Panel).gameObject.SetActive(false);//world Boss 弹出层打开时要隐藏世界boss 页面
            }
        }
    }

    void BossSort()
    {
        // Re-sorts with the same rule as Init and then renames items so the names follow the new
        // order.
        m_Items.Sort(new BossListItemComparer());
        int count = 0;
        foreach (BossListItem Item in m_Items)
        {
            Item.gameObject.name = string.Format("Item{0:000}", count);
            count++;
        }
        m_Grid.Reposition();
    }

    void On_BossOverNotify(long BossID)
    {
        foreach (BossListItem bossItem in m_Items)
        {
            // Stops after the first match, since removing from m_Items makes the running
            // enumeration unusable.
            if (bossItem.EquipBoss(BossID))
            {
                m_Items.Remove(bossItem);
                GameObject.Destroy(bossItem.gameObject);
                // Destroy takes effect at the end of the frame, so the item is also unparented to
                // keep Reposition from laying it out.
                bossItem.gameObject.transform.parent = null;
                m_Grid.Reposition();
                break;
            }
        }
    }
}

class BossListItemComparer : IComparer<BossListItem>
{
    /// <summary>
    /// A world boss sorts before any other boss; two bosses of the same kind sort by later
    /// targetTime first, so 200 comes before 100.
    /// </summary>
    public int Compare(BossListItem a, BossListItem b)
    {
        if (a.m_BossInfo.bossType.Get() == (int)EBossType.EBossType_World || b.m_BossInfo.bossType.Get() == (int)EBossType.EBossType_World)
        {
            if (a.m_BossInfo.bossType.Get() == (int)EBossType.EBossType_World && b.m_BossInfo.bossType.Get() == (int)EBossType.EBossType_World)
            {
                return b.m_BossInfo.targetTime.CompareTo(a.m_BossInfo.targetTime);
            }
            if (a.m_BossInfo.bossType.Get() == (int)EBossType.EBossType_World) { return -1; }
            if (b.m_BossInfo.bossType.Get() == (int)EBossType.EBossType_World) { return 1; }
            return a.m_BossInfo.targetTime <= b.m_BossInfo.targetTime ? 1 : -1;
        }
        else
        {
            return b.m_BossInfo.targetTime.CompareTo(a.m_BossInfo.targetTime);
        }
    }
}


class BossInfoComparer : IComparer<SBossInfo>
{
    /// <summary>
    /// Same ordering rule as BossListItemComparer, applied to raw boss entries in Init.
    /// </summary>
    public int Compare(SBossInfo a, SBossInfo b)
    {
        if (a.bossType.Get() == (int)EBossType.EBossType_World || b.bossType.Get() == (int)EBossType.EBossType_World)
        {
            if (a.bossType.Get() == (int)EBossType.EBossType_World && b.bossType.Get() == (int)EBossType.EBossType_World)
            {
                return b.targetTime.CompareTo(a.targetTime);
            }
            if (a.bossType.Get() == (int)EBossType.EBossType_World) { return -1; }
            if (b.bossType.Get() == (int)EBossType.EBossType_World) { return 1; }
            return a.targetTime <= b.targetTime ? 1 : -1;
        }
        else
        {
            return b.targetTime.CompareTo(a.targetTime);
        }
    }
}
