/*
 * Plays a dialogue script one line at a time. The script comes from a text resource named by plot
 * ID or from an array passed in. Each line is split into speaker name and text, and one of two
 * style groups is shown: 0 for speech, 1 for guide or narration. Speech lines are revealed word by
 * word by a coroutine. A click during the reveal completes the line, and otherwise moves to the
 * next one. After the last line, onFinished and onProgress each fire once and are cleared, then
 * the dialog is destroyed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Mobage;

public class Panel_Plot : MonoBehaviour 
{
    public delegate void OnFinished(int plotID);
    public delegate void OnProgress(int plotID, int CurrentIdx);

    public OnFinished onFinished;
    public OnProgress onProgress;

    [SerializeField]
    private NGUITexture m_Icon;
    [SerializeField]
    private NGUILabel[] m_PlotText;
    [SerializeField]
    private NGUILabel[] m_NameText;
    [SerializeField]
    private GameObject[] m_StyleGroup;
    [SerializeField]
    private GameObject m_NextObj;
    [SerializeField]
    private GameObject m_BGObj;

    /// <summary>
    /// Tag replacement in Next is written back into this array.
    /// </summary>
    private string[] m_Content;
    private int m_CurrentIdx;
    private int m_Style;

    /// <summary>
    /// True while the coroutine is revealing text. OnClick uses it to tell skip from advance.
    /// </summary>
    bool m_IsSpeaking = false;
    bool m_SkipSpeaking = false;

    /// <summary>
    /// m_ShowText is the part revealed so far. m_SpeakText is the whole line being revealed.
    /// </summary>
    string m_ShowText = string.Empty; 
    string m_SpeakText = string.Empty;  

    public int PlotID { get; private set; }

	// Use this for initialization
	void Start () 
    {
        if (MainGameUnity.Instance != null)
        {
            m_BGObj.SetActive(false);
        }
	}

    public int GetContentLength()
    {
        return m_Content.Length;
    }

    /// <summary>
    /// If the resource is missing, PlotID is reset to 0 and false is returned. Otherwise the first
    /// line is shown.
    /// </summary>
    public bool LoadPlot(int plotID)
    {
        PlotID = plotID;
        m_Content = ResourceManager.LoadText(string.Format("Plot-{0}",plotID));

        if( m_Content == null )
        {
			PlotID = 0;
            return false;
        }

        Next();
        return true;
    }

    public void LoadText(string[] cont)
    {
        // Text passed in directly gets PlotID 0, and the callbacks receive 0.
        PlotID = 0;
        m_Content = cont;
        Next();
    }

    void Next()
    { 
        m_SpeakText = string.Empty;

        // The tag becomes a tab so the Split below gives name and text. "Ann[speak]Hello there"
        // becomes ["Ann", "Hello there"].
        if( m_Content[m_CurrentIdx].Contains("[speak]") == true )
        {
            m_Content[m_CurrentIdx] = m_Content[m_CurrentIdx].Replace("[speak]", "\t");
            m_Style = 0;
            m_IsSpeaking = true;
        }
        else if (m_Content[m_CurrentIdx].Contains("[Guide]") == true)
        {
            m_Content[m_CurrentIdx] = m_Content[m_CurrentIdx].Replace("[Guide]", "\t");
            m_Style = 1;
        }

        string[] info = m_Content[m_CurrentIdx].Split('\t');
        
        // Two parts means name plus text. Any named line that is not in guide style is animated.
        if (info.Length == 2)
        {
            m_NameText[m_Style].text = info[0];
            if (m_Style != 1)
            {
                m_IsSpeaking = true;
            }

            if (m_IsSpeaking)
            {
                m_SpeakText = info[1];
                m_PlotText[m_Style].text = string.Empty;
                m_ShowText = string.Empty;
                StartCoroutine(ShowTextCoroutine());
            }
            else
            {
                m_PlotText[m_Style].text = info[1];
            }
        }
        else
        {
            // A line with no tab, or with more than one, is shown as narration in style 1 with an
            // empty name, using only info[0].
            m_Style = 1;
            m_NameText[m_Style].text = string.Empty;
            m_PlotText[m_Style].text = info[0];
        }
        
        // Only styles 0 and 1 exist, so 1 - m_Style hides the other group.
        m_StyleGroup[m_Style].gameObject.SetActive(true);
        m_StyleGroup[1 - m_Style].gameObject.SetActive(false);

        // The next indicator is hidden on the last line.
        if (m_CurrentIdx < m_Content.Length - 1)
        {
            NGUITools.SetActive(m_NextObj, true);
        }
        else
        {
            NGUITools.SetActive(m_NextObj, false);
        }
    }

    public void OnClick()
    {
        // A click during the reveal only sets a flag, which the coroutine uses on its next tick.
        if (m_IsSpeaking == true)
        {
            m_SkipSpeaking = true;
            return;
        }

        m_CurrentIdx++;
        
        if (m_CurrentIdx < m_Content.Length)
        {
            // onProgress gets the new index before that line is drawn.
            if (onProgress != null)
            {
                onProgress(PlotID, m_CurrentIdx);
            }
            Next();
            SoundManager.Instance.uiSounds.Play("UI_TextClick", SoundManager.Instance.gameObject);
        }
        else
        {
            if (onFinished != null)
            {
                onFinished(PlotID);
                // Callbacks are cleared so they fire only once even if clicked again before the
                // dialog is destroyed.
                onFinished = null;
            }
            if (onProgress != null)
            {
                onProgress(PlotID, m_CurrentIdx);
                onProgress = null;
            }
            PanelManagerCtrl.DestroyDialog("Plot_Dlg");
        }
    }

    /// <summary>
    /// Every 0.05 seconds one word and a space are added. "Hi there" shows "Hi " (3 of 8
    /// characters), then "Hi there " (9 ≥ 8), and stops after two ticks.
    /// </summary>
    IEnumerator ShowTextCoroutine()
    {
        string[] words = m_SpeakText.Split(' ');
        int idx = 0;
        while (m_IsSpeaking == true)
        {
            yield return new WaitForSeconds(0.05f);
            // Skipping shows the full text, whose length meets the stop test, so the reveal ends
            // on this tick.
            if (m_SkipSpeaking == true)
            {
                m_SkipSpeaking = false;
                m_ShowText = m_SpeakText;
            }
            else
            {
                m_ShowText += words[idx] + " ";
                idx++;
            }
            m_PlotText[m_Style].text = m_ShowText;
            
            if( m_ShowText.Length >= m_SpeakText.Length || idx >= words.Length)
            {
                m_IsSpeaking = false;
            }
        }
    }
}
