/*
 * Runs a click-through intro. Start loads three images onto the tweened textures, freezes their
 * tweens and shows the first line of the Intro text. Each click advances the shared index and
 * shows the next line if one exists. Clicks 1 and 2 drive the image tweens, and click 3 or later
 * ends the intro through EndIntro; the skip button calls EndIntro at once.
 */
using UnityEngine;


public class Panel_Intro : MonoBehaviour
{
    [SerializeField]
    private XUIButton m_SkipBtn;

    [SerializeField]
    private NGUILabel m_TextContent;

	[SerializeField]
	private NGUILabel m_TextTap;

    private float m_Pos;

    [SerializeField]
    private NGUITweener m_Tween0;

    [SerializeField]
    private NGUITweener m_Tween1;

    [SerializeField]
    private NGUITweener m_Tween2;

    private int index = 0;

    private string[] m_Content;

    private float m_Speed = 2.0f;

    private void Start()
    {
        ResourceManager.LoadTexture(m_Tween0.GetComponent<NGUITexture>(), "IntroImg1");
        ResourceManager.LoadTexture(m_Tween1.GetComponent<NGUITexture>(), "IntroImg3");
        ResourceManager.LoadTexture(m_Tween2.GetComponent<NGUITexture>(), "IntroImg2");
		
		m_SkipBtn.AddClickDelegate(SkipDelegate);
		
        // The tweens are disabled so no image animates until OnClick calls Play on it.
        m_Tween0.enabled = false;
        m_Tween1.enabled = false;
        m_Tween2.enabled = false;

        LoadText();
        // The text must hold at least one line, or indexing element 0 throws.
        m_TextContent.text = m_Content[index];
    }

    private void LoadText()
    {
        m_Content = ResourceManager.LoadText("Intro");
    }

	private void SkipDelegate(GameObject obj)
	{
		EndIntro();
	}
	
    private void EndIntro()
    {
        enabled = false;
		MenuObject.Instance.On_OnCombatStart(-1,1,null);
    }

    private void OnClick()
    {
        index++;
		
        // The bound check keeps the last shown line when the text has fewer lines than there have
        // been clicks.
        if (index < m_Content.Length)
        {
            m_TextContent.text = m_Content[index];
        }

        switch (index)
        {
            case 1:
                // Play(true) runs a tween forward, and on step 2 Play(false) runs the second
                // image's tween back in reverse.
                m_Tween0.Play(true);
                m_Tween1.Play(true);
                break;
            case 2:
                m_Tween1.Play(false);
                m_Tween2.Play(true);
                break;
            default:
                EndIntro();
                break;
        }

        SoundManager.Instance.uiSounds.Play("UI_TextClick", SoundManager.Instance.gameObject);
    }
}
