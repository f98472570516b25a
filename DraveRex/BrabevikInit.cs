using DraveRex;
using UnityEngine;

///The game's entry to the Brabevik SDK: starts it on first use and shows its in-app message frames.
public static class BrabevikInit
{
    public static void ShowFrame(string frameId)
    {
        // Setup runs only while BrabevikApiClient.instance is null. Android gets the Brabevik
        // subclass and other platforms get the base class.
        if (BrabevikApiClient.instance == null)
        {
            BrabevikInternal.instance = Application.platform == RuntimePlatform.Android ? new Brabevik() : new BrabevikInternal();
            ///The object's name is the default target of the frames' pna:// callbacks.
            new GameObject("Brabevik").AddComponent<BrabevikApiClient>();
        }

        BrabevikInternal.instance.ShowFrame(frameId);
    }
}
