/*
 * Runs a dialog where the player donates gold or coin to the clan by typing an amount. Set picks
 * the currency and its icon and turns on the per-frame Update. Update parses the input, clamps it
 * to what the player holds, enables OK only for a positive amount, and previews contribution and
 * liveness from fixed guild donate entries. OK sends a donation request for the amount and closes
 * the dialog; Close or quitting the clan only closes it.
 */
using UnityEngine;

public class Panel_ClanExchange : MonoBehaviour
{
    public enum ExchangeItemTYPE
    {
        tExchangeItemTYPE_Gold,
        tExchangeItemTYPE_coin,
    }

    [SerializeField]
    private NGUIInput m_InputField;
    [SerializeField]
    private XUIButton m_OkBtn;
    [SerializeField]
    private XUIButton m_CloseBtn;
    [SerializeField]
    private NGUILabel m_ExchangeText;

    [SerializeField]
    private NGUILabel m_ExchangeGuildGetText;
    [SerializeField]
    private NGUISprite m_Sprit;
    [SerializeField]
    private NGUILabel m_UnitLabel;
    /// <summary>
    /// Holds the last parsed amount. In coin mode it counts units of 1000 money.
    /// </summary>
    private int m_DonateNum;
    private ExchangeItemTYPE m_ExchangeItemTYPE;
    /// <summary>
    /// Stays false until Set is called, so Update does nothing before then.
    /// </summary>
    private bool m_IsStart;
    // Use this for initialization
    void Start()
    {
        m_OkBtn.AddClickDelegate(OkDelegate);
        m_CloseBtn.AddClickDelegate(CloseDelegate);
        MenuObject.Instance.onClanQuit += On_ClanQuit;
    }
    void OnDestroy()
    {
        MenuObject.Instance.onClanQuit -= On_ClanQuit;
    }
    // Update is called once per frame
    void Update()
    {
        if (m_IsStart)
        {
            if (m_InputField.text != string.Empty)
            {
                // TryParse writes 0 on failure, so non-numeric text disables OK.
                int.TryParse(m_InputField.text, out m_DonateNum);
                if (m_DonateNum > 0)
                {
                    m_OkBtn.isEnabled = true;
                }
                else
                {
                    m_OkBtn.isEnabled = false;
                }

                if (m_ExchangeItemTYPE == ExchangeItemTYPE.tExchangeItemTYPE_Gold)
                {
                    // The clamp writes back to the input. For example, typing 500 with 300 gold
                    // changes the text to "300".
                    if (m_DonateNum > PlayerInfomation.Instance.Gold)
                    {
                        m_DonateNum = (int)PlayerInfomation.Instance.Gold;
                        m_InputField.text = m_DonateNum.ToString();
                    }

                    m_ExchangeText.text = (DataManager.Instance.GuildDonateData[100000].Contribution * m_DonateNum).ToString();
                    m_ExchangeGuildGetText.text = (DataManager.Instance.GuildDonateData[100000].Liveness * m_DonateNum).ToString();
                }
                else if (m_ExchangeItemTYPE == ExchangeItemTYPE.tExchangeItemTYPE_coin)
                {
                    // Coin is entered in thousands. For example, with Money 4500, typing 7 is
                    // clamped to 4 and the input shows "4".
                    if (m_DonateNum > PlayerInfomation.Instance.Money / 1000)
                    {
                        m_DonateNum = (int)PlayerInfomation.Instance.Money / 1000;
                        m_InputField.text = m_DonateNum.ToString();
                    }
                    // Per-unit values are multiplied by m_DonateNum*1000, so typing 2 previews the
                    // return for 2000 money.
                    m_ExchangeText.text = (DataManager.Instance.GuildDonateData[99999].Contribution * m_DonateNum*1000).ToString();
                    m_ExchangeGuildGetText.text = (DataManager.Instance.GuildDonateData[99999].Liveness * m_DonateNum*1000).ToString();
                }

            }
            else
            {
                m_OkBtn.isEnabled = false;
                m_ExchangeText.text = string.Empty;
                m_ExchangeGuildGetText.text = string.Empty;
            }
            if (m_UnitLabel != null)
            {
                // The unit label is hidden for empty text or the literal "0".
                if (m_InputField.text == string.Empty || m_InputField.text == "0")
                {
                    NGUITools.SetActive(m_UnitLabel.gameObject, false);
                }
                else
                {
                    NGUITools.SetActive(m_UnitLabel.gameObject, true);
                }
            }
        }
    }

    public void Set(ExchangeItemTYPE tExchangeItemTYPE)
    {
        m_ExchangeItemTYPE = tExchangeItemTYPE;

        m_IsStart = true;
        // Init only swaps the currency icon; the amount logic lives in Update.
        Init();
    }

    private void Init()
    {
        if (m_ExchangeItemTYPE == ExchangeItemTYPE.tExchangeItemTYPE_Gold)
        {
            m_Sprit.spriteName = "Icon_Gold";
        }
        else if (m_ExchangeItemTYPE == ExchangeItemTYPE.tExchangeItemTYPE_coin)
        {
            m_Sprit.spriteName = "Icon_Coin";
        }
    }

    private void OkDelegate(GameObject tObj)
    {
        if (m_ExchangeItemTYPE == ExchangeItemTYPE.tExchangeItemTYPE_Gold)
        {
            // Gold sends the typed amount directly. Coin sends it times 1000, which matches the
            // preview.
            CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.GuildDonationGoldRequest(m_DonateNum));
        }
        else if (m_ExchangeItemTYPE == ExchangeItemTYPE.tExchangeItemTYPE_coin)
        {
            CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.GuildDonationMoneyRequest(m_DonateNum*1000));
        }

        // Closes right after sending, without waiting for a reply. The dialog is found by its
        // GameObject name.
        PanelManagerCtrl.DestroyDialog(gameObject.name);
    }

    private void CloseDelegate(GameObject tObj)
    {
        PanelManagerCtrl.DestroyDialog(gameObject.name);
    }

    private void On_ClanQuit()
    {
        // Leaving the clan makes a donation meaningless, so the dialog closes itself.
        PanelManagerCtrl.DestroyDialog(gameObject.name);
    }
}
