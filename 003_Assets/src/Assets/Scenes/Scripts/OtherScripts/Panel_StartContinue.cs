/*
 * Shows a welcome line with the nickname saved under the KNickName preference. Clicks on the
 * continue and log-out buttons raise the onSubmitGame and onLogOutPanel events, and a click does
 * nothing when no handler is attached.
 */
using UnityEngine;

public class Panel_StartContinue : MonoBehaviour
{

    public delegate void OnLogOutPanel();
    public delegate void OnSubmitGame();

    public event OnLogOutPanel onLogOutPanel;
    public event OnSubmitGame onSubmitGame;
    
    [SerializeField]
    private NGUILabel m_WelcomTipLab;
    [SerializeField]
    private XUIButton m_ContinueBtn;
    [SerializeField]
    private XUIButton m_LogOutBtn;

    // Use this for initialization
    void Start()
    {
        Init();
    }

    void OnDestroy()
    {
        // Only onLogOutPanel is cleared on destroy; onSubmitGame keeps its handlers.
        if (onLogOutPanel != null)
        {
            onLogOutPanel = null;
        }
    }

    void Init()
    {
        m_ContinueBtn.AddClickDelegate(ContinueDelegate);
        m_LogOutBtn.AddClickDelegate(LogOutDelegate);

        string kName = PlayerPrefs.GetString("KNickName");

        m_WelcomTipLab.text = string.Format(StringLoc.Loc("UI_Start_ContinueTips"), kName);
    }

    void ContinueDelegate(GameObject gObj)
    {
        if (onSubmitGame != null)
        {
            onSubmitGame();
        }
    }

    void LogOutDelegate(GameObject gObj)
    {
        if (onLogOutPanel != null)
        {
            onLogOutPanel();
        }
    }
}
