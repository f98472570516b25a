/*
 * Runs the options dialog. Start copies the stored sound, music and auto settings into checkboxes
 * and attaches the handlers. Sound and music volume change at once when a box is toggled, but
 * nothing is written to PlayerPrefs until OK is pressed. OKDelegate saves the boxes, then shrinks
 * m_Composite with a tween whose finish callback destroys the dialog. For sound and music, a
 * stored 0 means on and 1 means off.
 */
using System.Text;
using UnityEngine;
using Mobage;
using Mobage.Authentication;

public class Panel_Option : MonoBehaviour
{
    [SerializeField]
    private NGUICheckbox m_SoundCheckBox;
    [SerializeField]
    private NGUICheckbox m_MusicCheckBox;
    [SerializeField]
    private NGUICheckbox m_ManualAutoChecBox;
    [SerializeField]
    private NGUICheckbox m_DefaultChecBox;
    [SerializeField]
    private XUIButton m_OKBtn;
    [SerializeField]
    private NGUILabel m_VersionText;

    [SerializeField]
    private GameObject m_Composite;

    void Start()
    {
        // The version label is set only if the version key exists. Patch code and resolution are
        // added only when the patch key exists too, giving "version(patch)" followed by the
        // resolution text.
        if (PlayerPrefs.HasKey(PatchManager.verCodeKey))
        {
            m_VersionText.text = PlayerPrefs.GetString(PatchManager.verCodeKey);
            if (PlayerPrefs.HasKey(PatchManager.patchCodeKey))
            {
                m_VersionText.text = string.Format("{0}({1}){2}", m_VersionText.text, PlayerPrefs.GetString(PatchManager.patchCodeKey), ResourceManager.GetResolution());
            }
        }
        m_OKBtn.AddClickDelegate(OKDelegate);
        // The stored flag is inverted: 0 is on, so the box is checked when the config value is 0.
        if (GameConfig.GetConfigInt(GameConfig.KEY_SoundOnOff) == 0)
        {
            m_SoundCheckBox.isChecked = true;
        }
        else
        {
            m_SoundCheckBox.isChecked = false;
        }

        if (GameConfig.GetConfigInt(GameConfig.KEY_MusicOnOff) == 0)
        {
            m_MusicCheckBox.isChecked = true;
        }
        else
        {
            m_MusicCheckBox.isChecked = false;
        }

        // A stored 1 checks the default box. Any other value checks the manual box, so exactly one
        // of the two starts checked.
        if (GameConfig.GetConfigInt(GameConfig.KEY_AutoOnOff) == 1)
        {
            m_DefaultChecBox.isChecked = true;
        }
        else
        {
            m_ManualAutoChecBox.isChecked = true;
        }

        m_SoundCheckBox.onStateChange += SoundOnChange;
        m_MusicCheckBox.onStateChange += MusicOnChange;
        m_ManualAutoChecBox.onStateChange += AutoOnChange;
    }

    /// <summary>
    /// Applies the volume at once without saving it: 1.0 when checked, silent when unchecked.
    /// </summary>
    void SoundOnChange(bool value)
    {
        if (value)
        {
            SoundManager.Instance.MainSoundVolume = 1.0f;
        }
        else
        {
            SoundManager.Instance.MainSoundVolume = 0.0f;
        }
    }

    /// <summary>
    /// Music is turned on at half volume (0.5), not full.
    /// </summary>
    void MusicOnChange(bool value)
    {
        if (value)
        {
            SoundManager.Instance.MainMusicVolume = 0.5f;
        }
        else
        {
            SoundManager.Instance.MainMusicVolume = 0.0f;
        }
    }

    void AutoOnChange(bool value)
    {
        if (value)
        {
        }
    }

    /// <summary>
    /// Writes the inverse of Start's mapping, so reopening the dialog shows the same boxes. Only
    /// the default box decides the stored auto value.
    /// </summary>
    void OKDelegate(GameObject obj)
    {
        if (m_SoundCheckBox.isChecked)
        {
            PlayerPrefs.SetInt(GameConfig.KEY_SoundOnOff, 0);
        }
        else
        {
            PlayerPrefs.SetInt(GameConfig.KEY_SoundOnOff, 1);
        }

        if (m_MusicCheckBox.isChecked)
        {
            PlayerPrefs.SetInt(GameConfig.KEY_MusicOnOff, 0);
        }
        else
        {
            PlayerPrefs.SetInt(GameConfig.KEY_MusicOnOff, 1);
        }

        if (m_DefaultChecBox.isChecked)
        {
            PlayerPrefs.SetInt(GameConfig.KEY_AutoOnOff, 1);
        }
        else
        {
            PlayerPrefs.SetInt(GameConfig.KEY_AutoOnOff, 0);
        }

        // Save flushes all three keys before the panel starts closing.
        PlayerPrefs.Save();
        // Shrinks the panel to 1% over 0.2 seconds with ease-out. The dialog stays on screen until
        // the tween calls ClosePanel.
        TweenScale a = TweenScale.Begin(m_Composite, 0.2f, new Vector3(0.01f, 0.01f, 0.01f));
        a.method = NGUITweener.Method.EaseOut;
        a.onFinished += ClosePanel;
    }

    /// <summary>
    /// Destroys the dialog by the same name used elsewhere to show it, once the closing tween ends.
    /// </summary>
    void ClosePanel(NGUITweener tTween)
    {
        PanelManagerCtrl.DestroyDialog("Option_Dlg");
    }
}
