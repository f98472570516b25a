// Stands in for NGUI 2.x's tweens under their names (UITweener as NGUITweener, TweenAlpha/Color/Position/Rotation/Scale/
// Transform): each moves its value from `from` to `to` over `duration` on the frame loop, then calls onFinished. Like the
// toolkit's (ignoreTimeScale on by default) they run on real time, so a dialog's tween still ends while a battle is paused.
using System;
using UnityEngine;

public class NGUITweener : MonoBehaviour
{
	public enum Method { Linear, EaseOut, EaseInOut, CubicOut }
	/// <summary>
	/// This stub has no Loop style, unlike NGUI's UITweener, whose Style also offers Loop, which
	/// restarts from the beginning each cycle.
	/// </summary>
	public enum Style { Once, PingPong }
	public delegate void OnFinished(NGUITweener tween);

	public Method method = Method.Linear;
	public Style style = Style.Once;
	public AnimationCurve animationCurve;
	public float duration = 1f;
	public OnFinished onFinished;

	float mFactor;
	float mAmountPerDelta = 1f;

	float amountPerDelta { get { return Math.Sign(mAmountPerDelta) * (duration > 0f ? 1f / duration : 1000f); } }

	void Update()
	{
		mFactor += amountPerDelta * Time.unscaledDeltaTime;
		if (style == Style.PingPong)
		{
			if (mFactor > 1f) { mFactor = 1f - (mFactor - (float)Math.Floor(mFactor)); mAmountPerDelta = -mAmountPerDelta; }
			else if (mFactor < 0f) { mFactor = -mFactor; mFactor -= (float)Math.Floor(mFactor); mAmountPerDelta = -mAmountPerDelta; }
			Sample(mFactor, false);
		}
		else if (mFactor > 1f || mFactor < 0f)
		{
			mFactor = Mathf.Clamp01(mFactor);
			Sample(mFactor, true);
			enabled = false;
			if (onFinished != null) onFinished(this);
		}
		else Sample(mFactor, false);
	}

	public void Sample(float factor, bool isFinished)
	{
		float val = Mathf.Clamp01(factor);
		if (method == Method.EaseOut) val = Mathf.Sin(0.5f * Mathf.PI * val);
		else if (method == Method.EaseInOut) val = val - Mathf.Sin(val * 2f * Mathf.PI) / (2f * Mathf.PI);
		else if (method == Method.CubicOut) val = 1f - (1f - val) * (1f - val) * (1f - val);
		// animationCurve is never read in this stub; NGUI's UITweener passes the eased value
		// through animationCurve.Evaluate before OnUpdate when a curve is set.
		OnUpdate(val);
	}

	public void Play(bool forward)
	{
		mAmountPerDelta = forward ? 1f : -1f;
		enabled = true;
	}

	public void Reset()
	{
		mFactor = mAmountPerDelta < 0f ? 1f : 0f;
		Sample(mFactor, false);
	}

	protected virtual void OnUpdate(float factor) { }

	protected static T Begin<T>(GameObject go, float duration) where T : NGUITweener
	{
		T comp = go.GetComponent<T>();
		if (comp == null) comp = go.AddComponent<T>();
		comp.duration = duration;
		comp.mFactor = 0f;
		comp.mAmountPerDelta = 1f;
		comp.style = Style.Once;
		comp.onFinished = null;
		comp.enabled = true;
		return comp;
	}
}

public class TweenAlpha : NGUITweener
{
	public float from = 1f, to = 1f;

	public float alpha
	{
		get { NGUIWidget w = GetComponent<NGUIWidget>(); return w != null ? w.alpha : to; }
		set { NGUIWidget w = GetComponent<NGUIWidget>(); if (w != null) w.alpha = value; }
	}

	protected override void OnUpdate(float factor) { alpha = Mathf.Lerp(from, to, factor); }

	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha comp = Begin<TweenAlpha>(go, duration);
		comp.from = comp.alpha;
		comp.to = alpha;
		return comp;
	}
}

public class TweenColor : NGUITweener
{
	public Color from = Color.white, to = Color.white;

	public Color color
	{
		// Only an NGUIWidget on the object is read or tinted in this stub; NGUI's TweenColor also
		// drives a renderer's material colour or a Light.
		get { NGUIWidget w = GetComponent<NGUIWidget>(); return w != null ? w.color : to; }
		set { NGUIWidget w = GetComponent<NGUIWidget>(); if (w != null) w.color = value; }
	}

	protected override void OnUpdate(float factor) { color = Color.Lerp(from, to, factor); }

	public static TweenColor Begin(GameObject go, float duration, Color color)
	{
		TweenColor comp = Begin<TweenColor>(go, duration);
		comp.from = comp.color;
		comp.to = color;
		return comp;
	}
}

public class TweenPosition : NGUITweener
{
	public Vector3 from, to;

	protected override void OnUpdate(float factor) { transform.localPosition = from * (1f - factor) + to * factor; }

	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		TweenPosition comp = Begin<TweenPosition>(go, duration);
		comp.from = go.transform.localPosition;
		comp.to = pos;
		return comp;
	}
}

public class TweenRotation : NGUITweener
{
	public Quaternion from, to;

	protected override void OnUpdate(float factor) { transform.localRotation = Quaternion.Slerp(from, to, factor); }

	public static TweenRotation Begin(GameObject go, float duration, Quaternion rot)
	{
		TweenRotation comp = Begin<TweenRotation>(go, duration);
		comp.from = go.transform.localRotation;
		comp.to = rot;
		return comp;
	}
}

public class TweenScale : NGUITweener
{
	public Vector3 from = Vector3.one, to = Vector3.one;

	protected override void OnUpdate(float factor) { transform.localScale = from * (1f - factor) + to * factor; }

	public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		TweenScale comp = Begin<TweenScale>(go, duration);
		comp.from = go.transform.localScale;
		comp.to = scale;
		return comp;
	}
}

// Moves, turns and scales its object from `from` (or where it was) to `to`, in world space.
public class TweenTransform : NGUITweener
{
	[NonSerialized] public Transform from, to;
	Vector3 mPos, mScale;
	Quaternion mRot;

	protected override void OnUpdate(float factor)
	{
		if (to == null) return;
		Vector3 pos = from != null ? from.position : mPos;
		Quaternion rot = from != null ? from.rotation : mRot;
		Vector3 scale = from != null ? from.localScale : mScale;
		transform.position = pos * (1f - factor) + to.position * factor;
		transform.localScale = scale * (1f - factor) + to.localScale * factor;
		transform.rotation = Quaternion.Slerp(rot, to.rotation, factor);
	}

	public static TweenTransform Begin(GameObject go, float duration, Transform to) { return Begin(go, duration, null, to); }

	public static TweenTransform Begin(GameObject go, float duration, Transform from, Transform to)
	{
		TweenTransform comp = Begin<TweenTransform>(go, duration);
		comp.from = from;
		comp.to = to;
		comp.mPos = go.transform.position;
		comp.mRot = go.transform.rotation;
		comp.mScale = go.transform.localScale;
		return comp;
	}
}
