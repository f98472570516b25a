using UnityEngine;

// ResourceManager's loading of card models (a battle agent's, with its sound sets, or one shown in a panel).
public partial class ResourceManager
{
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
