using System;

// The Mobage account used to move a player's account over. There is no Mobage service here: nobody is signed in.
public class ChargeMobage
{
    public static readonly ChargeMobage Instance = new ChargeMobage();

    public Action onLoginDone;
    public Action<string> onLoginFailed;
    public string token = string.Empty;
    public string verifier = string.Empty;

    public void Login()
    {
        if (onLoginFailed != null)
        {
            onLoginFailed("tLoginFail");
        }
    }

    public void LogOut()
    {
        token = string.Empty;
        verifier = string.Empty;
    }

    // The Mobage community screen: not available without the service.
    public void ShowCommunity()
    {
        LogManager.Log_Info("Mobage community: not signed in");
    }
}
