using System;
using System.Collections;
using System.IO;
using UnityEngine;

// Brings the game's data up to date before login: asks the login's HTTP gateway for the data patch newer than the saved
// patch code (GET <api>/patch.php?code=N, answered with the new patch code and one data file a line, or nothing when
// there is none), downloads each file from <api>/patch/<file> and, once all have arrived, writes them under
// Application.persistentDataPath, where ResourceManager.LoadText reads them before the shipped ones, and has the tables
// read again.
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
        if (!PlayerPrefs.HasKey(patchCodeKey))
        {
            PlayerPrefs.SetString(patchCodeKey, CheckDataResPack.PACKAGE_VERSION.ToString());
        }
        PlayerPrefs.Save();
        ChargeManager.Instance.StartCoroutine(syncCoroutine());
    }

    private IEnumerator syncCoroutine()
    {
        // the gateway's address comes with the login's first request
        for (int frame = 0; string.IsNullOrEmpty(ChargeManager.Instance.APIURL); frame++)
        {
            if (frame > 100)
            {
                finish(true);
                yield break;
            }
            yield return null;
        }

        WWW wwwPatch = new WWW(ChargeManager.Instance.APIURL + "/patch.php?code=" + PlayerPrefs.GetString(patchCodeKey));
        yield return wwwPatch;
        syncing = false;
        if (wwwPatch.error != null)
        {
            LogManager.Log_Error("patch error:" + wwwPatch.error);
            finish(true);
            yield break;
        }

        string[] lines = wwwPatch.text.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
        string[] texts = new string[lines.Length];
        for (int i = 1; i < lines.Length; i++)
        {
            if (onUpdate != null) onUpdate(0, i - 1, lines.Length - 1, (float)(i - 1) / (lines.Length - 1));
            WWW wwwFile = new WWW(ChargeManager.Instance.APIURL + "/patch/" + lines[i]);
            yield return wwwFile;
            if (wwwFile.error != null)
            {
                LogManager.Log_Error("patch error:" + lines[i] + " " + wwwFile.error);
                finish(true);
                yield break;
            }
            texts[i] = wwwFile.text;
        }

        if (lines.Length > 0)
        {
            // a patch goes in whole: nothing is written until every file has arrived
            Directory.CreateDirectory(Application.persistentDataPath);
            for (int i = 1; i < lines.Length; i++)
                File.WriteAllText(Path.Combine(Application.persistentDataPath, lines[i]), texts[i]);
            PlayerPrefs.SetString(patchCodeKey, lines[0]);
            PlayerPrefs.Save();
            if (s_PatchDone != null) s_PatchDone();
        }
        finish(false);
    }

    private void finish(bool error)
    {
        syncing = false;
        patchError = error;
        patchFinished = true;
    }
}
