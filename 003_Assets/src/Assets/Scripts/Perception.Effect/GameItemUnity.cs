/*
 * Static helpers that load and play the visual and sound effects for consumable items. Each maps a
 * skill ID to an effect index by integer division by 100, and the revive item adds an effect on
 * each fallen friendly agent.
 */
using System;
using UnityEngine;
using TheGate;
public class GameItemUnity
{
	public static void OnInit(TheGate.GameItem item)
	{
		// Skill IDs are grouped by hundreds; for example, 2305 / 100 loads sound set 23.
		int num = item.skillID / 100;
		ResourceManager.LoadSFXSkill(num);
	}
	
	/// <summary>
	/// Instantiates the item's skill effect at the world center and plays its sound. Returns the
	/// spawned transform, or null when no entry or prefab exists, so the caller owns the instance.
	/// </summary>
	public static UnityEngine.Transform PlayItemSkillVFXPre(TheGate.GameItem.GI_TYPE itemType)
	{
		UnityEngine.Transform result = null;
		int itemSkillID = MainGameUnity.Instance.game.GetItemSkillID(itemType);
		int index = itemSkillID / 100;
		VFXManager.sSkillVFX sSkillVFX = GameSkillUnity.GetSkillVFX(index);
		if (sSkillVFX != null)
		{
			if (sSkillVFX.VFXprefab != null)
			{
				result = (UnityEngine.Object.Instantiate(sSkillVFX.VFXprefab, MainGameUnity.Instance.GetWorldCenter(), UnityEngine.Quaternion.identity) as UnityEngine.Transform);
			}
			GameSkillUnity.PlaySkillSFX(index, MainGameUnity.Instance.GetWorldCenter());
		}
		return result;
	}
	
	public static void PlayItemSkillVFX(TheGate.GameItem.GI_TYPE itemType)
	{
		if (itemType == TheGate.GameItem.GI_TYPE.GI_TYPE_FIRE_SKILL)
		{
			UnityEngine.Object.Instantiate(VFXManager.Instance.CommonVFX[5], MainGameUnity.Instance.GetWorldCenter(), UnityEngine.Quaternion.identity);
		}
		if (itemType == TheGate.GameItem.GI_TYPE.GI_TYPE_REVIVE)
		{
            System.Collections.Generic.Dictionary<int, AgentUnity>.Enumerator enumerator = MainGameUnity.Instance.agentList.GetEnumerator();
            try
            {
               while (enumerator.MoveNext())
                {
                    System.Collections.Generic.KeyValuePair<int, AgentUnity> current = enumerator.Current;
                   TheGate.Agent agent = current.Value.agent;
                   // Revive effects appear only on player or allied agents whose health is at or
                   // below zero.
                   if ((agent.isPlayerAgent || agent.isAlllieAgent) && agent.health <= 0f)
                   {
                       UnityEngine.Object.Instantiate(VFXManager.Instance.CommonVFX[6], current.Value.mTran.position, UnityEngine.Quaternion.identity);
                   }
                }
            }
            finally
            {
                ((System.IDisposable)enumerator).Dispose();
            }
			
			GameSkillUnity.PlaySkillSFX(1144, MainGameUnity.Instance.GetWorldCenter());
		}
	}
}
