/*
 * Applies and removes the visible side of agent buffs. AddBufferToAgent records the buff and its
 * parameter in the agent's buffers dictionary, changes animation, transparency, collider or model
 * by type, and attaches one effect object named after the buff. ClearBufferFromAgent finds that
 * child by the same name, reverts the type's changes and drops the entry. The remaining helpers
 * look up the AgentUnity by agent id.
 */
using System.Collections.Generic;
using TheGate;
using TheGate.Animation;
using UnityEngine;



//the apperance of buffer
public class GameBufferUnity
{
    static public void AddBufferToAgent(AgentUnity agUnity, GameBuffer.BF_TYPE bufType, float _Param)
    {
        Debug.Log((agUnity == null?"NULL":agUnity.gameObject.name) + " Add buffer " + bufType + " Param: " + _Param);

        // Inactive agents get nothing, not even a dictionary entry; a repeated buff of the same
        // type only overwrites its parameter.
        if (agUnity == null || bufType < 0 || !agUnity.agent.IsActive()) return;

        if (!agUnity.buffers.ContainsKey(bufType))
            agUnity.buffers.Add(bufType, _Param);
        else
            agUnity.buffers[bufType] = _Param;

        switch (bufType)
        {
            case GameBuffer.BF_TYPE.BF_TYPE_ICE_FREEZE:
            case GameBuffer.BF_TYPE.BF_TYPE_FEAR:
                agUnity.agAnim.Pause();
                break;
            case GameBuffer.BF_TYPE.BF_TYPE_DIZZY_FREEZE:
                agUnity.agAnim.Dizzy();
                break;
            case GameBuffer.BF_TYPE.BF_TYPE_INVISIBILITY:
                HelperFunctions.SetTransparent(agUnity.model, 0.3f, 99999.0f);
                // Only agents that are neither allies nor the player have their collider disabled;
                // ClearBufferFromAgent re-enables it under the same test.
                if (!agUnity.IsAlllieAgent() && !agUnity.IsPlayerAgent()) // hide
                {
                    agUnity.collider.enabled = false; 
                }
                break;
            case GameBuffer.BF_TYPE.BF_TYPE_SHEEP:
                agUnity.modelHolder.gameObject.SetActiveRecursively(false);
                // The child named sheepModel stops a second copy when the buff is reapplied, and
                // ClearBufferFromAgent uses the same name to find and destroy it.
                if (agUnity.mTran.Find("sheepModel") == null && GamePrefabs.Instance.SheepModel != null)
                {
                    Transform sheepModel = GameObject.Instantiate(GamePrefabs.Instance.SheepModel, agUnity.mTran.position, agUnity.GetModelRotation()) as Transform;
                    sheepModel.parent = agUnity.mTran;
                    sheepModel.name = "sheepModel";
                    
                }

                break;
        }


        {
            // A child named after the buff under either center or the root means its effect is
            // already attached, so a reapplied buff does not stack effects.
            if (agUnity.center.FindChild(bufType.ToString()) == null && agUnity.mTran.FindChild(bufType.ToString()) == null)
            {
                for (int i = 0; i < VFXManager.Instance.BufferVFX.Length; ++i)
                {
                    for (int j = 0; j < VFXManager.Instance.BufferVFX[i].buffers.Length; ++j)
                    {
                        if (VFXManager.Instance.BufferVFX[i].buffers[j] == bufType)
                        {
                            if (VFXManager.Instance.BufferVFX[i].VFXprefab == null)
                            {
                                UnityEngine.Debug.LogError(bufType.ToString());
                            }

                            // Naming the instance after the buff type lets both the check above
                            // and ClearBufferFromAgent find it.
                            Transform vfx = GameObject.Instantiate(VFXManager.Instance.BufferVFX[i].VFXprefab) as Transform;
                            vfx.name = bufType.ToString();
                            // Bottom effects hang from the root and all others from center; head
                            // effects are then raised by the center's offset from the root plus
                            // two units.
                            if (VFXManager.Instance.BufferVFX[i].position == VFXManager.VFXPosition.PO_BOTTOM)
                                vfx.parent = agUnity.mTran;
                            else
                                vfx.parent = agUnity.center;

                            if (VFXManager.Instance.BufferVFX[i].position == VFXManager.VFXPosition.PO_HEAD)
                                vfx.localPosition = agUnity.center.position - agUnity.mTran.position + Vector3.up * 2f;
                            else
                                vfx.localPosition = Vector3.zero;

                            // Only the first matching entry is attached, even if several VFX
                            // groups list the same buff.
                            return;

                        }
                    }
                }
            }
        }
    }

    static public bool ClearBufferFromAgent(AgentUnity agUnity, GameBuffer.BF_TYPE bufType)
    {
        // Unlike adding, an inactive agent is still cleared here.
        if (agUnity == null || bufType < 0) return false;


        Debug.Log(agUnity.gameObject.name + " Remove buffer " + bufType);


		// The effect is looked for under center first and under the root only if none is found
		// there, matching the two parents used when adding.
		Transform t = agUnity.center.FindChild(bufType.ToString());
        if (t)
        {
            GameObject.Destroy(t.gameObject);       
        }
        else
        {
            t = agUnity.mTran.FindChild(bufType.ToString());
            if (t) GameObject.Destroy(t.gameObject);         
        }
		
        // These reverts run whether or not the buff is in the dictionary, so clearing an absent
        // buff still resumes animation and restores visuals.
        switch (bufType)
        {
            case GameBuffer.BF_TYPE.BF_TYPE_ICE_FREEZE:
            case GameBuffer.BF_TYPE.BF_TYPE_FEAR:
                agUnity.agAnim.Resume();
                agUnity.agAnim.ResumeIdle();
                break;
            case GameBuffer.BF_TYPE.BF_TYPE_DIZZY_FREEZE:
                agUnity.agAnim.Resume();
                agUnity.agAnim.ResumeIdle();
                break;
            case GameBuffer.BF_TYPE.BF_TYPE_INVISIBILITY:
                HelperFunctions.SetTransparentBack(agUnity.model);
                if (!agUnity.IsAlllieAgent() && !agUnity.IsPlayerAgent()) // hide
                {
                    agUnity.collider.enabled = true; 
                }
                break;
            case GameBuffer.BF_TYPE.BF_TYPE_SHEEP:
                agUnity.modelHolder.gameObject.SetActiveRecursively(true);
                agUnity.agAnim.Resume();
                agUnity.agAnim.ResumeIdle();

                Transform sheepModel = agUnity.mTran.Find("sheepModel");
                if (sheepModel != null)
                {
                    GameObject.Destroy(sheepModel.gameObject);
                }
                break;

            default:
                break;
        }

        // The result is true only when the dictionary held the buff, not merely when an effect or
        // model was removed.
        if (agUnity.buffers.ContainsKey(bufType))
        {
            agUnity.buffers.Remove(bufType);
            return true;
        }

        return false;
    }

    static public void ScaleModelForBeGodBuff(Agent _ag, bool _isscaleup)
    {
        AgentUnity agunity = MainGameUnity.Instance.GetAgentFromID(_ag.id);
        // Growing sets a fixed 1.5 scale rather than multiplying, so repeated calls do not
        // compound; shrinking resets the scale to 1.
        if (_isscaleup)
        {
            agunity.modelHolder.transform.localScale = Vector3.one * 1.5f;
        }
        else
        {
            agunity.modelHolder.transform.localScale = Vector3.one;  //for if player not in the buff state.
        }
    }


    static public void KnockFly(Agent _ag)
    {
        AgentUnity agunity = MainGameUnity.Instance.GetAgentFromID(_ag.id);

        if (agunity != null)
        {
            agunity.KnockFly();
        }
    }
	




    //死亡BUFF
    static public void PlayDeathBuffFX(DeathBuffer.EDeathBuffType _deathbuffertype, Agent _owner)
    {
        AgentUnity unityagent = MainGameUnity.Instance.GetAgentFromID(_owner.id);

        // Without a Unity agent, neither effect nor sound plays. The release effect is picked by
        // the enum's integer value as an index into DeathBuffReleaseVFX.
        if (unityagent == null) return;

        //放特效
        GameObject.Instantiate(VFXManager.Instance.DeathBuffReleaseVFX[(int)_deathbuffertype], unityagent.mTran.position, Quaternion.identity);

        //播放死亡BUFF语音
        int deathbuffsoundID = 742;
        // The sound id stays 742 for E_AttackUp and for any type not listed here.
        switch (_deathbuffertype)
        {
            case DeathBuffer.EDeathBuffType.E_AttackUp:
                deathbuffsoundID = 742;
                break;
            case DeathBuffer.EDeathBuffType.E_Damage:
                deathbuffsoundID = 743;
                break;
            case DeathBuffer.EDeathBuffType.E_Health:
                deathbuffsoundID = 744;
                break;
        }

        ResourceManager.PlaySFXSkill(deathbuffsoundID, unityagent.mTran.position);
    }
}
