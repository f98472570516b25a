/*
 * Carries a scene load across the loading screen: LoadScene keeps the target scene, top-bar flag,
 * tip type and replay in static fields and shows the loading panel, whose Start later reads them.
 * Start shows a hint or a random tip, then the coroutine loads the level, starts the game, warms
 * up effects and keeps the screen up at least five seconds before fading out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TheGate;

public class Loading : MonoBehaviour
{
	private static string m_SceneName;
    private static bool m_ShowTop;
    private static SBattlefieldReplyInfo replay;
    private static int m_Type;

	[SerializeField]
    GameObject[] m_HintGroup;
    [SerializeField]
    NGUILabel m_RandomText;
    [SerializeField]
    GameObject m_HideObject;

    /// <summary>
    /// Must run before the loading screen's Start, since Start and the coroutine read only these
    /// static values.
    /// </summary>
    public static void LoadScene(string name, bool showTop, int type,SBattlefieldReplyInfo _replay)
	{
		m_SceneName = name;
        m_ShowTop = showTop;
        replay = _replay;
        m_Type = type;
        PanelManagerCtrl.ShowLoad();
	}

	// Use this for initialization
	void Start ()
	
	{
        List<string> tips = new List<string>();
        tips.AddRange(DataManager.Instance.LoadingTips[0]);
        tips.AddRange(DataManager.Instance.LoadingTips[m_Type]);

        // Random.Range with ints excludes the upper bound; with 3 hint groups and 5 tips, the
        // index is 0 to 6, and 2 to 6 show tips 0 to 4 in the last hint group.
        int hintIndex = UnityEngine.Random.Range(0, m_HintGroup.Length + tips.Count - 1);
        if (PlayerInfomation.Instance.TutorialState == 0)
            hintIndex = 1;
        else if (PlayerInfomation.Instance.TutorialState == 1)
            hintIndex = 0;

        if (hintIndex >= m_HintGroup.Length)
        {
            m_RandomText.text = tips[hintIndex - m_HintGroup.Length];
            hintIndex = m_HintGroup.Length - 1;
        }
        else if (hintIndex == m_HintGroup.Length - 1)
        {
            m_RandomText.text = tips[hintIndex - m_HintGroup.Length + 1];
            hintIndex = m_HintGroup.Length - 1;
        }

        m_HintGroup[hintIndex].SetActive(true);

        StartCoroutine(loadCoroutine());
	}

	private IEnumerator loadCoroutine()
	{
        yield return null;

        if (m_ShowTop)
        {
            Panel_TopUI.Instance.Show(0f);
        }
        else
        {
            Panel_TopUI.Instance.Hide(0f);
        }

        // Sets the earliest moment the screen may close, five seconds from here, even if loading
        // finishes sooner.
        float t = Time.realtimeSinceStartup + 5f;

		yield return StartCoroutine(ResourceManager.LoadLevel(m_SceneName));

        // System Ready to GameOn

		MainGameUnity.Instance.GameInit(replay);
        // The game begins only once MainGameUnity reports that it is ready.
        while (!MainGameUnity.Instance.bGameReadyUnity)
            yield return null;

        MainGameUnity.Instance.GameBegin();
        MainGameUnity.Instance.PauseGame(false);

		yield return StartCoroutine(ResourceManager.WarmUpFX());

        while (t > Time.realtimeSinceStartup)
            yield return null;

        m_HideObject.SetActive(false);
        TweenAlpha.Begin(gameObject, 0.5f, 0f);

        MainGameUnity.Instance.ResumeGame();
        yield return new WaitForSeconds(1f);
        PanelManagerCtrl.HideLoad();
	}
}
