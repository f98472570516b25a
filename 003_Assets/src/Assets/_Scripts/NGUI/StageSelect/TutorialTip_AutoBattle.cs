/*
 * A tutorial tip that pauses the game when shown and resumes it after its text dialog finishes.
 */
using UnityEngine;

public class TutorialTip_AutoBattle : TutorialTip
{
    public override void SetActive(bool _active)
    {
        if (_active)
        {
            MainGameUnity.Instance.PauseGame(true);
        }
        base.SetActive(_active);
    }

    protected override void OnTextEnd(int id)
    {
        base.OnTextEnd(id);
        MainGameUnity.Instance.ResumeGame();
    }
}
