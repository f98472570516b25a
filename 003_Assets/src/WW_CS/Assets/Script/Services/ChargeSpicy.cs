/*
 * Handles account login and Google Play purchases for the game client. Init hooks the login and
 * store events and, in the background, fetches an API base address and then an RSA public key.
 * ReConnect then advances one step at a time: fetch the address, fetch the key, then guest
 * registration, guest login or normal login, with each fetch calling Login again when asked. A
 * successful login reply stores the user ids and token and hands an "ip:port" string to Links,
 * which opens the game connection; LoginServer then sends that token over it. Store purchases,
 * whether new or found in inventory after login, are posted to the server and consumed when the
 * server accepts them.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class ChargeSpicy : ChargeHandler
{
    /// <summary>
    /// Preference key that holds the guest account name from guest registration. Its presence
    /// decides between guest register and guest login, and it is deleted after a successful normal
    /// login.
    /// </summary>
    public const string KEY_GuestAccount = "KEY_GuestAccount";

    private int m_ChargeID;
    private const string GETAPI_URL = "http://api.example/get_api_address.php";
    /// <summary>
    /// Session token from the HTTP login reply. While it is empty, LoginServer asks the game
    /// connection for a token instead of logging in.
    /// </summary>
    private string m_Token = string.Empty;
    private string m_APIUrl = string.Empty;
    /// <summary>
    /// Reset to -1 by Login and sent as the server id in the message and charge requests.
    /// </summary>
    private int m_ServerID = -1;

    public override string DefaultNickName
    {
        get
        {
            return string.Empty;
        }
    }

    /// <summary>
    /// Returning false sends ReConnect through the HTTP address, key and account chain rather than
    /// a direct connect.
    /// </summary>
    public override bool ShowLogin
    {
        get
        {
            return false;
        }
    }
    public override string CurrencyName
    {
        get
        {
            return GameEnum.CurrencyName;
        }
    }

    /// <summary>
    /// The subscriptions made here route login success and store results to this object, so Init
    /// must run before any login or purchase. Both fetches start with doLogin false, so they only
    /// fill in values. requestPubKey polls until the address request has finished.
    /// </summary>
    public override void Init()
    {
        // Starting user type; parseServerList may replace it with the "type" field of the login
        // reply.
        PlayerInfomation.Instance.UserType = (int)UserType.LorneRio;
        MenuObject.Instance.onUserLoginOK += onLoginOK;

        iRate.Init();

        // request api
        if (string.IsNullOrEmpty(this.APIURL))
        {
            ChargeManager.Instance.StartCoroutine(requestAPICoroutine(false));
        }
        // request publickey
        if (string.IsNullOrEmpty(RSATool.publicKey))
        {
            ChargeManager.Instance.StartCoroutine(requestPubKey(false));
        }

        string base64EncodedPublicKey = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";

        GoogleIAB.init(base64EncodedPublicKey);
        GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
        // Owned purchases reported by the inventory query go through the same handler as new
        // purchases, so unconsumed purchases are resubmitted after each login.
        GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;

        FB.Init(()=>{});
    }
    /// <summary>
    /// Each call does one step, and the fetches with doLogin true re-enter through Login. Example
    /// for a fresh guest install: pass one fetches the address, pass two fetches the key, and pass
    /// three finds no KEY_GuestAccount, registers, and then chains into guest login.
    /// </summary>
    public override void ReConnect()
    {
        if (!this.ShowLogin)
        {
            // request api
            if (string.IsNullOrEmpty(this.APIURL))
            {
                ChargeManager.Instance.StartCoroutine(requestAPICoroutine(true));
            }
            else if (string.IsNullOrEmpty(RSATool.publicKey))
            {
                // request publickey
                ChargeManager.Instance.StartCoroutine(requestPubKey(true));
            }
            else
            {
                if (PlayerInfomation.Instance.IsGuest)
                {
                    if (!PlayerPrefs.HasKey(KEY_GuestAccount))
                    {
                        ChargeManager.Instance.StartCoroutine(guestRegisterCoroutine());
                    }
                    else
                    {
                        ChargeManager.Instance.StartCoroutine(guestLoginCoroutine());
                    }
                }
                else
                {
                    ChargeManager.Instance.StartCoroutine(normalLoginCoroutine());
                }
            }
        }
        else
        {
            // Reached only when ShowLogin returns true; it reuses the ServerIP and ServerPort
            // stored by Links.
            CS_Main.Instance.g_commModule.Connect(ChargeManager.Instance.ServerIP, ChargeManager.Instance.ServerPort);
        }
    }
    /// <summary>
    /// Clears the server id and restarts the ReConnect chain; the fetch coroutines call this again
    /// after they succeed.
    /// </summary>
    public override void Login()
    {
        this.m_ServerID = -1;
        ReConnect();
    }
    /// <summary>
    /// Waits one frame, posts the client version, and stores the reply text as the API base
    /// address. A network error reports connection failure.
    /// </summary>
    private IEnumerator requestAPICoroutine(bool doLogin)
    {
        yield return null;

        WWWForm form = new WWWForm();
        form.AddField("version", CheckDataResPack.VERSION_CODE);

        WWW wwwPostQuest = new WWW(GETAPI_URL, form);
        yield return wwwPostQuest;

        if (wwwPostQuest.error != null)
        {
            LogManager.Log_Error("error:" + wwwPostQuest.error);
            MenuObject.Instance.On_ConnectServerFailed();
        }
        else
        {
            LogManager.Log_Info("request api:" + wwwPostQuest.text);

            // This reply stops the chain with a popup and leaves the address empty, so the next
            // ReConnect requests it again.
            if (wwwPostQuest.text == "INVALID_VERSION")
            {
                PanelManagerCtrl.HideWait();
                PanelManagerCtrl.ShowPopup(StringLoc.Loc("tLoginVersionFail"));
            }
            else
            {
                this.APIURL = wwwPostQuest.text;

                if (doLogin)
                {
                    Login();
                }
            }
        }
    }
    private IEnumerator requestPubKey(bool doLogin)
    {
        // Polls for APIURL because Init starts this coroutine alongside the address request. The
        // counter is incremented before the check, so after 100 yielded frames the coroutine ends
        // without setting the key or calling Login.
        int frame = 0;
        while (string.IsNullOrEmpty(APIURL))
        {
            if (++frame > 100)
            {
                yield break;
            }
            else
            {
                yield return null;
            }
        }

        WWWForm form = new WWWForm();
        form.AddField("id", 1);

        WWW wwwPostQuest = new WWW(APIURL + "/game_pub_key.php", form);
        yield return wwwPostQuest;

        if (wwwPostQuest.error != null)
        {
            LogManager.Log_Error("error:" + wwwPostQuest.error);
            MenuObject.Instance.On_ConnectServerFailed();
        }
        else
        {
            LogManager.Log_Info("request public key:" + wwwPostQuest.text);

            // The whole response body is stored as the key.
            RSATool.publicKey = wwwPostQuest.text;

            if (doLogin)
            {
                Login();
            }
        }
    }
    /// <summary>
    /// Facebook users send their uid and access token, which are held in UserName and Password;
    /// other users send account and password. A reply with state "open" removes any stored guest
    /// account, so a later guest flow registers a new one.
    /// </summary>
    private IEnumerator normalLoginCoroutine()
    {
        WWWForm form = new WWWForm();

        //normal login
        if (PlayerInfomation.Instance.UserType == (int)UserType.Facebook)
        {
            form.AddField("plat", "facebook");
            form.AddField("uid", PlayerInfomation.Instance.UserName);
            form.AddField("access_token", PlayerInfomation.Instance.Password);
        }
        else
        {
            form.AddField("plat", "lornerio");
            form.AddField("account", PlayerInfomation.Instance.UserName);
            form.AddField("password", PlayerInfomation.Instance.Password);
        }

        WWW wwwGetQuest = new WWW(APIURL + "/game_login.php", form);
        yield return wwwGetQuest;

        if (wwwGetQuest.error != null)
        {
            LogManager.Log_Error("server list Error: " + wwwGetQuest.error);

            MenuObject.Instance.On_ConnectServerFailed();
        }
        else
        {
            if (parseServerList(wwwGetQuest.text))
            {
                PlayerPrefs.DeleteKey(KEY_GuestAccount);
            }
        }
    }

    /// <summary>
    /// The reply text is taken as the new account name. An empty reply ends the flow without a
    /// message. Otherwise the name is saved to prefs before the guest login starts, because
    /// guestLoginCoroutine reads it back from there.
    /// </summary>
    private IEnumerator guestRegisterCoroutine()
    {
        WWWForm form = new WWWForm();
        form.AddField("plat", "lornerio");

        WWW wwwGetQuest = new WWW(APIURL + "/game_guest_create.php", form);
        yield return wwwGetQuest;

        if (wwwGetQuest.error != null)
        {
            LogManager.Log_Error("server list Error: " + wwwGetQuest.error);

            MenuObject.Instance.On_ConnectServerFailed();
        }
        else
        {
            LogManager.Log_Debug("guest account created");
            if (wwwGetQuest.text != string.Empty)
            {
                PlayerPrefs.SetString(KEY_GuestAccount, wwwGetQuest.text);
                // Flushes prefs so the guest account survives a restart of the app.
                PlayerPrefs.Save();
                ChargeManager.Instance.StartCoroutine(guestLoginCoroutine());
            }
        }
    }
    private IEnumerator guestLoginCoroutine()
    {
        // The account name comes only from prefs, so registration must have stored it first.
        PlayerInfomation.Instance.UserName = PlayerPrefs.GetString(KEY_GuestAccount);
        WWWForm form = new WWWForm();
        form.AddField("plat", "lornerio");
        form.AddField("account", PlayerInfomation.Instance.UserName);

        WWW wwwGetQuest = new WWW(APIURL + "/game_guest_login.php", form);
        yield return wwwGetQuest;

        if (wwwGetQuest.error != null)
        {
            LogManager.Log_Error("server list Error: " + wwwGetQuest.error);

            MenuObject.Instance.On_ConnectServerFailed();
        }
        else
        {
            parseServerList(wwwGetQuest.text);
        }
    }
    /// <summary>
    /// Expects a JSON object with a "state" field, and only "open" returns true. Other known states
    /// show a matching login message; "validate_failed" reuses the account-failure text and unknown
    /// states show the maintenance text. Any exception, such as malformed JSON, a missing key or a
    /// non-numeric type, reports connection failure and returns false.
    /// </summary>
    private bool parseServerList(string desc)
    {
        try
        {
            JSONObject jsonObject = JSONConvert.DeserializeObject(desc);

            if (jsonObject["state"].ToString() == "open")
            {
                // "login_id" takes precedence for UserID, while "uid" is used for the payment id
                // in either case.
                if (jsonObject.ContainsKey("login_id"))
                {
                    PlayerInfomation.Instance.UserID = jsonObject["login_id"].ToString();
                }
                else
                {
                    PlayerInfomation.Instance.UserID = jsonObject["uid"].ToString();
                }

                PlayerInfomation.Instance.UserPaymentID = jsonObject["uid"].ToString();

                if (jsonObject.ContainsKey("type"))
                {
                    // The updated type selects what LoginServer sends and is included with charge
                    // requests.
                    PlayerInfomation.Instance.UserType = int.Parse(jsonObject["type"].ToString());
                }

                this.m_Token = jsonObject["token"].ToString();
                // Links starts the socket connect before true is returned, so the caller's
                // guest-key deletion happens after the connect call.
                Links(jsonObject["server"].ToString());
                return true;
            }
            else if (jsonObject["state"].ToString() == "no_account")
            {
                MenuObject.Instance.On_UserLoginStatus(StringLoc.Loc("tLoginFailAccount"));
            }
            else if (jsonObject["state"].ToString() == "password_error")
            {
                MenuObject.Instance.On_UserLoginStatus(StringLoc.Loc("tLoginFailPwd"));
            }
            else if (jsonObject["state"].ToString() == "block_user")
            {
                MenuObject.Instance.On_UserLoginStatus(StringLoc.Loc("tLoginFailBlock"));
            }
            else if (jsonObject["state"].ToString() == "validate_failed")
            {
                MenuObject.Instance.On_UserLoginStatus(StringLoc.Loc("tLoginFailAccount"));
            }
            else
            {
                MenuObject.Instance.On_UserLoginStatus(StringLoc.Loc("tLoginMaintenance"));
            }
        }
        catch (Exception)
        {
            MenuObject.Instance.On_ConnectServerFailed();
        }
        return false;
    }
    /// <summary>
    /// Posts uid, type, token and server id to the message endpoint and passes the reply to Links,
    /// which expects "ip:port" or "Timeout".
    /// </summary>
    private IEnumerator loginCoroutine()
    {
        WWWForm form = new WWWForm();
        form.AddField("uid", PlayerInfomation.Instance.UserID.ToString());
        form.AddField("type", PlayerInfomation.Instance.UserType.ToString());
        form.AddField("token", m_Token);
        form.AddField("server", this.m_ServerID.ToString());

        WWW wwwGetQuest = new WWW(APIURL + "/message.php", form);
        yield return wwwGetQuest;

        string desc;
        if (wwwGetQuest.error != null)
        {
            desc = "SystemError";
            LogManager.Log_Error("login Error: " + wwwGetQuest.error);
            MenuObject.Instance.On_ConnectServerFailed();
        }
        else
        {
            desc = wwwGetQuest.text;
            Links(desc);
        }
    }
    /// <summary>
    /// Accepts "host:port" and nothing else. For example, "gamehost:7001" stores ServerIP
    /// "gamehost" and ServerPort 7001. "Timeout", a value without a colon or a value with more than
    /// one colon reports failure. The port is parsed as a short, so a non-numeric port or one above
    /// 32767 throws.
    /// </summary>
    void Links(string a_ipandprot)
    {
        LogManager.Log_Info("Ip and port: " + a_ipandprot);

        if (a_ipandprot == "Timeout")
        {
            MenuObject.Instance.On_ConnectServerFailed();
        }
        else
        {
            string[] ipandport;
            ipandport = a_ipandprot.Split(':');

            if (ipandport.Length == 2)
            {
                LogManager.Log_Info("ipandport" + ipandport[0] + ":" + ipandport[1]);

                ChargeManager.Instance.ServerIP = ipandport[0];
                ChargeManager.Instance.ServerPort = short.Parse(ipandport[1]);
                CS_Main.Instance.g_commModule.Connect(ChargeManager.Instance.ServerIP, ChargeManager.Instance.ServerPort);
            }
            else
            {
                MenuObject.Instance.On_ConnectServerFailed();
                LogManager.Log_Error("Could not connect to the server: " + a_ipandprot);
            }
        }
    }
    /// <summary>
    /// Without an HTTP token, this sends a token request built from UserName and UserType. With a
    /// token, it copies the token to LoginToken and sends the login, with isBind 0 on iPhone and 1
    /// on every other platform.
    /// </summary>
    public override void LoginServer()
    {
        string userID = PlayerInfomation.Instance.UserID.ToString();
        if (this.m_Token == string.Empty)
        {
            CS_Main.Instance.g_commModule.SendMessage(ProtocolGame_SendRequest.RequestToken(PlayerInfomation.Instance.UserName, PlayerInfomation.Instance.UserType));
        }
        else
        {
            int isBind = 0;
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
            }
            else
            {
                isBind = 1;
            }
            PlayerInfomation.Instance.LoginToken = m_Token;
            CS_Main.Instance.g_commModule.SendMessage(ProtocolGame_SendRequest.UserLogin(userID, PlayerInfomation.Instance.UserType, m_Token, isBind));
        }
    }
    //------------------------------------------------------login------------------end

    void onLoginOK()
    {
        // Querying inventory after login lets queryInventorySucceededEvent find purchases that
        // were paid for but never consumed.
        string[] productIds = { "com.jalvavio.tg1.gold100", "com.jalvavio.tg1.gold305", "com.jalvavio.tg1.gold1020", "com.jalvavio.tg1.gold2060", "com.jalvavio.tg1.gold5210", "com.jalvavio.tg1.gold10525" ,"com.jalvavio.tg1.gold1024"};
        GoogleIAB.queryInventory(productIds);

    }
    public override void LogOut()
    {
    }
    public override void WebMessage(string msg)
    {
    }

    public override void ShowCharge(bool show)
    {

        this.PostMessage("open_charge");
    }
    /// <summary>
    /// Builds the store product id by appending the numeric id to a fixed prefix ending in "gold".
    /// For example, 305 gives the "gold305" product listed in onLoginOK. The outcome arrives
    /// through purchaseSucceededEvent.
    /// </summary>
    public override void Charge(int id)
    {
        m_ChargeID = id;

        // purchase product
        string productId = "com.jalvavio.tg1.gold" + id;
        GoogleIAB.purchaseProduct(productId);
    }
    private IEnumerator chargeCoroutine(int id)
    {
        yield return null;
        Application.ExternalCall("select_gold", id);
    }

    private string getTransactionID()
    {
        // Consists of the user name, an underscore and the current UTC tick count from SyncTime.
        return PlayerInfomation.Instance.UserName + "_" + SyncTime.UtcNow.Ticks;
    }

    void queryInventorySucceededEvent(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
    {
        foreach (GooglePurchase purchase in purchases)
        {
            this.purchaseSucceededEvent(purchase);
        }
    }

    void purchaseSucceededEvent(GooglePurchase purchase)
    {
        Debug.Log("purchaseSucceededEvent: " + purchase);

        // Only completed purchases are sent to the server for charging.
        if (purchase.purchaseState == GooglePurchase.GooglePurchaseState.Purchased)
        {
            // charge
            ChargeManager.Instance.StartCoroutine(chargeGoogleCoroutine(purchase));
        }
    }

    /// <summary>
    /// Sends the payment id, the store's original JSON and its signature, the server id and the
    /// user type. Both "success" and "charged" consume the product so it can be bought again. Any
    /// other reply, or a network error, leaves it unconsumed, so the next inventory query after
    /// login submits it again.
    /// </summary>
    private IEnumerator chargeGoogleCoroutine(GooglePurchase purchase)
    {
        PanelManagerCtrl.ShowWait();

        WWWForm form = new WWWForm();
        form.AddField("uid", PlayerInfomation.Instance.UserPaymentID.ToString());
        form.AddField("data", purchase.originalJson);
        form.AddField("signature", purchase.signature);
        form.AddField("sid", this.m_ServerID.ToString());
        form.AddField("type", PlayerInfomation.Instance.UserType.ToString());

        WWW wwwPostQuest = new WWW(APIURL + "/charge_googleplay.php", form);

        yield return wwwPostQuest;

        // The wait overlay is hidden whatever the outcome, since it was shown before the request.
        PanelManagerCtrl.HideWait();

        string desc;
        if (wwwPostQuest.error != null)
        {
            desc = "SystemError";
            LogManager.Log_Error("charge Error: " + wwwPostQuest.error);
        }
        else
        {
            desc = wwwPostQuest.text;
            LogManager.Log_Debug("charge result: " + desc);

            if (desc == "success")
            {
                GoogleIAB.consumeProduct(purchase.productId);
            }
            else if (desc == "charged")
            {
                GoogleIAB.consumeProduct(purchase.productId);
            }
            else if (desc == "fail")
            {

            }
        }
    }
    public override void ShowCommunity()
    {
        Screen.fullScreen = !Screen.fullScreen;
    }
    public override void UpgradeGuest()
    {
        // The register dialog is shown before its component is fetched to mark the registration as
        // a guest upgrade.
        PanelManagerCtrl.ShowDialog(DialogName.Register_Dlg);
        PanelManagerCtrl.GetDialogComponent<Panel_Register>(DialogName.Register_Dlg).IsGuest = true;
    }
    public override void PostMessage(string type, params object[] par)
    {
    }
}
