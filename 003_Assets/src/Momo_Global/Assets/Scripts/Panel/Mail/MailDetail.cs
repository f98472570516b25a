/*
 * Fills a mail detail view for one SMailInfo: Set stores the mail and reads the system mail
 * subtype from its JSON content. It then writes the sender, body and date labels, wires up to
 * three buttons and hands the mail to MailObjectItem to build its reward icons. System mails (type
 * 0) are built from localized templates keyed by the subtype, with parameters such as p1 and p2
 * taken from the JSON and resolved through DataManager tables. Player mails (type 1) show their
 * sender name and raw text. Button clicks call the supplied MailDetailEndEvent callbacks with the
 * mail held in m_MailInfo.
 */
using UnityEngine;

/// <summary>
/// Signature of the button callbacks; it receives the mail that is shown when the button is
/// clicked.
/// </summary>
public delegate void MailDetailEndEvent(SMailInfo m_MailInfo);

public class MailDetail : MonoBehaviour
{
    /// <summary>
    /// Per-button callbacks stored by addClickDelegate and invoked by OnClickL, OnClickC and
    /// OnClickR.
    /// </summary>
    private MailDetailEndEvent funCallbackL;
    private MailDetailEndEvent funCallbackC;
    private MailDetailEndEvent funCallbackR;

    [SerializeField]
    private NGUILabel m_LeftLabel;
    [SerializeField]
    private NGUILabel m_CenterLabel;
    [SerializeField]
    private NGUILabel m_RightLabel;


    [SerializeField]
    private XUIButton m_LeftBtn;
    [SerializeField]
    private XUIButton m_CenterBtn;
    [SerializeField]
    private XUIButton m_RightBtn;

    [SerializeField]
    private NGUILabel m_Form;
    [SerializeField]
    private NGUILabel m_Time;
    [SerializeField]
    private NGUILabel m_Content;

    /// <summary>
    /// Mail currently shown; Set replaces it, and every Set* method and click handler reads it.
    /// </summary>
    public SMailInfo m_MailInfo;

    [SerializeField]
    MailObjectItem mailObject;

    /// <summary>
    /// Subtype that SetType reads from the system mail's JSON "type" field; SetFrom and SetContent
    /// branch on it. It starts at -1 and is set to 0 when parsing fails. It keeps its previous
    /// value when the JSON has no "type" key, so a reused view can carry the subtype of an earlier
    /// mail over.
    /// </summary>
    int m_Mailtype = -1;

    void Start()
    {
        m_LeftBtn.AddClickDelegate(OnClickL);
        m_CenterBtn.AddClickDelegate(OnClickC);
        m_RightBtn.AddClickDelegate(OnClickR);
    }

    void OnDestroy()
    {
        
    }

    #region 
    /// <summary>
    /// Builds the "from" line. For a system mail the sender is p1 only for subtypes 1 to 4, while
    /// every other subtype and any parse failure shows the localized "tSystem" text. A player mail
    /// uses senderName, and any other mail type leaves the name empty inside the fMailFrom
    /// template.
    /// </summary>
    void SetFrom()
    {
        string tmpFrom = string.Empty;
        if (m_MailInfo.type.Get() == 0)
        {
            try
            {
                JSONObject result = JSONConvert.DeserializeObject(m_MailInfo.content);
                if (result.ContainsKey("p1"))
                {
                    tmpFrom = result["p1"].ToString();
                }
                if (m_Mailtype==1 || m_Mailtype == 2 || m_Mailtype == 3 || m_Mailtype == 4)
                {
                }
                else
                {
                    tmpFrom = StringLoc.Loc("tSystem");
                }
            }
            catch (System.Exception)
            {
                tmpFrom = StringLoc.Loc("tSystem");
                LogManager.Log_Error(" mail info is error" + m_MailInfo.content);
            }
        }
        else if (m_MailInfo.type.Get() == 1)
        {
            tmpFrom = m_MailInfo.senderName;
        }
        m_Form.text = string.Format(StringLoc.Loc("fMailFrom"), tmpFrom);
    }
    /// <summary>
    /// Parses the content only for system mails, so player mails leave m_Mailtype untouched. A
    /// non-numeric type makes int.Parse throw, which lands in the catch and sets the subtype to 0.
    /// </summary>
    void SetType()
    {
        if (m_MailInfo.type.Get() == 0)
        {
            try
            {
                JSONObject result = JSONConvert.DeserializeObject(m_MailInfo.content);
                if (result.ContainsKey("type"))
                {
                    m_Mailtype = int.Parse(result["type"].ToString());
                }
            }
            catch (System.Exception)
            {
                LogManager.Log_Error(" mail info is error");
                m_Mailtype = 0;
            }
        }
    }
    /// <summary>
    /// Writes the body. For system mails the localization key is "mMaliConttent" followed by the
    /// subtype: subtype 7 reads "mMaliConttent7" and gets p2 as the first argument and the card
    /// name resolved from p1 as the second, while subtype 29 passes the same two values in the
    /// opposite order. Any exception in these lookups, such as a missing table entry or a
    /// non-numeric parameter, drops to the catch, which shows the "mMaliConttent0" text and logs
    /// the content.
    /// </summary>
    void SetContent()
    {
        string p1 = string.Empty;
        if (m_MailInfo.type.Get() == 0)
        {
            try
            {
                Debug.LogError("m_MailInfo.content:" + m_MailInfo.content);
                JSONObject result = JSONConvert.DeserializeObject(m_MailInfo.content);
                if (result.ContainsKey("p1"))
                {
                    p1 = result["p1"].ToString();
                }

                if (m_Mailtype == 1 || m_Mailtype == 2
                    || m_Mailtype == 3 || m_Mailtype == 4)
                {
                    m_Content.text = string.Format(StringLoc.Loc("mMaliConttent" + m_Mailtype), p1);
                }
                else if (m_Mailtype == 5
                    || m_Mailtype == 6)
                {
                    // Subtypes 5 and 6 treat p1 as a CardData ID and insert that card's name.
                    string bossname = GetBossName(result, "p1");
                    m_Content.text = string.Format(StringLoc.Loc("mMaliConttent" + m_Mailtype), bossname);
                }
                else if (m_Mailtype == 7)
                {
                    string bossname = GetBossName(result, "p1");
                    string CardLv = string.Empty;
                    if (result.ContainsKey("p2"))
                    {
                        CardLv = result["p2"].ToString();
                    }
                    m_Content.text = string.Format(StringLoc.Loc("mMaliConttent" + m_Mailtype), CardLv, bossname);
                }
                else if (m_Mailtype == 8)
                {
                    m_Content.text = string.Format(StringLoc.Loc("mMaliConttent" + m_Mailtype));
                }
                else if (m_Mailtype == 9)
                {
                    // Here p1 stays raw text and p2 is the ID that resolves to a card name.
                    string tmpBossName = GetBossName(result, "p2");
                    m_Content.text = string.Format(StringLoc.Loc("mMaliConttent" + m_Mailtype), p1, tmpBossName);
                }
                else if (m_Mailtype == 10)
                {
                    string tmpName = GetBossName(result, "p1");
                    m_Content.text = string.Format(StringLoc.Loc("mMaliConttent" + m_Mailtype), tmpName);
                }
                else if (m_Mailtype == 11)
                {
                    string tmpStar = string.Empty;
                    if (result.ContainsKey("p2"))
                    {
                        tmpStar = result["p2"].ToString();
                    }
                    // p1 is a tournament ID, shown by name when TournamentData has it and as the
                    // number otherwise; p2 is inserted as given.
                    string tCid = GetTournamentName(result, "p1");

                    m_Content.text = string.Format(StringLoc.Loc("mMaliConttent" + m_Mailtype), tCid, tmpStar);
                }
                else if (m_Mailtype == 12 || m_Mailtype == 13)
                {
                    // p1 must be a numeric key present in EventData; otherwise the exception path
                    // shows the fallback text.
                    int eventID = int.Parse(p1);
                    string tName = DataManager.Instance.EventData[eventID].Name;
                    string tStar = string.Empty;
                    if (result.ContainsKey("p2"))
                    {
                        tStar = result["p2"].ToString();
                    }
                    m_Content.text = string.Format(StringLoc.Loc("mMaliConttent" + m_Mailtype), tName, tStar);
                }
                else if (m_Mailtype == 14)
                {
                    // A non-empty p1 becomes the whole body in place of the localized template.
                    if (p1.Length > 0)
                    {
                        m_Content.text = p1;
                    }
                    else
                    {
                        m_Content.text = string.Format(StringLoc.Loc("mMaliConttent" + m_Mailtype));
                    }
                }
                else if (m_Mailtype == 15)
                {
                    int tmpValue = int.Parse(p1);
                    string tmpContent = DataManager.Instance.AchivementData[tmpValue].Description;
                    m_Content.text = string.Format(StringLoc.Loc("mMaliConttent" + m_Mailtype), tmpContent);
                }
                else if (m_Mailtype == 16)
                {
                    m_Content.text = string.Format(StringLoc.Loc("mMaliConttent" + m_Mailtype));
                }
                else if (m_Mailtype == 17)
                {
                    m_Content.text = string.Format(StringLoc.Loc("mMaliConttent" + m_Mailtype));
                }
                else if (m_Mailtype == 18)
                {
                    int tmpValue = int.Parse(p1);
                    m_Content.text = string.Format(StringLoc.Loc("mMaliConttent" + m_Mailtype), tmpValue);
                }
                else if (m_Mailtype == 19)
                {
                    m_Content.text = string.Format(StringLoc.Loc("mMaliConttent" + m_Mailtype), p1);
                }
                else if (m_Mailtype == 20)
                {
                    m_Content.text = string.Format(StringLoc.Loc("mMaliConttent" + m_Mailtype), p1);
                }
                else if (m_Mailtype == 21)
                {
                    m_Content.text = string.Format(StringLoc.Loc("mMaliConttent" + m_Mailtype), p1);
                }
                else if (m_Mailtype == 22 || m_Mailtype == 23 || m_Mailtype == 24)
                {
                    m_Content.text = string.Format(StringLoc.Loc("mMaliConttent" + m_Mailtype));
                }
                else if (m_Mailtype == 25)
                {
                    m_Content.text = string.Format(StringLoc.Loc("mMaliConttent" + m_Mailtype), p1);
                }
                else if (m_Mailtype == 26)
                {
                    m_Content.text = string.Format(StringLoc.Loc("mMaliConttent" + m_Mailtype), p1);
                }
                else if (m_Mailtype == 27)
                {
                    string bossname = GetBossName(result, "p1");
                    m_Content.text = string.Format(StringLoc.Loc("mMaliConttent" + m_Mailtype), bossname);
                }
                else if (m_Mailtype == 29)
                {
                    string bossname = GetBossName(result, "p1");
                    string CardLv = string.Empty;
                    if (result.ContainsKey("p2"))
                    {
                        CardLv = result["p2"].ToString();
                    }
                    m_Content.text = string.Format(StringLoc.Loc("mMaliConttent" + m_Mailtype), bossname, CardLv);
                }
                else if (m_Mailtype == 30)
                {
                    m_Content.text = string.Format(StringLoc.Loc("mMaliConttent" + m_Mailtype));
                }

                else if (m_Mailtype == 31)
                {
                    m_Content.text = string.Format(StringLoc.Loc("mMaliConttent" + m_Mailtype));
                }

                else if (m_Mailtype == 32)
                {
                    m_Content.text = string.Format(StringLoc.Loc("mMaliConttent" + m_Mailtype));
                }
                else if (m_Mailtype == 39) //guild pve
                {
                    // Guild PvE mails carry named fields: GuildPveMapId resolves to a LevelData
                    // name, while Rankings and Dedicate are inserted as stored.
                    string gname = GetMapName(result, "GuildPveMapId");
                    m_Content.text = string.Format(StringLoc.Loc("mMaliConttent" + m_Mailtype), gname, result["Rankings"], result["Dedicate"]);
                }
                else if (DataManager.Instance.MailTypeData.ContainsKey(m_Mailtype))
                {
                    m_Content.text = DataManager.Instance.MailTypeData[m_Mailtype].Content;
                }
                else
                {
                    m_Content.text = string.Format(StringLoc.Loc("mMaliConttent" + 0));
                }
            }
            catch (System.Exception)
            {
                m_Content.text = string.Format(StringLoc.Loc("mMaliConttent" + 0));
                LogManager.Log_Error(" mail info is error" + m_MailInfo.content);
            }
        }
        else if (m_MailInfo.type.Get() == 1)
        {
            m_Content.text = m_MailInfo.content;
        }
        // A mail that carries crystal gets one more localized line appended after whichever body
        // was chosen, for either mail type.
        if (m_MailInfo.crystal != 0)
        {
             m_Content.text = m_Content.text+"\n"+StringLoc.Loc("tEffectCrytal");
        }
    }
    /// <summary>
    /// Treats time as seconds since 1970-01-01, shifted to the device's local time zone, and prints
    /// month/day/year hour:minute. With a zero offset, 86400 seconds gives "01/02/1970 00:00".
    /// </summary>
    void setTime()
    {
        long sec = m_MailInfo.time;
        System.DateTime startTime = System.TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
        startTime = startTime.AddSeconds(sec);
        m_Time.text = string.Format("{0:00}/{1:00}/{2} {3:00}:{4:00}", startTime.Month, startTime.Day, startTime.Year, startTime.Hour, startTime.Minute);
    }

    /// <summary>
    /// For each of the three buttons, a non-null callback is stored, its label is set and the
    /// button is shown. A null callback hides the button and leaves its label and any earlier
    /// stored callback as they were.
    /// </summary>
    void addClickDelegate(string leftLabel, string centerLabel, string rightLabel, MailDetailEndEvent Left, MailDetailEndEvent Center, MailDetailEndEvent Right)
    {
       
        if (Left != null)
        {
            funCallbackL = Left;
            m_LeftLabel.text = leftLabel;
            NGUITools.SetActive(m_LeftBtn.gameObject, true);
        }
        else
        {
            NGUITools.SetActive(m_LeftBtn.gameObject, false);
        }

        if (Center != null)
        {
            funCallbackC = Center;
            m_CenterLabel.text = centerLabel;
            NGUITools.SetActive(m_CenterBtn.gameObject, true);
        }
        else
        {
            NGUITools.SetActive(m_CenterBtn.gameObject, false);
        }
        if (Right != null)
        {
            funCallbackR = Right;
            m_RightLabel.text = rightLabel;
            NGUITools.SetActive(m_RightBtn.gameObject, true);
        }
        else
        {
            NGUITools.SetActive(m_RightBtn.gameObject, false);
        }
        
    }
    #endregion

    #region ClickEvent

    /// <summary>
    /// The click handlers ignore the clicked object and pass the mail held at click time, so each
    /// callback sees whatever Set stored last.
    /// </summary>
    void OnClickL(GameObject tObject)
    {
        if (funCallbackL != null)
        {
            funCallbackL(m_MailInfo);
        }
    }
    void OnClickC(GameObject tObject)
    {
        if (funCallbackC != null)
        {
            funCallbackC(m_MailInfo);
        }
    }

    void OnClickR(GameObject tObject)
    {
        if (funCallbackR != null)
        {
            funCallbackR(m_MailInfo);
        }
    }


    #endregion

    #region  find data

    /// <summary>
    /// Resolves a parameter that holds a CardData ID to the card's name, and returns the key
    /// itself, for example "p1", when the key is absent. Unlike the tournament and map lookups,
    /// this one does not check whether the ID exists in the table.
    /// </summary>
    string GetBossName(JSONObject result, string _PIndex)
    {
        string tFind = _PIndex;
        if (result.ContainsKey(_PIndex))
        {
            int tmpStar = int.Parse(result[_PIndex].ToString());
            CardData d = DataManager.Instance.CardData[tmpStar];
            tFind = d.Name;
        }
        return tFind;
    }

    /// <summary>
    /// Returns the tournament name for the ID in the parameter. It falls back to the ID as digits
    /// when TournamentData lacks it, and to the key name when the parameter is absent. For example,
    /// an ID of 12 that is not in the table yields "12".
    /// </summary>
    string GetTournamentName(JSONObject result, string _PIndex)
    {
        string tFind = _PIndex;
        if (result.ContainsKey(_PIndex))
        {
            int tTID = int.Parse(result[_PIndex].ToString());
            tFind = tTID.ToString();
            if (DataManager.Instance.TournamentData.ContainsKey(tTID))
            {
                var tData = DataManager.Instance.TournamentData[tTID];
                tFind = tData.Name;
            }
        }
        return tFind;
    }

    /// <summary>
    /// Uses the same fallback pattern for a LevelData map name, and logs the map ID on each call
    /// that finds the key.
    /// </summary>
    string GetMapName(JSONObject result, string _PIndex)
    {
        string tFind = _PIndex;
        if (result.ContainsKey(_PIndex))
        {
            int mapId = int.Parse(result[_PIndex].ToString());
            LogManager.Log_Error("GetMapNameMapId" + mapId);
            if(DataManager.Instance.LevelData.ContainsKey(mapId))
            {
                LevelData data = DataManager.Instance.LevelData[mapId];
                tFind = data.Name;
            }

        }
        return tFind;
    }
    #endregion

    #region other function
    /// <summary>
    /// SetType must run first because SetFrom and SetContent branch on the subtype it stores; the
    /// buttons and reward icons are refreshed last.
    /// </summary>
    public void Set(SMailInfo mail, string leftLabel, string centerLabel, string rightLabel, MailDetailEndEvent Left, MailDetailEndEvent Center, MailDetailEndEvent Right)
    {
        m_MailInfo = mail;
        SetType();
        SetFrom();
        SetContent();
        setTime();
        addClickDelegate(leftLabel, centerLabel, rightLabel, Left, Center, Right);
        mailObject.SetObjectItem(mail);
    }

    /// <summary>
    /// Changes only the right button, and only while it is active, by setting its component's
    /// enabled flag to the argument.
    /// </summary>
    public void UpdateBtnState(bool unClick)
    {
        if (m_RightBtn.active)
        {
            m_RightBtn.enabled = unClick;
        }
    }

    /// <summary>
    /// Rebuilds the reward icons from the given mail without touching the labels or m_MailInfo.
    /// </summary>
    public void UpdateContent(SMailInfo sMailInfo)
    {
        mailObject.UpdateObjectItem(sMailInfo);
    }
    #endregion
}
