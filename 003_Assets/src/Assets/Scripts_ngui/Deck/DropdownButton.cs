using UnityEngine;

// A top-bar tab that opens a drop-down list (Panel_DropDown); when the list closes with no choice made, the tab that was selected before is selected again.
public class DropdownButton : MonoBehaviour
{
    int m_PrevTab;

    public virtual void OnClick()
    {
        m_PrevTab = Panel_TopUI.Instance.GetTab();
    }

    public void FinishSelect(bool valid)
    {
        if (!valid)
        {
            Panel_TopUI.Instance.SetTab(m_PrevTab);
        }
    }
}
