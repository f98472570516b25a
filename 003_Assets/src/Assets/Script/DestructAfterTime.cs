using UnityEngine;

// Destroys its object once `time` seconds have passed (the time may be changed while it runs).
public class DestructAfterTime : MonoBehaviour
{
	public float time = 1f;

	void Update()
	{
		time -= Time.deltaTime;
		if (time <= 0f)
		{
			Destroy(gameObject);
		}
	}
}
