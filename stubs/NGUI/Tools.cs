// Stands in for NGUI 2.x's helpers under their NGUI names (NGUITools, NGUIMath, UICamera as NGUICamera,
// UIEventListener as NGUIEventListener) and its Localization.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class NGUITools
{
	public static GameObject AddChild(GameObject parent)
	{
		return Parent(new GameObject(), parent);
	}

	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		return Parent(UnityEngine.Object.Instantiate(prefab) as GameObject, parent);
	}

	static GameObject Parent(GameObject go, GameObject parent)
	{
		if (parent != null)
		{
			Transform t = go.transform;
			t.parent = parent.transform;
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
			go.layer = parent.layer;
		}
		return go;
	}

	public static void Destroy(UnityEngine.Object obj)
	{
		if (obj == null) return;
		if (obj is GameObject go) go.transform.parent = null;
		UnityEngine.Object.Destroy(obj);
	}

	public static bool GetActive(GameObject go) { return go && go.activeInHierarchy; }

	public static void SetActive(GameObject go, bool state) { if (go) go.SetActive(state); }
}

public static class NGUIMath
{
	// The half-pixel offset is only for Direct3D desktop players; on the game's mobile players the position stays.
	public static Vector3 ApplyHalfPixelOffset(Vector3 pos, Vector3 scale) { return pos; }

	// The box, in root's space, of the widgets under root; a widget's size is its local scale (as in NGUI 2.x).
	public static Bounds CalculateRelativeWidgetBounds(Transform root)
	{
		NGUIWidget[] widgets = root.GetComponentsInChildren<NGUIWidget>(true);
		if (widgets.Length == 0) return new Bounds(Vector3.zero, Vector3.zero);
		Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
		Vector3 max = new Vector3(float.MinValue, float.MinValue, float.MinValue);
		foreach (NGUIWidget w in widgets)
		{
			Vector3 s = w.transform.localScale;
			for (Transform p = w.transform.parent; p != null && p != root; p = p.parent)
				s = Vector3.Scale(s, p.localScale);
			Vector3 c = w.transform == root ? Vector3.zero : root.InverseTransformPoint(w.transform.position);
			min = new Vector3(Math.Min(min.x, c.x - s.x / 2f), Math.Min(min.y, c.y - s.y / 2f), Math.Min(min.z, c.z));
			max = new Vector3(Math.Max(max.x, c.x + s.x / 2f), Math.Max(max.y, c.y + s.y / 2f), Math.Max(max.z, c.z));
		}
		return new Bounds((min + max) * 0.5f, max - min);
	}
}

public static class NGUICamera
{
	public static Camera currentCamera;
	public static GameObject selectedObject;

	// The object the current touch presses; pressing an object selects it.
	public static void UpdatePressObject(GameObject go) { selectedObject = go; }
}

public class NGUIEventListener
{
	public delegate void VoidDelegate(GameObject go);
}

// The text of a key from the language file Resources/English.txt ("key = value" lines); the key itself where none is given.
public class Localization
{
	static Localization mInstance;
	readonly Dictionary<string, string> mDictionary = new Dictionary<string, string>();

	public static Localization instance { get { return mInstance ?? (mInstance = new Localization()); } }

	Localization()
	{
		TextAsset asset = Resources.Load("English") as TextAsset;
		if (asset == null || asset.text == null) return;
		foreach (string line in asset.text.Split('\n'))
		{
			int eq = line.IndexOf('=');
			if (eq > 0) mDictionary[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim().Replace("\\n", "\n");
		}
	}

	public string Get(string key)
	{
		string val;
		return key != null && mDictionary.TryGetValue(key, out val) ? val : key;
	}
}
