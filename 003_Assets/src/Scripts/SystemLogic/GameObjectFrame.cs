using UnityEngine;

// The selection frame of a battle model: its "LightModel..." children; ShowFrame shows the one named (none for "Default").
public static class GameObjectFrame
{
	public static void ShowFrame(this GameObject model, string frame)
	{
		for (int i = 0; i < model.transform.childCount; i++)
		{
			Transform t = model.transform.GetChild(i);
			if (t.name.StartsWith("LightModel"))
				t.gameObject.SetActive(t.name == frame);
		}
	}
}
