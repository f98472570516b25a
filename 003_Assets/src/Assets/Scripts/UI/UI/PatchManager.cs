using System;
using UnityEngine;

// Brings the game's data up to date before login. There is no patch server here: the data files shipped in
// Resources are the current ones, so Sync records the versions and finishes without downloading anything.
public class PatchManager
{
    public const string verCodeKey = "KEY_VerCode";
    public const string patchCodeKey = "KEY_PatchCode";

    public static readonly PatchManager Instance = new PatchManager();

    // (state: 0 while downloading, complete, max, progress) for each patched file.
    public Action<int, int, int, float> onUpdate;
    public bool syncing;
    public bool patchFinished;
    public bool patchError;

    // In the game a patch that replaced data files calls these again, so the tables are read anew. Sync replaces
    // nothing here, so there is never a call back and nothing to keep.
    public static void AddPatchDoneDelegate(Action onDone)
    {
    }

    public void Sync()
    {
        syncing = true;
        patchFinished = false;
        patchError = false;
        PlayerPrefs.SetString(verCodeKey, CheckDataResPack.VERSION_CODE);
        PlayerPrefs.SetString(patchCodeKey, CheckDataResPack.PACKAGE_VERSION.ToString());
        PlayerPrefs.Save();
        syncing = false;
        patchFinished = true;
    }
}
