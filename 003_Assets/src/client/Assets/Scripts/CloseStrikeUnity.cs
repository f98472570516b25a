/*
 * Plays the delayed visuals of a close strike. trigger looks up the owner and target views by id,
 * starts a countdown from the owner's attack animation time and plays the skill sound. Update then
 * counts down, spawns the skill effect once near the end for strike types below eBleedStrike, and
 * shakes the camera when the countdown ends if there is a target. closeSkill must be set before
 * trigger is called.
 */
using UnityEngine;
using TheGate;

public class CloseStrikeUnity : MonoBehaviour {
	public bool delayEvent = false; 
	private bool fired = false; 
	private float delayTime = 0f;

	[HideInInspector]
	public CloseStrike closeSkill;
	[HideInInspector]
	public AgentUnity owner;
	[HideInInspector]
	public AgentUnity target;
	
	/// <summary>
	/// The owner id must map to a client agent. When the skill has no target, the target field
	/// keeps whatever value it had before.
	/// </summary>
	public void trigger()
	{
		delayEvent = true;
		fired = false;
		
		owner	= MainGameUnity.Instance.GetAgentFromID(closeSkill.owner.id);
		if(closeSkill.target != null)
		{
			target	= MainGameUnity.Instance.GetAgentFromID(closeSkill.target.id);
		}
		
		delayTime = owner.agAnim.AniAttack_Time ;
		
		GameSkillUnity.PlaySkillSFX(closeSkill.mainId, owner.mTran.position);
	}
	
	// Update is called once per frame
	void Update () {
		if(delayEvent)
		{
			if(delayTime > 0f)
			{
				delayTime -= Time.deltaTime;
				// The effect fires once, in the frame where the remaining time first drops below
				// 0.1s. For example, with an attack time of 0.5s at 60 fps, this happens after
				// about 24 frames.
				if(delayTime < 0.1f && fired == false)
				{
					if(closeSkill.StrikeType < CloseStrike.eStrike_type.eBleedStrike)
					{
						Vector3 shootPos = Vector3.zero;
						VFXManager.sSkillVFX skillVFX = GameSkillUnity.GetSkillVFX (closeSkill.mainId);
						if(target)
						{
							if(skillVFX != null && skillVFX.position == VFXManager.VFXPosition.PO_BOTTOM)
							{
								shootPos = target.mTran.position;
							}else{
								shootPos = target.center.position;
							}
						}else{
							if(skillVFX != null && skillVFX.position == VFXManager.VFXPosition.PO_BOTTOM)
							{
								// With no target, the effect is placed one client-space direction
								// step ahead of the owner.
								shootPos = MainGameUnity.Instance.clientNormal(owner.agent.direction) + owner.mTran.position;
							}else{
								shootPos = MainGameUnity.Instance.clientNormal(owner.agent.direction) + owner.center.position;
							}
						}
						
						if(skillVFX != null && skillVFX.VFXprefab != null)
							Instantiate(skillVFX.VFXprefab, shootPos, owner.GetModelRotation());
					}
					fired = true;
				}
			}else{				
				if(closeSkill.StrikeType < CloseStrike.eStrike_type.eBleedStrike && target != null)
				{
					MainGameUnity.Instance.ShakeCamera();
				}
				
				delayEvent = false;
			}
		}
	}
}
