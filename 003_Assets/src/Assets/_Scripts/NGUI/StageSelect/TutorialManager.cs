/*
 * Loads tutorial text rows from a tab-separated resource into entries keyed by id, and holds the
 * single current tutorial state flag. A start request must pass a priority gate. It then builds a
 * state flag from the base id, sends it to the server at once, and applies it locally after a
 * real-time delay in a coroutine, notifying onStateUpdate listeners. Client-only tutorials record
 * a PlayerPrefs key so each one starts once per device, while completion progress goes through
 * PlayerInfomation.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TutorialManager : MonoBehaviour
{
    public delegate void onUpdate(int stateFlag);
    public event onUpdate onStateUpdate;

    public static TutorialManager Instance;
    public static class ClientTutorialState { public const int eClient_CloseAll = 0; }
    [SerializeField]
    private int m_StateFlag;
    public int StateFlag
    {
        get
        {
            return m_StateFlag;
        }
    }
    public int SummonID { get; set; }

    public Transform CirclePrefab;

    private Dictionary<int, TutorialData> m_Data = new Dictionary<int, TutorialData>();

    void Awake()
    {
        Instance = this;
        Init();
        PatchManager.AddPatchDoneDelegate(Init);
    }

    /// <summary>
    /// Runs on Awake and again after each patch, rebuilding m_Data from scratch. The first two
    /// lines are skipped, and rows without exactly two columns are logged and skipped. A repeated
    /// id appends its text to the existing entry. A non-numeric first column makes int.Parse throw.
    /// </summary>
    void Init()
    {
        string[] lines = ResourceManager.LoadText("tutorial.Text");
        m_Data.Clear();

        for (int i = 2; i < lines.Length; i++)
        {
            string[] infoArray = lines[i].Split('\t');

            if (infoArray.Length != 2)
            {
                LogManager.Log_Warn("The source data seems to have an inconsistent number of columns: " + infoArray.Length);
                continue;
            }
            
            int index = int.Parse(infoArray[0]);

            if (m_Data.ContainsKey(index))
            {
                m_Data[index].Content.Add(infoArray[1]);
            }
            else
            {
                TutorialData data = new TutorialData(infoArray);
                m_Data.Add(data.Id, data);
            }            
        }
    }

    /// <summary>
    /// Needs Instance to be set by Awake. Returns a new array for a known id, or null for an
    /// unknown one.
    /// </summary>
    public static string[] GetContent(int id)
    {
        if (Instance.m_Data.ContainsKey(id))
        {
            return Instance.m_Data[id].Content.ToArray();
        }
        return null;
    }

    /// <summary>
    /// The client flag is written only when the start succeeds, so a start rejected by priority can
    /// be retried later.
    /// </summary>
    public bool StartClientTutorial(int baseID, int priority, float delay = 0)
    {
        if (GetClientFlag(baseID))
        {
            return false;
        }

        if (StartTutorial(baseID, priority, delay))
        {
            SetClientFlag(baseID);
            return true;
        }

        return false;
    }

	public bool StartTutorial( int baseID, int priority, float delay = 0 )
	{
		return StartTutorial( baseID, priority, delay, false );
	}

    /// <summary>
    /// A request with priority equal to or above the current one replaces it. The priority drops
    /// back to 0 only once state 0 is applied. For example, baseID 5 gives 501, or 500 when
    /// aftermission is true.
    /// </summary>
    public bool StartTutorial(int baseID, int priority, float delay, bool aftermission)
    {
        if (baseID == 6
        || baseID == 12
        || baseID == 22
        || baseID == 31)
        { return false; }

        if (priority < m_Priority)
        {
            return false;
        }

        m_Priority = priority;

        int stateflag = baseID * 100;
        if (!aftermission)
        {
            stateflag += 1;
        }
        SetTutorialState(stateflag, delay);
        return true;
    }

    public void HideToolTip(int stateflag)
    {
        if (m_StateFlag == stateflag)
        {
            DisableCurrentTutorial();
        }
    }

    public void DisableCurrentTutorial()
    {
        SetTutorialState(0);        
    }

   int m_Priority = 0;
    private Coroutine m_UpdateCoroutine;
    public void SetTutorialState(int stateflag)
    {
        SetTutorialState(stateflag, 0);
    }

    /// <summary>
    /// The server update is sent immediately, before the delay. A pending earlier coroutine is
    /// stopped, so its flag is never applied.
    /// </summary>
    public void SetTutorialState(int stateflag, float delay)
    {
        LogManager.Log_Debug("SetTutorialState: " + stateflag);
        CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.UpdateStatTutorial(stateflag));
        if (m_UpdateCoroutine != null)
        {
            StopCoroutine(m_UpdateCoroutine);
        }
        m_UpdateCoroutine = StartCoroutine(UpdateDelayCoroutine(stateflag, delay));
    }

    /// <summary>
    /// Real time is used, so the delay is unaffected by Time.timeScale. With zero delay the loop is
    /// skipped and the flag is applied inside StartCoroutine.
    /// </summary>
    IEnumerator UpdateDelayCoroutine(int stateflag, float delay)
    {
        CameraTool.Lock(true);
        float t = Time.realtimeSinceStartup + delay;
        while (Time.realtimeSinceStartup < t)
        {
            yield return null;
        }

        m_StateFlag = stateflag;

        if (null != onStateUpdate)
        {
            onStateUpdate(m_StateFlag);
        }

        if (m_StateFlag == 0)
        {
            m_Priority = 0;
        }

        CameraTool.Lock(false);
    }

    // ******************************************************
    // ************* Save/Get Complete Flag *****************
    // ******************************************************

    public static void SetTutorialCompleteFlag( int step )
    {
        // Stores step+1, so that GetTutorialCompleteFlag(step) then sees flag > step. For example,
        // step 3 stores 4. Steps of 100 or more are ignored.
        if( step >= 100 )
            return;
        PlayerInfomation.Instance.SetTutorialState( step + 1 );
    }

    public static bool GetTutorialCompleteFlag( int step) 
    {
        int flag = PlayerInfomation.Instance.TutorialState;
        return flag > step;
    }

    // FOR CLIENT ONLY

    public static void SetClientFlag( int step )
    {
        // Only the key's presence is checked, and the stored value is unused.
        PlayerPrefs.SetInt( "T" + step, 0 );
        PlayerPrefs.Save();
    }

    public static bool GetClientFlag( int step )
    {
        return PlayerPrefs.HasKey( "T" + step );
    }

    public bool ShowQuest()
    {
        int state = StateFlag;
        // True only for these exact state flags.
        if (state == 9901
        || state == 9902
        || state == TutorialState.Battle
        || state == 102
        || state == 203
        || state == 302
        || state == 2906
        || state == 4003
        || state == 4105
        || state == 4203
        )
        {
            return true;
        }
        return false;
    }
}
