/*
 * Fades a line renderer out over lifetime seconds while its two ends track optional transforms,
 * then destroys the object.
 */
using UnityEngine;

public class TrailScript : MonoBehaviour {
	public float lifetime = 0.5f;
	private float life = 0.5f;
	private LineRenderer lineRenderer;
	
	[SerializeField]private float m_StartAlpha;
	[HideInInspector]public Transform followPoint1;
	[HideInInspector]public Transform followPoint2;
	
	void Awake() {
		life = lifetime;
		lineRenderer = gameObject.GetComponent<LineRenderer>();
	}
	
	void Update() {
		life -= Time.deltaTime;
		// Remaining fraction, 1 down to 0: with lifetime 0.5, after 0.25 seconds it is 0.5.
		float half = life / lifetime;
		lineRenderer.SetColors(new Color(1,1,1,m_StartAlpha * half),new Color(1,1,1,half));
		
		if(life <= 0) {
			Destroy(this.gameObject);	
		}
		
		if(followPoint1 != null)
		{
			lineRenderer.SetPosition(0,followPoint1.position);
		}
		if(followPoint2 != null)
		{
			lineRenderer.SetPosition(1,followPoint2.position);
		}
	}
}
