/*
 * Health bar over an agent, made of a slider for the value, a trailing hurt bar that shrinks to
 * meet it, and an optional element icon. Bars of every type except ally, elite and player hide
 * five seconds after their last change.
 */
using UnityEngine;

public class IngameHealthBar : MonoBehaviour {
	public const int PLAYER = 0;
	public const int ENEMY = 1;
	public const int ALLIE = 2;
	public const int ELITE = 3;
	
	const float hideTime = 5.0f;
	[SerializeField]
	private NGUISlider m_Bar;
	[SerializeField]
	private NGUISprite m_BarColor;
	[SerializeField]
	private Transform   m_HurtBar;
	[SerializeField]
	private NGUISprite  m_Element;
	
	public Transform trans;
	
	Transform m_Highlight;
	int m_Type;
	/// <summary>
	/// Real time at which the bar hides. 0 means no hide is pending.
	/// </summary>
	float m_HideTime;
	
	private float m_HurtSpeed;
	
	void Awake()
	{
		trans = transform;
	}
	
	/// <summary>
	/// Hiding uses the real-time clock, so it ignores the game's time scale. The hurt bar's shrink
	/// speed grows by 5 per second, reaching about 0.083 after one 60 fps frame, so large drops
	/// catch up quickly. The hurt bar never goes below the coloured bar and never reaches zero
	/// width, with a floor of 0.001.
	/// </summary>
	void Update()
	{
		if( m_HideTime>0 && m_HideTime < Time.realtimeSinceStartup )
		{
			Show(false);	
		}
		
		Vector3 l_BarColor = m_BarColor.transform.localScale;
		if (m_HurtBar.localScale.x > l_BarColor.x)
		{
			m_HurtSpeed += Time.deltaTime * 5.0f;
			float hurtValue = m_HurtBar.localScale.x - m_HurtSpeed;
			if (hurtValue < l_BarColor.x)
				hurtValue = l_BarColor.x;
			if (hurtValue <= 0)
				hurtValue = 0.001f;
			
			m_HurtBar.localScale = new Vector3( hurtValue, l_BarColor.y,l_BarColor.z);
		}	
		else
		{
			m_HurtBar.localScale = l_BarColor;
			m_HurtSpeed = 0;
		}
	}
	
	/// <summary>
	/// Element 3 uses sprite "E3", and 0 or below hides the icon.
	/// </summary>
	public void SetElement( int element )
	{
		if( element > 0 )
		{
			m_Element.spriteName = "E"+element;
		}
		else
		{
			m_Element.enabled = false;
		}
	}
	
	/// <summary>
	/// Only ENEMY and ALLIE change colours; other types keep the prefab's colours.
	/// </summary>
	public void SetType( int type )
	{
		m_Type = type;
		if( type == ENEMY )
		{
			m_BarColor.color = Color.red;
			m_HurtBar.GetComponent<NGUISprite>().color = new Color( 1, 0.5725490f, 0);
		}
		else if( type == ALLIE )
		{
			m_BarColor.color = new Color(1, 0.7764706f, 0);
			m_HurtBar.GetComponent<NGUISprite>().color = Color.yellow;
		}
	}
	
	/// <summary>
	/// Show(true) clears m_HideTime, so the hide time has to be set after it.
	/// </summary>
	public void SetValue( float value )
	{
		m_Bar.sliderValue = value;
		Show(true);
		if (m_Type != ALLIE && m_Type != ELITE && m_Type != PLAYER)
		{
			m_HideTime = Time.realtimeSinceStartup + hideTime;
		}
	}
	
	public void ShowHighlight( bool show )
	{
	}
	
	public void Show( bool val )
	{
		NGUITools.SetActive( m_Bar.gameObject, val );
		m_HideTime = 0;
	}
}
