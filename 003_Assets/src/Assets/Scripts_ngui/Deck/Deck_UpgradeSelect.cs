/*
 * Upgrade-screen card tile that handles its stats panel the same way DeckItem_Select does, but
 * through its own static m_ShowStats flag. Select hides both bound markers whenever both are
 * assigned, whatever val is, and then records val.
 */
using UnityEngine;

public class Deck_UpgradeSelect : DeckItem
{
	[SerializeField] protected CardStats m_StatsPanel;
    [SerializeField] GameObject m_NoBound;
    [SerializeField] GameObject m_Bound;
    
    public bool isSelected = false;
	protected static bool m_ShowStats = false;
	
	protected override void Start()
	{
		base.Start ();
		OnStats(m_ShowStats);
	}
	
	public override void Set (CardInfo cardInfo)
	{
		base.Set(cardInfo);
		if(m_StatsPanel != null)
		{
			m_StatsPanel.Set(cardInfo);
		}
		
		OnStats(m_ShowStats);
	}
	
	public void Select(bool val)
	{
	    if ((m_Bound != null) && (m_NoBound != null))
	    {
	        NGUITools.SetActive(m_Bound, false);
	        NGUITools.SetActive(m_NoBound, false);
	    }

		isSelected = val;
	}
	
	public virtual bool CanSelect()
	{
		return true;
	}
	
	/// <summary>
	/// Stores show even when there is no panel, so the next tile's Start or Set uses it.
	/// </summary>
	void OnStats(bool show)
	{
		if(m_StatsPanel != null)
		{
			if(Card != null)
			{
				NGUITools.SetActive(m_StatsPanel.gameObject, show);
			}
			else
			{
				NGUITools.SetActive(m_StatsPanel.gameObject, false);
			}
		}
		
		m_ShowStats = show;
	}
}
