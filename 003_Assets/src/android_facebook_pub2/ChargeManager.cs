/*
 * Acts as a scene-wide entry point that forwards login, logout, reconnect, purchase and messaging
 * requests to one ChargeHandler created in Awake. Awake stores the component in the static
 * Instance and then builds and initializes the handler, so callers must not use Instance before
 * Awake has run. Each forwarding method checks the handler for null and otherwise does nothing.
 * ReConnect and LoginServer also reset local notifications whether or not a handler exists. The
 * read-only properties fall back to empty strings when there is no handler, and ShowLogin falls
 * back to true.
 */
using UnityEngine;


public class ChargeManager : MonoBehaviour 
{

	static ChargeManager()
	{
	}
	public static ChargeManager Instance = null;
    public CS_Main.OnPongDelegate RequestTokenFailedCall;

    private ChargeHandler m_Handler;

    void Awake()
    {
        // Each Awake overwrites this static reference, so if several instances exist, the last one
        // to wake is the one callers reach.
        Instance = this;
        m_Handler = new ChargeSpicy();
        if(m_Handler != null)
        {
            m_Handler.Init();
        }

        // These run after the handler's Init, once per Awake.
        AchievementManager.Init();
        iRate.Init();
    }

    public bool ShowLogin
    {
        get { return m_Handler == null || m_Handler.ShowLogin; }
    }

    public string CurrencyName
    {
        get
        {
            if (m_Handler != null)
            {
                return m_Handler.CurrencyName;
            }
            return string.Empty;
        }
    }

    public string APIURL
    {
        get
        {
            if (m_Handler != null)
            {
                return m_Handler.APIURL;
            }
            return string.Empty;
        }
    }

    public string GetDefaultName()
    {
        if (m_Handler != null)
        {
            return m_Handler.DefaultNickName;
        }
        return string.Empty;
    }

    public string ServerIP;
    public short ServerPort;
    public void ReConnect()
    {
        if (m_Handler != null)
        {
            m_Handler.ReConnect();
        }
        NotificationManager.ResetLocalNotifications();
    }

    public void Login()
    {
        if ( m_Handler != null )
        {
            m_Handler.Login();
        }
    }

    public void LoginServer()
    {
        if (m_Handler != null)
        {
            m_Handler.LoginServer();
        }
        NotificationManager.ResetLocalNotifications();
    }

    public void LogOut()
    {
        if (m_Handler != null)
        {
            m_Handler.LogOut();
        }
    }

    public void Charge( int id )
    {
        if (m_Handler != null)
        {
            m_Handler.Charge(id);
        }
    }

    public void ShowCharge( bool show )
    {
        if (m_Handler != null)
        {
            m_Handler.ShowCharge(show);
        }
    }

    public void ShowCommunity()
    {
        if (m_Handler != null)
        {
            m_Handler.ShowCommunity();
        }
    }

    public void UpgradeGuest()
    {
        if (m_Handler != null)
        {
            m_Handler.UpgradeGuest();
        }
    }

    public void WebMessage(string _msg)
    {
        if (m_Handler != null)
        {
            m_Handler.WebMessage(_msg);
        }
    }

    public void PostMessage(string type, params object[] par)
    {
        if (m_Handler != null)
        {
            m_Handler.PostMessage(type, par);
        }
    } 
}
