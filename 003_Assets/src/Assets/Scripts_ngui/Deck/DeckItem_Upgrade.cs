/*
 * Card tile for the upgrade screen that keeps the card's element and, in PlayVFX, spawns two
 * effect prefabs chosen by that element in front of the tile, plays one trail clip and fades the
 * card's widgets to transparent.
 */
using UnityEngine;

public class DeckItem_Upgrade : DeckItem {

	[SerializeField] Transform[] m_VFX;
	[SerializeField] Transform[] m_CenterVFX;

	[SerializeField] int m_AnimationIndex=0;
	
	int m_Element;
	
	static string[] ClipName ={"FX_Soul_Trail_01"
			                  ,"FX_Soul_Trail_02"
							  ,"FX_Soul_Trail_03"
							  ,"FX_Soul_Trail_04"
							  ,"FX_Soul_Trail_05"
							  ,"FX_Soul_Trail_06"
							  ,"FX_Soul_Trail_07"
							  ,"FX_Soul_Trail_08"
							  ,"FX_Soul_Trail_09"
							  ,"FX_Soul_Trail_10"};
	
	public int Element
	{
		get{return m_Element;}
	}
	
	public override void Set (CardInfo cardInfo)
	{
		base.Set(cardInfo);		
		m_Element = cardInfo.Data.Element;
	}
	
	public void PlayVFX()
	{
		// m_Element indexes both effect arrays, so each array needs an entry for every element
		// value; ClipName has ten entries, so m_AnimationIndex must be 0 to 9.
		Transform vfx = Instantiate(m_CenterVFX[m_Element]) as Transform;
		Transform trans = this.transform;
		vfx.parent = trans;
		vfx.localPosition = Vector3.forward * -5;
		
		vfx = Instantiate(m_VFX[m_Element]) as Transform;
		vfx.parent = trans;
		vfx.localPosition = Vector3.forward * -5;
		vfx.animation.Play(ClipName[m_AnimationIndex]);
		
		NGUIWidget[] widgets = Card.gameObject.GetComponentsInChildren<NGUIWidget>();
		foreach(NGUIWidget w in widgets)
		{
			TweenAlpha.Begin(w.gameObject, 0.5f, 0);
		}
	}
}
