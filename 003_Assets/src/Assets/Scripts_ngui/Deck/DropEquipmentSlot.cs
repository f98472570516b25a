/*
 * Slot that passes equipment set, clear and lookup calls on to its EquipHolder; m_EquipHolder must
 * be assigned before any of them run.
 */
using UnityEngine;

public class DropEquipmentSlot : MonoBehaviour {

	[SerializeField] protected EquipHolder m_EquipHolder;
	
	public EquipItem Equipment
	{
		get{return m_EquipHolder.Equip;}
	}
	
	protected virtual void Start()
	{
	}
	
	public virtual void Set(EquipmentInfo info)
	{
		m_EquipHolder.Set(info);
	}
	
	public virtual void MakeEmpty()
	{
		m_EquipHolder.MakeEmpty();
	}
	
	public EquipHolder GetCardHolder()
	{
		return m_EquipHolder;
	}
}
