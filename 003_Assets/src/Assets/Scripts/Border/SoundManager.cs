using UnityEngine;

// Plays the menu and battle music and holds the UI sound set; the volumes start from the player's sound/music settings.
public class SoundManager : MonoBehaviour
{
    public static SoundManager Instance;

    public SoundSet uiSounds;
    public string MenuMusicBundleName = "MenuMusic";
    public float MainSoundVolume = 1f;
    public float MainMusicVolume = 0.5f;

    AudioSource m_Music;

    void Awake()
    {
        Instance = this;
        m_Music = gameObject.AddComponent<AudioSource>();
        MainSoundVolume = GameConfig.GetConfigInt(GameConfig.KEY_SoundOnOff) == 0 ? 1f : 0f;
        MainMusicVolume = GameConfig.GetConfigInt(GameConfig.KEY_MusicOnOff) == 0 ? 0.5f : 0f;
    }

    // The engine plays no audio, so the fade is the switch itself.
    public void PlayeMusic(string name, bool loop, float fadeTime)
    {
        m_Music.clip = Resources.Load(name, typeof(AudioClip)) as AudioClip;
        PlayFadeAudio(m_Music, true, fadeTime);
    }

    public void StopMusic()
    {
        PlayFadeAudio(m_Music, false, 0f);
    }

    // source is null when the sound set has no such sound.
    public void PlayFadeAudio(AudioSource source, bool fadeIn, float time)
    {
        if (source == null)
        {
            return;
        }
        if (fadeIn)
        {
            source.Play();
        }
        else
        {
            source.Stop();
        }
    }

    public void BattleStart(int musicID)
    {
        PlayeMusic("BattleMusic" + musicID, true, 2f);
    }

    public void BattleEnd()
    {
        PlayeMusic(MenuMusicBundleName, true, 2f);
    }
}
