/*
 * One dropdown entry with a label and a count badge; SetNum shows the badge only for counts above
 * zero, while SetText always shows it.
 */
using UnityEngine;

public class DropdownMenuItem : MonoBehaviour {
	[SerializeField] GameObject m_NewGroup;
	[SerializeField] NGUILabel m_NumText;
	[SerializeField] NGUILabel m_ButtonText;
	
	public void Set(string name)
	{
		m_ButtonText.text = name;
	}
	
	public void SetNum(int num)
	{
		m_NewGroup.SetActive(num > 0);
		m_NumText.text = num.ToString();
	}

    public void SetText(string text)
    {
        m_NewGroup.SetActive(true);
        m_NumText.text = text;
    }
}
