// Stands in for NGUI 2.x's layout and scrolling pieces under NGUI* names: UIGrid, UITable, UIDraggablePanel,
// UIDragPanelContents, UIScrollBar and SpringPanel. They place and move transforms; nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine;

// Lays the active children out in cells of cellWidth x cellHeight, maxPerLine to a line (0: one line).
public class NGUIGrid : MonoBehaviour
{
	public enum Arrangement { Horizontal, Vertical }

	public Arrangement arrangement = Arrangement.Horizontal;
	public int maxPerLine = 0;
	public float cellWidth = 200f;
	public float cellHeight = 200f;

	public void Reposition()
	{
		int x = 0, y = 0;
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform t = transform.GetChild(i);
			if (!t.gameObject.activeSelf) continue;
			float depth = t.localPosition.z;
			t.localPosition = arrangement == Arrangement.Horizontal
				? new Vector3(cellWidth * x, -cellHeight * y, depth)
				: new Vector3(cellWidth * y, -cellHeight * x, depth);
			if (++x >= maxPerLine && maxPerLine > 0) { x = 0; ++y; }
		}
	}
}

// Lays the active children out by their widgets' sizes, `columns` to a row (0: one row), padding around each.
public class NGUITable : MonoBehaviour
{
	public int columns = 0;
	public Vector2 padding = Vector2.zero;

	public void Reposition()
	{
		var children = new List<Transform>();
		for (int i = 0; i < transform.childCount; i++)
			if (transform.GetChild(i).gameObject.activeSelf) children.Add(transform.GetChild(i));
		float xOffset = 0f, yOffset = 0f, rowHeight = 0f;
		int col = 0;
		foreach (Transform t in children)
		{
			Bounds b = NGUIMath.CalculateRelativeWidgetBounds(t);
			Vector3 pos = t.localPosition;
			pos.x = xOffset + padding.x - b.min.x;
			pos.y = -(yOffset + padding.y + b.min.y + b.size.y);
			t.localPosition = pos;
			xOffset += b.size.x + padding.x * 2f;
			rowHeight = Math.Max(rowHeight, b.size.y + padding.y * 2f);
			if (columns > 0 && ++col >= columns) { col = 0; xOffset = 0f; yOffset += rowHeight; rowHeight = 0f; }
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
