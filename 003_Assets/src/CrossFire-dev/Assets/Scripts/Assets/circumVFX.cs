/*
 * Spawns two copies of an effect prefab as children and hides this object. Each frame it orbits
 * both copies around it at radius 120, with the second kept 160 radians ahead of the first.
 */
using UnityEngine;

public class circumVFX : MonoBehaviour {
	[SerializeField] private Transform m_VfxCDSkill;

	private Transform[] m_Vfx;
	private float m_Angle;
	private bool isRate;
	private float m_Current;
	private int m_AddAngle = 160;
	private float m_r = 120f;
	private float m_speed = 0.045f;
	private float m_Interval = 0.025f;
	// Use this for initialization
	void Start () {
		On_PlaySkillCD();
		NGUITools.SetActive(gameObject, false);
	}

	void Update()
	{
		Rate();
	}

	void Rate()
	{
		if(m_Vfx == null) return;

		m_Angle += m_speed;

		// Wraps the growing angle to keep it small; the step is applied per frame, not per second.
		if(m_Angle >= 10000) m_Angle %= 10000;

		m_Vfx[0].localPosition = new Vector3(Mathf.Sin(m_Angle)* m_r, Mathf.Cos(m_Angle) * m_r, -15);

		float angle = m_Angle + m_AddAngle;

		m_Vfx[1].localPosition = new Vector3(Mathf.Sin(angle)* m_r, Mathf.Cos(angle) * m_r, -15);
	}

	void On_PlaySkillCD()
	{
		m_Vfx = new Transform[2];

		int _angle = 0;

		m_Angle = _angle;

		for(int i = 0; i < m_Vfx.Length; i++)
		{
			Transform obj = Instantiate(m_VfxCDSkill) as Transform;
			Transform parent = transform;
		
			m_Vfx[i] = obj;
			obj.parent = parent;
			obj.localPosition = new Vector3(Mathf.Cos(_angle) * m_r, Mathf.Sin(m_Angle) * m_r, -15);
			obj.localScale = Vector3.one;
			// Copies this object's layer so the copies are culled and rendered like their parent.
			obj.gameObject.layer = parent.gameObject.layer;

			_angle += m_AddAngle;
		}

		Rate();
	}
}
