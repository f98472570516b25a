using UnityEngine;

// the player's settings, kept in PlayerPrefs
public static class GameConfig
{
    public const string KEY_SoundOnOff = "KEY_SoundOnOff";
    public const string KEY_MusicOnOff = "KEY_MusicOnOff";
    public const string KEY_AutoOnOff = "KEY_AutoOnOff";

    // sound and music are on until switched off, auto battle is off
    public static int GetConfigInt(string key)
    {
        return PlayerPrefs.HasKey(key) ? PlayerPrefs.GetInt(key) : key == KEY_AutoOnOff ? 0 : 1;
    }
}
