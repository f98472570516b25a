/*
 * Plays the "step" entry of this object's SoundSet on this object.
 */
using UnityEngine;

public class PlayStepSound : MonoBehaviour {

	public void PlayStep()
	{
		GetComponent<SoundSet>().Play("step", gameObject);
	}
}
