/*
 * Scene-wide holder for prefabs, colours, animation groups and audio that are set in the
 * inspector. Awake publishes the component as the static Instance, so other scripts, such as the
 * buffer code, can read SheepModel and the rest without a reference.
 */
using UnityEngine;
using TheGate.LuaEngine;

public class GamePrefabs : MonoBehaviour {

    static public GamePrefabs Instance;

    public Transform[] healthBarPrefab;
    public Transform healthBarHighlight;    

    public Transform m_3DLine;
    public Color Line3D;
    public Color Line3DAttack;
    public Color Line3DHeal;

    public Transform m_BottomHalo;

    public Transform m_RangeHalo;

    public Transform FakeShadow;

    public Transform[] GObjectPrefabs;

	//bone to animation setup
    [System.Serializable]
    public class AnimationGroup
    {
        public enum ClipType
        {
            Clip_Attack1,
            Clip_Attack2,
            Clip_Attack_Summon,
            Clip_Damage1,
            Clip_Death1,
            Clip_Idle1,
            Clip_Move1,
            Clip_Dizzy,
            Clip_Out,
            Clip_Dash,
        }
        public string GroupName = string.Empty;
        public AnimationClip[] clips;

        /// <summary>
        /// The enum value is used as the index into clips, so the inspector order must follow
        /// ClipType; for example, Clip_Damage1 is 3 and reads clips[3]. An out-of-range index or an
        /// empty slot returns an empty string.
        /// </summary>
        public string GetClipName(ClipType _clipType)
        {
            int t = (int)_clipType;
            if (t < clips.Length && t >= 0 && clips[t] != null )
            {
                string name = clips[t].name;
                
                {

                    return name;

                }
            }
            return string.Empty;
        }
    }
    public AnimationGroup[] AnimGroups;
    
    public AudioClip[] GameMusic;

    public Transform SheepModel;

    public Transform[] PickObjectPrefabs;

    void Awake()
    {
        Instance = this;
    }
}
