using UnityEngine;

// Flies its object from startPosition to endPosition along a quadratic Bezier curve bent by anchorPoint, then removes it.
public class BezierVFX : MonoBehaviour
{
	public Vector3 startPosition;
	public Vector3 endPosition;
	public Vector3 anchorPoint;
	public float flyTime = 1f;

	float timer;

	void Update()
	{
		timer += Time.deltaTime;
		float t = Mathf.Clamp01(timer / flyTime);
		float u = 1f - t;
		transform.position = startPosition * (u * u) + anchorPoint * (2f * u * t) + endPosition * (t * t);
		if (t >= 1f)
		{
			Destroy(gameObject);
		}
	}
}
