/*
 * Sets the label's text and multiplies its current font size by scale, truncated to an int.
 */
using UnityEngine;

public class IngameFloatText : MonoBehaviour {
	[SerializeField]
	NGUILabel m_ShowText;
	
	public void SetText( string text, float scale )
	{
		m_ShowText.text = text;
		m_ShowText.fontSize = (int)(m_ShowText.fontSize * scale);
	}
}
