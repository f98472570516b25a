using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

// Loads the game's assets through the engine's Resources: data tables, textures, models, sound sets and levels.
// There are no asset bundles here, so everything loads at once and isLoadingBundle stays false.
public class ResourceManager : MonoBehaviour
{
    // The level Application.LoadLevel gets when a battle scene is left: it has no roots of its own.
    public const string EmptyLevel = "Empty";

    public static ResourceManager Instance;
    public static bool isLoadingBundle;

    public GameObject CardPrefab;
    public GameObject EquipPrefab;

    static Dictionary<int, SoundSet> s_SkillSFX = new Dictionary<int, SoundSet>();

    void Awake()
    {
        Instance = this;
    }

    public static string[] LoadText(string name)
    {
        int hash = 0;
        return LoadText(name, ref hash);
    }

    // The lines of the data file <name>, the patched one (PatchManager) before the shipped one; hash gets the CRC of its text.
    public static string[] LoadText(string name, ref int hash)
    {
        string patched = Path.Combine(Application.persistentDataPath, name + ".txt");
        TextAsset asset = Resources.Load(name) as TextAsset;
        string text = File.Exists(patched) ? File.ReadAllText(patched) : asset != null ? asset.text : null;
        if (text == null)
        {
            LogManager.Log_Error("Data file not found: " + name);
            return new string[0];
        }
        hash = CRC32.GetCRC32(System.Text.Encoding.UTF8.GetBytes(text));
        return text.TrimEnd('\r', '\n').Split(new string[] { "\r\n", "\n" }, StringSplitOptions.None);
    }

    // An instance of the prefab <name>, or a blank object of that name when there is none.
    static GameObject Spawn(string name)
    {
        GameObject prefab = Resources.Load(name, typeof(GameObject)) as GameObject;
        GameObject go = prefab != null ? (GameObject)Instantiate(prefab) : new GameObject();
        go.name = name;
        return go;
    }

    static SoundSet LoadSoundSet(string name, Transform parent)
    {
        GameObject go = Spawn(name);
        go.transform.parent = parent;
        go.transform.localPosition = Vector3.zero;
        SoundSet set = go.GetComponent<SoundSet>();
        return set != null ? set : go.AddComponent<SoundSet>();
    }

    // The texture is taken from Resources whether or not it came from a bundle in the game.
    public static void LoadTexture(NGUITexture texture, string name, bool fromBundle = false)
    {
        texture.mainTexture = Resources.Load(name, typeof(Texture)) as Texture;
    }

    public static Texture GetMapTexture()
    {
        return Resources.Load("Map", typeof(Texture)) as Texture;
    }

    public static Texture GetHardMapTexture()
    {
        return Resources.Load("Map_Hard", typeof(Texture)) as Texture;
    }

    public static string GetResolution()
    {
        return Screen.width + "x" + Screen.height;
    }

    public static void LoadSFXSkill(int skillID)
    {
        SoundSet set;
        if (!s_SkillSFX.TryGetValue(skillID, out set) || set == null)
        {
            s_SkillSFX[skillID] = LoadSoundSet("SFX_Skill" + skillID, null);
        }
    }

    public static void PlaySFXSkill(int skillID, Vector3 position)
    {
        LoadSFXSkill(skillID);
        s_SkillSFX[skillID].Play("sfx", position);
    }

    public static IEnumerator LoadLevel(string name)
    {
        Application.LoadLevel(name);
        yield return null;
    }

    public static void UnloadLevel()
    {
        Application.LoadLevel(EmptyLevel);
    }

    // Nothing to upload to a GPU here: the effects are ready after one frame.
    public static IEnumerator WarmUpFX()
    {
        yield return null;
    }

    // card models: a battle agent's, with its sound sets, or one shown in a panel
    public enum ResType { eSFX, eSFXVoice }

    public static void LoadModel(AgentUnity ag)
    {
        Transform model = Spawn(ag.BundleName).transform;
        model.parent = ag.modelHolder;
        model.localPosition = Vector3.zero;
        model.localRotation = Quaternion.identity;
        model.localScale = Vector3.one * ag.ModelScale;
        ag.model = model;
        ag.modelRender = model.GetComponentInChildren<SkinnedMeshRenderer>();

        Animation anim = model.GetComponentInChildren<Animation>();
        if (anim == null)
        {
            anim = model.gameObject.AddComponent<Animation>();
        }
        if (ag.AnimGroup != null)
        {
            foreach (AnimationClip clip in ag.AnimGroup.clips)
            {
                if (clip != null)
                {
                    anim.AddClip(clip, clip.name);
                }
            }
        }
        ag.agAnim.mAnim = anim;
        ag.agAnim.AnimInit();
    }

    public static void LoadSFX(AgentUnity ag, ResType type)
    {
        if (type == ResType.eSFXVoice)
        {
            ag.VOSound = LoadSoundSet(ag.VOBundleName, ag.mTran);
        }
        else
        {
            ag.weaponSound = LoadSoundSet(ag.WeaponSoundBundleName, ag.mTran);
        }
    }

    public static void LoadUIModel(Transform holder, int modelID, float scale)
    {
        Transform model = Spawn(DataManager.Instance.ModelData[modelID].Name).transform;
        model.parent = holder;
        model.localPosition = Vector3.zero;
        model.localRotation = Quaternion.identity;
        model.localScale = Vector3.one * scale;
        model.gameObject.layer = holder.gameObject.layer;
    }
}
