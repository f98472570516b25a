/*
 * Set adds item slots to the grid. SetBtnAndLabel gives the button its text and the action that
 * BtnDelegate runs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

// The reward dialog (DayRewardInfo_Dlg): the items a reward gives, and one button whose label and action the caller sets.
public class Panel_DayRewardInfo : MonoBehaviour
{
    [SerializeField]
    NGUIGrid m_Grid;
    [SerializeField]
    BagItem m_ItemPrefab;
    [SerializeField]
    XUIButton m_Btn;
    [SerializeField]
    NGUILabel m_BtnLabel;

    Action m_BtnAction;

    void Awake()
    {
        m_Btn.AddClickDelegate(BtnDelegate);
    }

    public void Set(int id, int num)
    {
        // Each call adds a slot and nothing clears the grid, so repeated calls accumulate.
        NGUITools.AddChild(m_Grid.gameObject, m_ItemPrefab.gameObject).GetComponent<BagItem>().Set(id, num);
        m_Grid.Reposition();
    }

    public void Set(mapIntInt items)
    {
        foreach (KeyValuePair<int, int> item in items)
            Set(item.Key, item.Value);
    }

    public void SetBtnAndLabel(string label, Action action)
    {
        m_BtnLabel.text = label;
        m_BtnAction = action;
    }

    void BtnDelegate(GameObject obj)
    {
        // With no action set, a click does nothing.
        if (m_BtnAction != null)
            m_BtnAction();
    }
}
