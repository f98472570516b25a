/*
 * Map node for one level (mapID). It shows a "new" effect, a bobbing selection effect tied to its
 * NGUICheckbox, and the number of attacks left. Awake records the select holder's resting
 * position, subscribes to checkbox changes and forces the unselected state. Set enables the
 * button, adds or removes the "new" effect, then calls Show. Show chooses hard or normal data from
 * Panel_Quest.Model and the player's progress.
 */
using UnityEngine;

public class QuestArea : MonoBehaviour {
    public int mapID;
    [SerializeField]
    private Transform m_NewVFX;
    [SerializeField]
    private Transform m_NewHolder;
    [SerializeField]
    private Transform m_SelectVFXPrefab;
    [SerializeField]
    private Transform m_SelectHolder;
    [SerializeField]
    private NGUILabel m_TitleText;

    private Transform m_SelectVFX;
    private Transform m_IsNewVFX;

    /// <summary>
    /// Resting local position of m_SelectHolder; it is the base of the bob tween and is restored on
    /// deselect.
    /// </summary>
    private Vector3 old;
    /// <summary>
    /// When true, OnStateChange still adds or removes the effect but skips the tween and the
    /// position reset.
    /// </summary>
    public bool isMove;

    [SerializeField]
    private GameObject m_AttackObj;
    [SerializeField]
    private NGUILabel m_AttackNum;



    void Awake() {
        old = new Vector3(m_SelectHolder.localPosition.x, m_SelectHolder.localPosition.y, m_SelectHolder.localPosition.z);
        gameObject.GetComponent<NGUICheckbox>().onStateChange += OnStateChange;
        // Puts the node in the unselected state at Awake.
        OnStateChange(false);
    }

    void Start() {
    }

    public void SetID( int id) {
        mapID = id;
        if (m_TitleText != null) {
            m_TitleText.text = DataManager.Instance.LevelData[mapID].Name;
        }
    }

    public void Set(bool enable, bool isNew) {
        gameObject.GetComponent<XUIButton>().isEnabled = enable;
        if (isNew) {
            // The effect is created only once, so repeated Set(…, true) calls do not stack
            // effects; the checkbox is checked only when the effect is first created.
            if (m_IsNewVFX == null) {
                Transform go = Instantiate(m_NewVFX) as Transform;
                go.parent = m_NewHolder;
                go.localPosition = Vector3.zero;
                go.localScale = Vector3.one;
                gameObject.GetComponent<NGUICheckbox>().isChecked = true;
                m_IsNewVFX = go;
            }
        } else {
            if (m_IsNewVFX != null) {
                Object.Destroy(m_IsNewVFX.gameObject);
                m_IsNewVFX = null;
            }
        }
        Show();
    }

    void OnStateChange(bool value) {
        if (m_SelectVFXPrefab == null) {
            return;
        }

        if (value) {
            // Spawns the selection effect at offset (1, 1, -4) under the holder.
            Transform go = Instantiate(m_SelectVFXPrefab) as Transform;
            go.parent = m_SelectHolder;
            go.localPosition = new Vector3(1, 1, -4);
            go.localScale = Vector3.one;
            m_SelectVFX = go;
        }
        else {
            if (m_SelectVFX != null) {
                Object.Destroy(m_SelectVFX.gameObject);
                m_SelectVFX = null;
            }
        }
        if (!isMove) {
            if (value) {
                // Ping-pongs the holder between its current position and 16 units above the
                // resting position, over 0.6 seconds.
                TweenPosition tp = TweenPosition.Begin(m_SelectHolder.gameObject, 0.6f, new Vector3(old.x, old.y + 16, old.z));
                tp.method = NGUITweener.Method.Linear;
                tp.style = NGUITweener.Style.PingPong;
            }
            else {
                TweenPosition tp = m_SelectHolder.gameObject.GetComponent<TweenPosition>();
                if (tp != null) {
                    Destroy(tp);
                }
                m_SelectHolder.localPosition = new Vector3(old.x, old.y, old.z);
            }
        }

    }

    public void Show() {
        if (m_AttackObj == null || m_AttackNum == null) {
            return;
        }
        // Model true selects hard progress. A level is reachable up to the NextID of the player's
        // recorded level; if that level is missing from LevelData, the limit is 0. Example: a
        // recorded level with NextID 105 hides the counter on mapID 106 but not on 105.
        if (Panel_Quest.Model) {
            int missionState = 0;
            if (DataManager.Instance.LevelData.ContainsKey(PlayerInfomation.Instance.MissionState_Hard)) {
                missionState = DataManager.Instance.LevelData[PlayerInfomation.Instance.MissionState_Hard].NextID;
            }
            if (mapID > missionState) {
                NGUITools.SetActive(m_AttackObj, false);
                return;
            }
        }
        else {
            int missionState = 0;
            if (DataManager.Instance.LevelData.ContainsKey(PlayerInfomation.Instance.MissionState)) {
                missionState = DataManager.Instance.LevelData[PlayerInfomation.Instance.MissionState].NextID;
            }
            if (mapID > missionState) {
                NGUITools.SetActive(m_AttackObj, false);
                return;
            }
        }
        // A level with an allowed attack count of 0 has no limit to show, so the counter is
        // hidden.
        if (Panel_Quest.Model) {
            if (DataManager.Instance.LevelData[mapID].HardAttackCount == 0) {
                NGUITools.SetActive(m_AttackObj, false);
                return;
            }
            else {
                NGUITools.SetActive(m_AttackObj, true);
                UpdateNum();
            }
       }
        else {
            if (DataManager.Instance.LevelData[mapID].NormalAttackCount == 0) {
                NGUITools.SetActive(m_AttackObj, false);
                return;
            }
            else {
                NGUITools.SetActive(m_AttackObj, true);
                UpdateNum();
            }
        }
    }
    /// <summary>
    /// Remaining attacks equal the allowed count minus today's attacks from MapAttackNum. Example:
    /// HardAttackCount 3 with 1 recorded attack shows 2. With no record, all allowed attacks are
    /// shown.
    /// </summary>
    private void UpdateNum() {
        int num = 0;
        if (MapAttackNum.GetDayPve() != null && MapAttackNum.GetDayPve().dayPveMap != null
            && MapAttackNum.GetDayPve().dayPveMap.ContainsKey(mapID)) {
            num = MapAttackNum.GetDayPve().dayPveMap[mapID].attackCount;
        }
        LevelData level = DataManager.Instance.LevelData[mapID];
        int t = (Panel_Quest.Model ? level.HardAttackCount : level.NormalAttackCount) - num;
        m_AttackNum.text = t.ToString();
    }
}
