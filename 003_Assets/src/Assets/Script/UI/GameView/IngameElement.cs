/*
 * Element gauge panel with four IngameElementItem bars that fill as agents kill enemies. When any
 * bar is full, the base button opens a panel for spending one full element. Start wires every
 * button and subscribes to the match-start and kill events, and OnDestroy unsubscribes them. A
 * kill adds points to the killer's element bar, and three seconds later UpdateState checks the
 * bars again to toggle the shared full effect and the base button. Using an element calls
 * MainGameUnity.UseItem, empties that bar and closes the panel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using TheGate;

public class IngameElement : MonoBehaviour {
	[SerializeField]
	public ComeoutHintArrow m_ComeOutHinArrow;
	/// <summary>
	/// Indexed by element number minus one. The click handlers treat index 0 as water, 1 as fire, 2
	/// as wind and 3 as earth.
	/// </summary>
	[SerializeField]
	List<IngameElementItem> m_Items;
	[SerializeField]
	Transform m_FullVFXPrefab;
	[SerializeField]
	private XUIButton m_BaseButton;
	[SerializeField]
	Transform m_VFXHolder;
	Transform m_FullVFX;
	[SerializeField]
	GameObject m_SelectPanel;
	[SerializeField]
	XUIButton m_WaterButton;
	[SerializeField]
	XUIButton m_FireButton;
	[SerializeField]
	XUIButton m_WindButton;
	[SerializeField]
	XUIButton m_EarthButton;
	[SerializeField]
	XUIButton m_CancelButton;

	[SerializeField]
	GameObject[] m_ButtonVFX;
	
	/// <summary>
	/// Set from activeInHierarchy in Start. While it is false, kills add no points.
	/// </summary>
	public bool IsEnabled{get;set;}
	
	void Start()
	{
		IsEnabled = gameObject.activeInHierarchy;
		m_BaseButton.AddClickDelegate( ClickDelegate );
		m_WaterButton.AddClickDelegate( ClickWaterDelegate );
		m_EarthButton.AddClickDelegate( ClickEarthDelegate );
		m_FireButton.AddClickDelegate( ClickFireDelegate );
		m_WindButton.AddClickDelegate( ClickWindDelegate );
		m_CancelButton.AddClickDelegate( ClickCancelDelegate );
		MenuObject.Instance.onAgentKill += On_KillEnemy;
		MenuObject.Instance.onMatchStart += On_GameStart;
	}
	
	void OnDestroy()
	{
		MenuObject.Instance.onAgentKill -= On_KillEnemy;
		MenuObject.Instance.onMatchStart -= On_GameStart;
	}
	
	/// <summary>
	/// Setting goes through the base or cancel button's OnClick, so opening and closing run the
	/// same checks as a tap. Setting the state it already has does nothing.
	/// </summary>
	public bool ShowSelect
	{
		get { return m_SelectPanel.activeSelf; }
		set
		{
			if (m_SelectPanel.activeSelf != value)
			{
				if (value)
				{
					m_BaseButton.OnClick();
				}
				else
				{
					m_CancelButton.OnClick();
				}
			}
		}
	}
	
	/// <summary>
	/// element is 1-based, so element 1 writes m_Items[0].
	/// </summary>
	public void SetValue( int element, int value )
	{
		m_Items[element-1].SetValue(value);
	}
	
	/// <summary>
	/// Does nothing once the game has ended. Each element button is enabled, and its glow shown,
	/// only when that bar is full, so m_ButtonVFX needs at least four entries.
	/// </summary>
	void ClickDelegate( GameObject obj )
	{
		if (MainGameUnity.Instance.game.GameEnd)
		{
			return;
		}
		m_SelectPanel.SetActive(true);
		
		m_WaterButton.isEnabled = m_Items[0].IsFull;
		m_FireButton.isEnabled = m_Items[1].IsFull;
		m_WindButton.isEnabled = m_Items[2].IsFull;
		m_EarthButton.isEnabled = m_Items[3].IsFull;
		
		for (int i = 0;i<4;i++)
		{
			m_ButtonVFX[i].SetActive(m_Items[i].IsFull);
		}
		
		m_ComeOutHinArrow.enabled = false;
		
	}
	
	/// <summary>
	/// The four element handlers differ only in item type and bar index, and after the game ends
	/// they only close the panel. The bar is emptied before UpdateState, so the full effect and
	/// base button turn off when no other bar is full.
	/// </summary>
	void ClickWaterDelegate( GameObject obj )
	{
		if (MainGameUnity.Instance.game.GameEnd)
		{
			m_SelectPanel.SetActive(false);
			return;
		}
		
		MainGameUnity.Instance.UseItem(GameItem.GI_TYPE.GI_TYPE_WATER_SKILL);
		m_Items[0].SetValue(0);
		UpdateState();
		m_SelectPanel.SetActive(false);
		
		ShowComeOutHinArrow();
	}
	
	void ClickFireDelegate( GameObject obj )
	{
		if (MainGameUnity.Instance.game.GameEnd)
		{
			m_SelectPanel.SetActive(false);
			return;
		}
		
		MainGameUnity.Instance.UseItem(GameItem.GI_TYPE.GI_TYPE_FIRE_SKILL);
		m_Items[1].SetValue(0);
		UpdateState();
		m_SelectPanel.SetActive(false);
		
		ShowComeOutHinArrow();
	}
	
	void ClickWindDelegate( GameObject obj )
	{
		if (MainGameUnity.Instance.game.GameEnd)
		{
			m_SelectPanel.SetActive(false);
			return;
		}
		
		MainGameUnity.Instance.UseItem(GameItem.GI_TYPE.GI_TYPE_WIND_SKILL);
		m_Items[2].SetValue(0);
		UpdateState();
		m_SelectPanel.SetActive(false);
		
		ShowComeOutHinArrow();
	}
	
	void ClickEarthDelegate( GameObject obj )
	{
		if (MainGameUnity.Instance.game.GameEnd)
		{
			m_SelectPanel.SetActive(false);
			return;
		}
		
		MainGameUnity.Instance.UseItem(GameItem.GI_TYPE.GI_TYPE_EARTH_SKILL);
		m_Items[3].SetValue(0);
		UpdateState();
		m_SelectPanel.SetActive(false);
		
		ShowComeOutHinArrow();
	}
	
	void ShowComeOutHinArrow()
	{
		m_ComeOutHinArrow.enabled = true;	
	}
	
	
	void ClickCancelDelegate( GameObject obj )
	{
		m_SelectPanel.SetActive(false);
		ShowComeOutHinArrow();
	}

	
	/// <summary>
	/// Loads the four bars straight from the game's elementPower array through SetValue, which
	/// skips the fill animation.
	/// </summary>
	void On_GameStart( int id, int difficult )
	{
		for (int i = 0;i<4;i++)
		{
			m_Items[i].SetValue(MainGameUnity.Instance.game.elementPower[i]);
		}
		UpdateState();
	}
	
	/// <summary>
	/// The killer's element picks the bar, so element 2 adds to m_Items[1]. Add clamps the total to
	/// the bar's maximum.
	/// </summary>
	void On_KillEnemy( AgentUnity killer, AgentUnity ag, int elementPoint )
	{
		if (IsEnabled)
		{
			int elementType = (int)killer.agent.element;
			m_Items[elementType-1].Add(elementPoint);
			StartCoroutine( addCoroutine() );
			
		}
	}
	
	/// <summary>
	/// IsFull reads the animated value that IngameElementItem.Update raises over time, so the three
	/// second wait gives it time to reach the target. After that, the game pauses if the base
	/// button is on, the game is still running, the player's level is below 3 and
	/// StartClientTutorial(103, 5) returns true.
	/// </summary>
	IEnumerator addCoroutine()
	{
		yield return new WaitForSeconds(3.0f);
		UpdateState();

		if (m_BaseButton.isEnabled && !MainGameUnity.Instance.game.GameEnd && PlayerInfomation.Instance.Level < 3 && TutorialManager.Instance.StartClientTutorial(103, 5))
		{
			MainGameUnity.Instance.PauseGame(true);
		}
	}
	
	/// <summary>
	/// There is at most one shared full effect. It is created under m_VFXHolder when any bar is
	/// full and destroyed when none are, and the base button follows the same test.
	/// </summary>
	void UpdateState()
	{
		bool hasfull = false;
		foreach( var item in m_Items )
		{
			if( item.IsFull )
			{
				hasfull = true;
			}
		}
		
		if( hasfull )
		{
			if( m_FullVFX == null )
			{
				m_FullVFX = Instantiate( m_FullVFXPrefab, m_VFXHolder.position, Quaternion.identity ) as Transform;
				m_FullVFX.parent = m_VFXHolder;
			}
		}
		else
		{
			if( m_FullVFX != null )
			{
				Destroy( m_FullVFX.gameObject );
				m_FullVFX = null;
			}
		}
		m_BaseButton.isEnabled = hasfull;
	}
}
