/*
 * Opens the achievements view through AchievementManager when the XUIButton on the same object is
 * clicked.
 */
using UnityEngine;

public class GameCenterButton : MonoBehaviour
{
	private void Start()
	{
		base.gameObject.GetComponent<XUIButton>().AddClickDelegate(ClickDelegate);
	}

	private void ClickDelegate(GameObject obj)
	{
		AchievementManager.ShowAchievements();
	}
}
