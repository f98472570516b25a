/*
 * Shows the hard-mode drop display in place of the normal object and passes the map ID on to it.
 */
using UnityEngine;

public class MissionModelShowItem : MonoBehaviour
{
    [SerializeField]
    private HardModelDropOutItem m_HardModel;
    [SerializeField]
    private GameObject m_Normal;

	void Start () 
    {
	
	}

    public void UpdateModelType()
    {
        NGUITools.SetActive(m_HardModel.gameObject, true);
        NGUITools.SetActive(m_Normal, false);
    }

    public void UpdateInfo(int mapID)
    {
        m_HardModel.Set(mapID);
    }
	
}
