using System;
using UnityEngine;

// Brings the game's data up to date before login. There is no patch server here: the data files shipped in
// Resources are the current ones, so Sync records the versions and finishes without downloading anything.
public class PatchManager
{
    public const string verCodeKey = "KEY_VerCode";
    public const string patchCodeKey = "KEY_PatchCode";

    public static readonly PatchManager Instance = new PatchManager();

    static Action s_PatchDone;

    // (state: 0 while downloading, complete, max, progress) for each patched file.
    public Action<int, int, int, float> onUpdate;
    public bool syncing;
    public bool patchFinished;
    public bool patchError;

    // Called again when a patch has replaced data files, so the tables are read anew.
    public static void AddPatchDoneDelegate(Action onDone)
    {
        s_PatchDone += onDone;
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
