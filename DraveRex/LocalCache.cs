/*
 * Keeps string lists and the last event time in PlayerPrefs through one shared instance; a list is
 * stored as a single newline-joined string and split back on read.
 */
using System;
using UnityEngine;

namespace DraveRex
{
    ///The SDK's values kept between runs, in PlayerPrefs.
    internal class LocalCache
    {
        internal static readonly LocalCache instance = new LocalCache();
        private const string lastEventTimeKey = "_BrabevikLastEventTime";

        internal string[] GetStringList(string key)
        {
            // Returns null when the key was never set; an empty stored string splits into one
            // empty entry, not an empty array.
            return PlayerPrefs.HasKey(key) ? PlayerPrefs.GetString(key).Split('\n') : null;
        }

        internal void SetStringList(string key, string[] values)
        {
            PlayerPrefs.SetString(key, string.Join("\n", values));
            PlayerPrefs.Save();
        }

        internal void ClearKey(string key)
        {
            PlayerPrefs.DeleteKey(key);
            PlayerPrefs.Save();
        }

        internal void UpdateLastEventEpochTime(DateTime date)
        {
            PlayerPrefs.SetString(lastEventTimeKey, date.ToEpochTimeMilliseconds().ToString());
        }
    }
}
