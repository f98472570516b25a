using UnityEngine;

// Fades the alpha of its renderer's material to a target value over fadeTime seconds, after delayTime seconds.
public class ColorFade : MonoBehaviour
{
	float fromAlpha;
	float toAlpha;
	float fadeTime;
	float delayTime;
	float timer;

	public void Init(float targetAlpha, float _fadeTime, float _delayTime)
	{
		fromAlpha = GetComponent<Renderer>().material.color.a;
		toAlpha = targetAlpha;
		fadeTime = _fadeTime;
		delayTime = _delayTime;
		timer = 0f;
		enabled = true;
	}

	void Update()
	{
		timer += Time.deltaTime;
		if (timer < delayTime)
		{
			return;
		}
		float t = fadeTime > 0f ? Mathf.Clamp01((timer - delayTime) / fadeTime) : 1f;
		Material material = GetComponent<Renderer>().material;
		Color color = material.color;
		color.a = Mathf.Lerp(fromAlpha, toAlpha, t);
		material.color = color;
		if (t >= 1f)
		{
			enabled = false;
		}
	}
}
