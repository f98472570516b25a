/*
 * Shows a progress value on a slider and as a whole-number percentage label.
 */
using UnityEngine;

public class androidPkgProgression : MonoBehaviour {
	public NGUISlider thisSlider;

	public NGUILabel currentPercentage;

	// Use this for initialization
	void Start () {
		thisSlider = gameObject.GetComponent<NGUISlider>();
	}
	
	void progressMore(float val)
	{
		this.thisSlider.sliderValue = val;
		float val2 = val * 100f;
		// Truncates rather than rounds, so 0.456 shows as 45%.
		int bit = (int)val2;
		this.currentPercentage.text = bit.ToString() + "%";
		
		Debug.Log(bit.ToString() + "%");
	}
}
