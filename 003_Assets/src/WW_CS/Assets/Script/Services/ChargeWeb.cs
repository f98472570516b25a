/*
 * Implements the web build's charge handler, where login, reconnection and purchases go through
 * the hosting page and the game server. Login starts its coroutine only when ShowLogin is false.
 * That coroutine notifies the page, waits for m_GetMsg, posts uid, type and token to the API url,
 * and passes the reply to Links. Links either ignores a status word or stores a host:port pair in
 * ChargeManager and reconnects. LoginServer requests a token when none is held, and otherwise logs
 * in with it. Charge leaves fullscreen, shows a wait panel and hands the item id to the page.
 */
using UnityEngine;
using System.Collections;

public class ChargeWeb : ChargeHandler
{
    /// <summary>
    /// The login coroutine polls this flag. Login clears it before starting the coroutine.
    /// </summary>
    private bool m_GetMsg;
    private const string LOGIN_URL = "http://api.example/";

    /// <summary>
    /// While this is empty, LoginServer asks the server for a token instead of logging in.
    /// </summary>
    private string m_Token = string.Empty;
    private string m_APIUrl = string.Empty;

    public override string DefaultNickName
    {
        get
        {
            return string.Empty;
        }
    }

    public override bool ShowLogin
    {
        get
        {
            return true;
        }
    }
    public override string CurrencyName
    {
        get
        {
            return GameEnum.CurrencyName;
        }
    }

    public override void Init()
    {
        MenuObject.Instance.onUserLoginOK += onLoginOK;
        // FB.Init gets an empty callback, so nothing here waits for it to finish.
        FB.Init(()=>{});
    }
    public override void ReConnect()
    {
        // Connects to whatever address ChargeManager holds; Links sets that address just before
        // calling here.
        CS_Main.Instance.g_commModule.Connect(ChargeManager.Instance.ServerIP, ChargeManager.Instance.ServerPort);
    }
    public override void Login()
    {
        if (!this.ShowLogin)
        {
            m_GetMsg = false;
            ChargeManager.Instance.StartCoroutine(loginCoroutine());
        }
    }

    public override void WebMessage(string msg)
    {
    }

    private IEnumerator loginCoroutine()
    {
        // Application.ExternalCall invokes a JavaScript function on the page hosting the player.
        Application.ExternalCall("load_player_done");
        yield return null;
        // Polls once per frame until m_GetMsg becomes true.
        while (!m_GetMsg)
        {
            yield return null;
        }

        WWWForm form = new WWWForm();
        form.AddField("uid", PlayerInfomation.Instance.UserName);
        form.AddField("type", PlayerInfomation.Instance.UserType.ToString());
        form.AddField("token", this.m_Token);

        WWW wwwGetQuest = new WWW(this.m_APIUrl + "/message.php", form);
        yield return wwwGetQuest;

        string desc;
        // On an HTTP error the reply never reaches Links, so no reconnect happens.
        if (wwwGetQuest.error != null)
        {
            desc = "SystemError";
            LogManager.Log_Error("API2 Error: " + wwwGetQuest.error);
        }
        else
        {
            desc = wwwGetQuest.text;
            Links(desc);
        }
    }
    void Links(string a_ipandprot)
    {
        LogManager.Log_Info("Ip and port: " + a_ipandprot);

        // Known status words end the attempt with no action. Any other reply is treated as an
        // address.
        if (a_ipandprot == "Timeout")
        {
        }
        else if (a_ipandprot == "InvalidVersion")
        {
        }
        else if (
            a_ipandprot == "SystemError" ||
            a_ipandprot == "AlreadyOnline" ||
            a_ipandprot == "LoginInProgress"
            )
        {
        }
        else if (a_ipandprot == "InvalidRegion")
        {
        }
        else
        {
            string[] ipandport;
            ipandport = a_ipandprot.Split(':');

            // Expects exactly one colon, so "host:8000" sets port 8000. A port above 32767 makes
            // short.Parse throw.
            if (ipandport.Length == 2)
            {
                LogManager.Log_Info("ipandport" + ipandport[0] + ":" + ipandport[1]);

                ChargeManager.Instance.ServerIP = ipandport[0];
                ChargeManager.Instance.ServerPort = short.Parse(ipandport[1]);
                ReConnect();
            }
            else
            {
                LogManager.Log_Error("Could not connect to the server: " + a_ipandprot);
            }
        }
    }
    public override void LoginServer()
    {
        string name = PlayerInfomation.Instance.UserName;
        if (this.m_Token == string.Empty)
        {
            CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.RequestToken(name, PlayerInfomation.Instance.UserType));
        }
        else
        {
            PlayerInfomation.Instance.LoginToken = m_Token;
            CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.UserLogin(PlayerInfomation.Instance.UserName, PlayerInfomation.Instance.UserType, m_Token, 0));
        }
    }
    void onLoginOK()
    {
    }
    public override void LogOut()
    {
    }
    public override void ShowCharge(bool show)
    {
    }
    public override void Charge(int id)
    {
        // Fullscreen is left before the page takes over the purchase.
        Screen.fullScreen = false;
        PanelManagerCtrl.ShowWait();
        ChargeManager.Instance.StartCoroutine(chargeCoroutine(id));
    }
    private IEnumerator chargeCoroutine(int id)
    {
        // The external call runs one frame after Charge returns.
        yield return null;
        Application.ExternalCall("select_gold", id);
    }
    public override void ShowCommunity()
    {
        // Flips fullscreen mode on each call.
        Screen.fullScreen = !Screen.fullScreen;
    }
    public override void UpgradeGuest()
    {
        // do nothing in web mode
    }
    public override void PostMessage(string type, params object[] par)
    {
    }
}
