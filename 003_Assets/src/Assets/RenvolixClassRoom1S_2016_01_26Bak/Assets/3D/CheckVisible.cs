/*
 * Forwards this object's renderer visibility changes to OnVisible subscribers as true or false,
 * and reports the current visibility when asked.
 */
using UnityEngine;

public class CheckVisible : MonoBehaviour {


	public  event CallbackDelegateBool OnVisible;

	void OnBecameVisible() {
		if(OnVisible!=null)
			OnVisible(true);
	}

	void OnBecameInvisible() {
		if(OnVisible!=null)
			OnVisible(false);
	}

	public bool IsVisible()
	{
		return this.gameObject.renderer.isVisible;
	}

}
