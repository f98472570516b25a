/*
 * Shows the circular effect while the linked skill item holds a skill and IsSkillCD reports it
 * ready. With no item or no skill, the effect stays hidden.
 */
using UnityEngine;

public class IngameSkillRad : MonoBehaviour {
	[SerializeField]
    private IngameSkillItem m_IngameSkillItem;
	[SerializeField]
    private CirCumVFX1 m_CirCumVFX1;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (m_IngameSkillItem != null && m_IngameSkillItem.GetSkillInfo() != null)
        {
			if (m_IngameSkillItem.IsSkillCD())
            {
                NGUITools.SetActive(m_CirCumVFX1.gameObject, true);
            }
            else
            {
                NGUITools.SetActive(m_CirCumVFX1.gameObject, false);
            }
        }
        else
        {
            NGUITools.SetActive(m_CirCumVFX1.gameObject, false);

        }
	}
}
