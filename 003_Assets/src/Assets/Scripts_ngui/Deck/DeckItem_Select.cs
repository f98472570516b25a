/*
 * Card tile for deck selection screens that adds a stats panel and two kinds of highlight to the
 * base DeckItem. Stats visibility is a static flag shared by every instance, so Start and Set both
 * reapply the last value. Select and SelectBound each clear both highlight groups first, so only
 * one kind shows at a time.
 */
using UnityEngine;

public class DeckItem_Select : DeckItem
{
	[SerializeField] protected CardStats m_StatsPanel;
	[SerializeField] NGUISprite[] m_SelectSprite;
	[SerializeField] protected GameObject[] m_SelectBoundSprite;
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
		
		if(m_StatsPanel!=null)
		{
			m_StatsPanel.Set(cardInfo);
		}
		
		OnStats(m_ShowStats);
	}
	
	public void Select(bool val)
	{
		UnSelect();

		foreach(NGUISprite s in m_SelectSprite)
		{
			NGUITools.SetActive(s.gameObject, val);
		}
		
		isSelected = val;
	}
	
	void UnSelect()
	{
		bool val = false;
		foreach(NGUISprite s in m_SelectSprite)
		{
			NGUITools.SetActive(s.gameObject, val);
		}

		foreach(GameObject o in m_SelectBoundSprite)
		{
			NGUITools.SetActive(o, val);
		}
	}
	
	public void SelectBound(bool val)
	{
		UnSelect();
		
		foreach(GameObject o in m_SelectBoundSprite)
		{
			NGUITools.SetActive(o, val);
		}

		isSelected = val;
	}
	
	public virtual bool CanSelect()
	{
		return true;
	}
	
	/// <summary>
	/// Hides the panel while no card is set, but still stores the requested value so later tiles
	/// pick it up.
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
