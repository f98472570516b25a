/*
 * One element bar. Its fill sprite animates toward a target value, and a full effect is spawned
 * once the bar reaches the maximum.
 */
using UnityEngine;
using System.Collections;
using TheGate;

public class IngameElementItem : MonoBehaviour {
	[SerializeField]
	Transform m_FullVFXPrefab;
	[SerializeField]
	Transform m_FillVFXPrefab;
	[SerializeField]
	NGUISprite m_FillSprite;
	[SerializeField]
	Transform m_VFXHolder;
	
	/// <summary>
	/// m_Target is where the bar is heading, and m_Value is the shown amount that Update raises
	/// toward it.
	/// </summary>
	int m_Target;
	int m_Value;
	
	Transform m_FullVFX;
	
	public bool IsFull
	{
		get { return m_Value >= MainGame.maxElemenet; }
	}
	
	/// <summary>
	/// The fill rises by one whole bar per second, and m_Value follows the fill truncated to an
	/// int. With a maximum of 100, going from 20 to 60 takes about 0.4 seconds. Only increases
	/// animate; a lower target needs SetValue.
	/// </summary>
	void Update()
	{
		if (m_Value < m_Target)
		{
			float target = (float)m_Target / MainGame.maxElemenet;
			float cur = m_FillSprite.fillAmount;
			cur += Time.deltaTime*1.0f;
			if (cur >= target)
			{
				SetValue( m_Target );
			}
			else
			{
				m_Value = (int)(MainGame.maxElemenet * cur);
				m_FillSprite.fillAmount = cur;
			}
		}
	}
	
	/// <summary>
	/// The target is clamped to 0 up to the maximum, so any excess is dropped. Each call spawns a
	/// fill effect 1.2 seconds later, even when the bar is already capped.
	/// </summary>
	public void Add( int delta )
	{
		m_Target += delta;
		m_Target = Mathf.Clamp(m_Target, 0, MainGame.maxElemenet);
		StartCoroutine(fillCoroutine());
	}
	
	IEnumerator fillCoroutine()
	{
		yield return new WaitForSeconds(1.2f);
		
		Transform vfx = Instantiate( m_FillVFXPrefab, m_VFXHolder.position, Quaternion.identity ) as Transform;
		vfx.parent = m_VFXHolder;
	}
	
	/// <summary>
	/// Jumps straight to value with no animation, then creates or removes the full effect to match.
	/// </summary>
	public void SetValue( int value )
	{
		m_Target = value;
		m_Value = value;
		m_FillSprite.fillAmount = (float)m_Target/((float)MainGame.maxElemenet);
		
		if (m_Target >= MainGame.maxElemenet)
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
	}
}
