/*
 * Draws one row of the mail list: Set stores an SMailInfo and reads the system mail subtype from
 * its JSON content. It then fills the sender label, writes the title into the m_Content label,
 * prints the date and shows an unread icon while the mail's state is 0. From Start until OnDestroy
 * the row listens to MenuObject's mail events, and it redraws itself from
 * PlayerInfomation.Instance.Mails when its own mail ID is announced.
 */
using UnityEngine;

public class MailInfoItem : MonoBehaviour
{
    [SerializeField]
    private NGUILabel m_Form;
    [SerializeField]
    private NGUILabel m_Time;
    [SerializeField]
    private NGUILabel m_Content;

    /// <summary>
    /// Must be assigned through Set before any MenuObject event arrives, because the handlers
    /// compare against its id.
    /// </summary>
    public SMailInfo m_MailInfo;

    [SerializeField]
    GameObject m_Icon;

    /// <summary>
    /// Starts at 0 and is left unchanged when parsing fails or the type key is missing, so a reused
    /// row can keep the previous mail's subtype.
    /// </summary>
    int m_Mailtype;
    void Start()
    {
        MenuObject.Instance.onGetMailItem += GetMailItem;
        MenuObject.Instance.onDeleteMail += DeleteMail;
    }
    void OnDestroy()
    {
        MenuObject.Instance.onGetMailItem -= GetMailItem;
        MenuObject.Instance.onDeleteMail -= DeleteMail;
    }
    /// <summary>
    /// Redraws the row from the shared Mails dictionary, so changes made there after Set show up
    /// here.
    /// </summary>
    void GetMailItem(long _MailID)
    {
        if (_MailID == m_MailInfo.id)
        {
            Set(PlayerInfomation.Instance.Mails[m_MailInfo.id]);
        }
    }
    void DeleteMail(long _MailID)
    {
        if (_MailID == m_MailInfo.id)
        {
        }
    }
    /// <summary>
    /// The sender comes from p1 only for subtypes 1 to 4, while other system mails and parse
    /// failures show "tSystem". Mails of a type other than 0 or 1 leave the label as it was.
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
                
                if (m_Mailtype == 1 || m_Mailtype == 2 || m_Mailtype == 3 || m_Mailtype == 4)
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
                LogManager.Log_Debug(" mail info is error" + m_MailInfo.content);
            }
            m_Form.text = string.Format(StringLoc.Loc("fMailFrom"), tmpFrom);
        }
        else if (m_MailInfo.type.Get() == 1)
        {
            m_Form.text = string.Format(StringLoc.Loc("fMailFrom"), m_MailInfo.senderName);
        }
        
    }

    /// <summary>
    /// Picks the title shown in m_Content. A configured MailTypeData entry wins, and subtype 14
    /// without one uses p2 as a custom title. Other subtypes use "mMailtType" plus the number, for
    /// example "mMailtType9", and a missing or zero type gives mMailtType0. All player mails use
    /// the mInboxTitle text.
    /// </summary>
    void SetTitle()
    {
        string tmpTitle = "0";
        if (m_MailInfo.type.Get() == 0)
        {
            try
            {
                JSONObject result = JSONConvert.DeserializeObject(m_MailInfo.content);
                if (result.ContainsKey("type"))
                {
                    tmpTitle = result["type"].ToString();
                }

                if (!tmpTitle.Equals("0"))
                {
                    int Type = int.Parse(tmpTitle);
                    if (DataManager.Instance.MailTypeData.ContainsKey(Type))
                    {
                        m_Content.text = DataManager.Instance.MailTypeData[Type].Title;
                    }
                    else if(Type == 14)
                    {
                        if (result.ContainsKey("p2"))
                        {
                            m_Content.text = result["p2"].ToString();
                        }
                        else
                        {
                            m_Content.text = StringLoc.Loc("mMailtType" + Type);
                        }
                    }
                    else
                    {
                        m_Content.text = StringLoc.Loc("mMailtType" + Type);
                    }
                }
                else
                {
                    m_Content.text = StringLoc.Loc("mMailtType0");
                    LogManager.Log_Error(" englist.txt no have mMailtType");

                }
            }
            catch (System.Exception)
            {
                LogManager.Log_Debug(" mail info is error");
                m_Content.text = StringLoc.Loc("mMailtType0");
            }
        }
        else if (m_MailInfo.type.Get() == 1)
        {
            m_Content.text = StringLoc.Loc("mInboxTitle");
            float tMailTitleWidth = Mathf.Abs(m_Content.cachedTransform.localScale.x); 
          
         }
    }

    /// <summary>
    /// Reports whether the two strings differ in length.
    /// </summary>
    bool TextExceeded(string tmpA, string tmpB)
    {
        return (tmpA.Length != tmpB.Length);
    }
    /// <summary>
    /// Prints the seconds since 1970-01-01 as local month/day/year hour:minute. State 0 shows the
    /// unread icon and any other state hides it.
    /// </summary>
    void setTime()
    {
        long sec = m_MailInfo.time;
        System.DateTime startTime = System.TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
        startTime = startTime.AddSeconds(sec);
        m_Time.text = string.Format("{0:00}/{1:00}/{2} {3:00}:{4:00}", startTime.Month, startTime.Day, startTime.Year, startTime.Hour , startTime.Minute);

        bool tIsMailState = this.m_MailInfo.state.Get() == 0;
        if (m_Icon != null)
        {
           NGUITools.SetActive(m_Icon, tIsMailState);
        }
        
    }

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
                LogManager.Log_Debug(" mail info is error");
            }
        }

    }
    public void Set(SMailInfo mail)
    {
        m_MailInfo = mail;
        SetType();
        SetFrom();
        SetTitle();
        setTime();
        
    }

    /// <summary>
    /// Marks the mail read in the Mails dictionary entry that GetMailItem reads from, and hides the
    /// icon without a full redraw.
    /// </summary>
    public void UpdateRead()
    {
        SMailInfo sMailInfo = PlayerInfomation.Instance.Mails[m_MailInfo.id];
        sMailInfo.state.Set(1);
        NGUITools.SetActive(m_Icon, false);
    }

}
