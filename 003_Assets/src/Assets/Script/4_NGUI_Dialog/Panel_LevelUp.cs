/*
 * Shows a level-up dialog with the old and new level, the rewards for the new level, and a
 * repeating pair of effects. Init fills the labels and reward items, places the grid, and starts
 * OnPlayCycle, which spawns effects every second while isOver stays true. OnDestroy clears isOver
 * and stops the coroutine by name. A click raises onClose and then destroys the dialog.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class Panel_LevelUp : MonoBehaviour
{
    public delegate void OnClose();

    public event OnClose onClose;

    [SerializeField]
    private NGUILabel m_ShareText;

    [SerializeField]
    private XUIButton m_ShareBtn;

    [SerializeField]
    private NGUILabel preLevel;

    [SerializeField]
    private NGUILabel nextLevel;

    [SerializeField]
    private NGUILabel m_EnergyText;

    [SerializeField]
    private NGUILabel m_FriendText;

    [SerializeField]
    private NGUIGrid m_Grid;

    [SerializeField]
    private NGUIDraggablePanel m_Panel;

    [SerializeField]
    private GameObject m_ItemPrefab;

    [SerializeField]
    private Transform m_Vfx_LevelUp;

    [SerializeField]
    private Transform m_VFXHolder;

    private bool isOver = true;

    void Start()
    {
        isOver = true;
    }

    void OnDestroy()
    {
        isOver = false;
        StopCoroutine("OnPlayCycle");
    }

    public void Init(int Level)
    {
        NGUITools.SetActive(m_EnergyText.gameObject, true);
        NGUITools.SetActive(m_FriendText.gameObject, true);
        // Both Level and Level - 1 must be keys in PlayerLevelData, or the lookups below throw.
        int preKey = Level - 1;
        preLevel.text = string.Format(StringLoc.Loc("fLv"), preKey);
        nextLevel.text = string.Format(StringLoc.Loc("fLv"), Level);

        PlayerLevelData data = DataManager.Instance.PlayerLevelData[Level];
        // The energy text stays visible only when the new level's energy is higher than the old
        // one's.
        if (data.Energy <= DataManager.Instance.PlayerLevelData[preKey].Energy)
        {
            NGUITools.SetActive(m_EnergyText.gameObject, false);
        }

        if (data.FriendAdd == 0)
        {
            NGUITools.SetActive(m_FriendText.gameObject, false);
        }

        int index = 0;

        foreach (KeyValuePair<int, int> pair in data.Reward)
        {
            CreateItem(pair.Key, pair.Value);
            index++;
        }

        // With five items or fewer, the grid shifts left by 160 for each item after the first. For
        // example, 3 items give x -320, and 0 items give x 160. With more items, the draggable
        // panel's scroll is reset to the start instead.
        if (index <= 5)
        {
            Vector3 tPosition = m_Grid.transform.localPosition;
            tPosition.x = -160 * (index - 1);
            m_Grid.transform.localPosition = tPosition;
        }
        else
        {
            m_Panel.Scroll(0.0f);
        }

        OnPlayLevelUpEffect();
    }

    void CreateItem(int id, int val)
    {
        GameObject obj = Instantiate(m_ItemPrefab) as GameObject;
        BagItem item = obj.GetComponent<BagItem>();
        obj.transform.parent = m_Grid.transform;
        obj.transform.localScale = Vector3.one;
        obj.transform.localPosition = Vector3.zero;
        // The name pads the id to three digits; for example, id 7 gives Item007.
        obj.name = string.Format("Item{0:000}", id);
        item.Set(id, val);
    }

    private void OnClick()
    {
        if (null != onClose)
        {
            onClose();
        }
        PanelManagerCtrl.DestroyDialog("LevelUp_Dlg");
    }

    public void OnPlayLevelUpEffect()
    {
        // The coroutine is started by name so that OnDestroy can stop it by the same string.
        StartCoroutine("OnPlayCycle");
    }

    IEnumerator OnPlayCycle()
    {
        yield return new WaitForSeconds(0.1f);

        while (isOver)
        {
            Transform vfxR = Instantiate(m_Vfx_LevelUp) as Transform;
            vfxR.parent = m_VFXHolder;
            vfxR.localPosition = new Vector3(520, 0, 0);
            vfxR.localScale = Vector3.one;
            // Copying the holder's layer keeps each effect on the same layer as the holder.
            vfxR.gameObject.layer = m_VFXHolder.gameObject.layer;

            Transform vfxL = Instantiate(m_Vfx_LevelUp) as Transform;
            vfxL.parent = m_VFXHolder;
            vfxL.localPosition = new Vector3(-520, 0, 0);
            vfxL.localScale = Vector3.one;
            vfxL.gameObject.layer = m_VFXHolder.gameObject.layer;

            // A pair of effects appears at x 520 and -520 each second, until isOver is false or
            // the coroutine is stopped.
            yield return new WaitForSeconds(1.0f);
        }
    }
}
