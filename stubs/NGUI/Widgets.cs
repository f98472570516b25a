// Stands in for the NGUI 2.x widgets the game uses under NGUI* names (UIWidget, UILabel, UISprite, UITexture, UISlider,
// UICheckbox, UIInput, UIInputSaved, UIImageButton, UIButton, UIPanel): nothing is drawn, each widget holds what the game sets.
using System;
using UnityEngine;

public class NGUIWidget : MonoBehaviour
{
	public enum Pivot { TopLeft, Center, Right }

	public Color color = Color.white;
	public Pivot pivot = Pivot.Center;

	public float alpha { get { return color.a; } set { Color c = color; c.a = value; color = c; } }
	public Transform cachedTransform { get { return transform; } }

	// There is no atlas or font here to take a pixel size from: the size stays as set.
	public void MakePixelPerfect() { }
}

public class NGUILabel : NGUIWidget
{
	public string text = "";
	public int fontSize = 20;
	public int lineWidth = 0;

	// The printed size in lines and characters (NGUI measures it in font heights).
	public Vector2 relativeSize
	{
		get
		{
			string[] lines = (text ?? "").Split('\n');
			int width = 0;
			foreach (string l in lines) width = Math.Max(width, l.Length);
			return new Vector2(width, lines.Length);
		}
	}
}

public class NGUISprite : NGUIWidget
{
	public string spriteName = "";
	public float fillAmount = 1f;
}

public class NGUIFilledSprite : NGUISprite { }

public class NGUITexture : NGUIWidget
{
	public Texture mainTexture;
	public Shader shader;
}

public class NGUISlider : MonoBehaviour
{
	public Transform foreground;
	public float sliderValue = 1f;
}

public class NGUIImageButton : MonoBehaviour
{
	public string normalSprite = "";
	public string hoverSprite = "";
	public string pressedSprite = "";
}

public class NGUIButton : MonoBehaviour { }

public class NGUIPanel : MonoBehaviour
{
	public Vector4 clipRange;
	public Transform cachedTransform { get { return transform; } }
}

// Submit: the keyboard's return after typing.
public class NGUIInput : MonoBehaviour
{
	public string text = "";

	public virtual void Submit() { }
}

// Keeps its text in PlayerPrefs under the object's name, on Save() and when what is typed in is submitted.
public class NGUIInputSaved : NGUIInput
{
	public override void Submit()
	{
		Save();
	}

	void Start()
	{
		if (PlayerPrefs.HasKey(name)) text = PlayerPrefs.GetString(name);
	}

	public void Save()
	{
		PlayerPrefs.SetString(name, text);
		PlayerPrefs.Save();
	}
}

// Toggles when clicked; among the checkboxes under the same radioButtonRoot only one stays checked.
public class NGUICheckbox : MonoBehaviour
{
	[NonSerialized] public Transform radioButtonRoot;
	public Action<bool> onStateChange;
	public Func<bool> validator; // asked before a click toggles it (the game's button beside it)
	bool mChecked;

	public bool isChecked
	{
		get { return mChecked; }
		set { if (radioButtonRoot == null || value) Set(value); }
	}

	void OnClick()
	{
		if (enabled && (validator == null || validator())) isChecked = !isChecked;
	}

	void Set(bool state)
	{
		if (mChecked == state) return;
		if (radioButtonRoot != null && state)
			foreach (NGUICheckbox cb in radioButtonRoot.GetComponentsInChildren<NGUICheckbox>(true))
				if (cb != this && cb.radioButtonRoot == radioButtonRoot) cb.Set(false);
		mChecked = state;
		if (onStateChange != null) onStateChange(mChecked);
	}
}
