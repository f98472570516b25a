using UnityEngine;

// the player's settings, kept in PlayerPrefs
public static class GameConfig
{
    public const string KEY_SoundOnOff = "KEY_SoundOnOff";
    public const string KEY_MusicOnOff = "KEY_MusicOnOff";
    public const string KEY_AutoOnOff = "KEY_AutoOnOff";

    // 0, a setting's value until one is saved, is on for sound and music (Panel_Option) and off for auto battle
    public static int GetConfigInt(string key)
    {
        return PlayerPrefs.GetInt(key);
    }
}
