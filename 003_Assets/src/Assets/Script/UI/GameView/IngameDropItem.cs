/*
 * Keeps running totals of picked-up items for three item IDs and shows each in its own label.
 * Start subscribes to the menu's pickup event and OnDestroy removes the handler. Each pickup adds
 * its count to the matching total, rewrites that label and pulses the linked tween object.
 */
using UnityEngine;

public class IngameDropItem : MonoBehaviour {
	
	[SerializeField]
	private NGUILabel m_Money;
	[SerializeField]
	private NGUILabel m_CardItem;
	[SerializeField]
	private NGUILabel m_OtherItem;
	
	[SerializeField]
	private GameObject m_TweenMoney = null;
	[SerializeField]
	private GameObject m_TweenCardItem = null;
	[SerializeField]
	private GameObject m_TweenOtherItem = null;
	
	private int m_ConiMoney;
	private int m_CardNum;
	private int m_OtherNum;
	
	void Start () {
		MenuObject.Instance.onPickupObject += On_PickupObject;
		Init();
	}
	
	void OnDestroy()
	{
		MenuObject.Instance.onPickupObject -= On_PickupObject;
	}
	
	void Update () {
		
	}
	
	private void Init()
	{
		m_ConiMoney = 0;
		m_CardNum = 0;
		m_OtherNum = 0;
	}
	
	/// <summary>
	/// A count of 0 changes nothing, and an ItemID other than 99999, 40001 or 40002 is ignored.
	/// Init sets the totals to 0 at Start, and nothing resets them after that.
	/// </summary>
	private void On_PickupObject( Vector3 positon, int ItemID, int count )
	{
		if (count == 0) 
		{
			return;	
		}
		
		if(ItemID == 99999)
		{
			m_ConiMoney += count;
			toScaleObj(m_TweenMoney);
			m_Money.text = m_ConiMoney.ToString();
		}
		
		if(ItemID == 40001)
		{
			m_CardNum += count;
			toScaleObj(m_TweenCardItem);
			m_CardItem.text = m_CardNum.ToString();
		}
		
		if(ItemID == 40002)
		{
			m_OtherNum += count;
			toScaleObj(m_TweenOtherItem);
			m_OtherItem.text = m_OtherNum.ToString();
		}
	}
	
	/// <summary>
	/// Resetting the scale to 1 first makes a pickup that arrives mid-pulse start from the normal
	/// size. The curve peaks at its midpoint and falls back to 0, so the 0.3 second pulse ends at
	/// the starting scale.
	/// </summary>
	private void toScaleObj(GameObject gObj)
	{
		gObj.transform.localScale = new Vector3(1,1,1);
		TweenScale t_TweenScale = TweenScale.Begin (gObj, 0.3f, new Vector3(1.5f,1.5f,1));
		t_TweenScale.animationCurve = new AnimationCurve( new Keyframe(0,0,0,1),new Keyframe(.5f,1.5f,.5f,.5f),new Keyframe(1,0,0,0));
	}
}
