// Stands in for NGUI 2.x's layout and scrolling pieces under NGUI* names: UIGrid, UITable, UIDraggablePanel,
// UIDragPanelContents, UIScrollBar and SpringPanel. They place and move transforms; nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine;

// Lays the active children out in a line of cells cellWidth apart.
public class NGUIGrid : MonoBehaviour
{
	public float cellWidth = 200f;
	public float cellHeight = 200f;

	public void Reposition()
	{
		int x = 0;
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform t = transform.GetChild(i);
			if (!t.gameObject.activeSelf) continue;
			t.localPosition = new Vector3(cellWidth * x++, 0f, t.localPosition.z);
		}
	}
}

// Lays the active children out in a row by their widgets' sizes, padding around each.
public class NGUITable : MonoBehaviour
{
	public Vector2 padding = Vector2.zero;

	public void Reposition()
	{
		float xOffset = 0f;
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform t = transform.GetChild(i);
			if (!t.gameObject.activeSelf) continue;
			Bounds b = NGUIMath.CalculateRelativeWidgetBounds(t);
			Vector3 pos = t.localPosition;
			pos.x = xOffset + padding.x - b.min.x;
			pos.y = -(padding.y + b.min.y + b.size.y);
			t.localPosition = pos;
			xOffset += b.size.x + padding.x * 2f;
		}
	}
}

// A scrolled view: the game moves its content, which keeps its position.
public class NGUIDraggablePanel : MonoBehaviour
{
	public Vector3 scale = new Vector3(1f, 0f, 0f);
	public Action onDragFinished;
	NGUIPanel mPanel;
	Vector3 mStart;

	public NGUIPanel panel { get { return mPanel; } }

	void Awake()
	{
		mPanel = GetComponent<NGUIPanel>();
		mStart = transform.localPosition;
	}

	public void MoveRelative(Vector3 relative)
	{
		transform.localPosition += relative;
		MoveClip(mPanel, relative);
	}

	// the panel's clipping moves against its content, so what is shown moves with the content
	internal static void MoveClip(NGUIPanel panel, Vector3 relative)
	{
		if (panel == null) return;
		Vector4 cr = panel.clipRange;
		cr.x -= relative.x;
		cr.y -= relative.y;
		panel.clipRange = cr;
	}

	public void ResetPosition()
	{
		MoveRelative(mStart - transform.localPosition);
	}

	public void Scroll(float delta)
	{
		MoveRelative(scale * delta);
	}

	public void Press(bool pressed)
	{
		if (!pressed && onDragFinished != null) onDragFinished();
	}

	// No content sizes are measured here, so the content is never out of bounds.
	public bool RestrictWithinBounds(bool instant) { return false; }
}

public class NGUIDragPanelContents : MonoBehaviour
{
	public NGUIDraggablePanel draggablePanel;
}

public class NGUIScrollBar : MonoBehaviour
{
	public Action<NGUIScrollBar> onChange;
	public Action onDragFinished;
}

// Springs a panel towards target on the frame loop, then calls onFinished.
public class SpringPanel : MonoBehaviour
{
	public Vector3 target;
	public float strength = 10f;
	public Action onFinished;

	void Update()
	{
		Vector3 before = transform.localPosition;
		int ms = (int)Math.Round(Math.Min(Time.deltaTime, 1f) * 1000f);
		float f = 1f - (float)Math.Pow(1f - Mathf.Clamp01(0.001f * strength), ms);
		transform.localPosition = Vector3.Lerp(before, target, f);
		NGUIDraggablePanel.MoveClip(GetComponent<NGUIPanel>(), transform.localPosition - before);
		if ((target - transform.localPosition).magnitude < 0.001f)
		{
			transform.localPosition = target;
			enabled = false;
			if (onFinished != null) onFinished();
		}
	}

	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPanel sp = go.GetComponent<SpringPanel>();
		if (sp == null) sp = go.AddComponent<SpringPanel>();
		sp.target = pos;
		sp.strength = strength;
		sp.onFinished = null;
		sp.enabled = true;
		return sp;
	}
}
