// The login and purchase back end ChargeManager hands its calls to (ChargeSpicy: the HTTP gateway; ChargeWeb: the web player).
public abstract class ChargeHandler
{
    public string APIURL { get; set; }

    public abstract string DefaultNickName { get; }
    public abstract bool ShowLogin { get; }
    public abstract string CurrencyName { get; }

    public abstract void Init();
    public abstract void ReConnect();
    public abstract void Login();
    public abstract void LoginServer();
    public abstract void LogOut();
    public abstract void WebMessage(string msg);
    public abstract void ShowCharge(bool show);
    public abstract void Charge(int id);
    public abstract void ShowCommunity();
    public abstract void UpgradeGuest();
    public abstract void PostMessage(string type, params object[] par);
}
