/*
 * Polls every 0.2 seconds and destroys this object once it has no children.
 */
using UnityEngine;

public class WhenChildlessDestroySelf : MonoBehaviour {

	// Use this for initialization
	void Start () {
		InvokeRepeating("Check", 0.2f, 0.2f);
	}
	
	void Check() {
		if(transform.childCount == 0) {
			CancelInvoke();
			Destroy(gameObject);
		}
	}
}
