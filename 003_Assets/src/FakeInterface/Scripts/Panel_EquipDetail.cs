/*
 * Equipment detail dialog that forwards an item id or an EquipmentInfo to its EquipHolder. When
 * its optional button is clicked, it destroys the dialog named after this GameObject. Its members
 * are virtual or protected so subclasses can change them.
 */
using UnityEngine;

public class Panel_EquipDetail : MonoBehaviour {
	[SerializeField]
	protected EquipHolder m_Holder;
	[SerializeField]
	protected XUIButton m_Btn ;

	protected virtual void Start () {
		if(m_Btn != null)
		{
			m_Btn.AddClickDelegate(CloseDelegate);
		}
	}
	
	public virtual void Set(int id)
	{
		m_Holder.Set(id);
	}
	
	public virtual void Set(EquipmentInfo info)
	{
		m_Holder.Set(info);
	}
	
	public void CloseDelegate(GameObject obj)
	{
		Close();
	}
	
	protected void Close()
	{
		PanelManagerCtrl.DestroyDialog(gameObject.name);
	}
}
