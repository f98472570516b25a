/*
 * Connects simulation GameSkill objects to the Unity client. The TryUse methods check game state
 * and cooldowns, call UseSkill, record the use in the replay and slow time down. Position skills
 * take two steps: TryUseSkill stores the skill in MainGameUnity's curSkill and controlState, and
 * TryUseSkillPosition completes it later. The callbacks choose animations, while the VFX helpers
 * find a table entry by a linear search and spawn effects and sounds.
 */
using UnityEngine;
using TheGate;

public static class GameSkillUnity 
{	
	/// <summary>
	/// Completes a position skill. The server-space position is used and also recorded, and the
	/// slow-down lasts the skill's casting time. Unlike TryUseSkill, it checks no cooldown.
	/// </summary>
	public static void TryUseSkillPosition(this GameSkill _skill, Vector3 _position) 
	{
		if(MainGameUnity.Instance.isGameStart() == false || _skill.owner.state == Agent.AG_STATES.STATE_DEAD || _skill.owner.IsActive() == false)
			return;
		
		_skill.UseSkill(MainGameUnity.Instance.serverPosition(_position));
		_skill.owner.game.replay.recordUseSkill(_skill.owner.id, _skill.id, MainGameUnity.Instance.serverPosition(_position));
		
		MainGameUnity.Instance.SkillSlowDown(_skill.castingTime);
	}
	
	public static void TryUseSkill(this GameSkill _skill) 
	{
		if(MainGameUnity.Instance.isGameStart() == false || _skill.owner.state == Agent.AG_STATES.STATE_DEAD || _skill.owner.IsActive() == false)
			return;
		
		// Either the skill's own cooldown or the owner's shared cooldown blocks use.
		if(_skill.curCoolTime > 0 || _skill.owner.publicCooldownTime > 0)
			return;
		
		// Position skills are not used here. Setting controlState to 1 and storing curSkill leaves
		// them waiting for a position pick.
		if(_skill.UseType == GameSkill.SKL_USE_TYPE.SKU_POSITION)		//Use Position
		{
			MainGameUnity.Instance.controlState = 1;
			MainGameUnity.Instance.curSkill		= _skill;
			GameUI.Instance.ShowSkillHint(true);
		}
		else if(_skill.UseType == GameSkill.SKL_USE_TYPE.SKU_TARGET)  	//use Target
		{
			// Without a current target, nothing is used or recorded.
			if(_skill.owner.GetTarget() != null)
			{
				_skill.UseSkill(_skill.owner.GetTarget());
				_skill.owner.game.replay.recordUseSkill(_skill.owner.id, _skill.id, _skill.owner.GetTarget().id);
				
				MainGameUnity.Instance.SkillSlowDown(0.2f);
			}
		}
		else if(_skill.UseType == GameSkill.SKL_USE_TYPE.SKU_NORMAL)  		//use normal
		{
			_skill.UseSkill();
			_skill.owner.game.replay.recordUseSkill(_skill.owner.id, _skill.id);
			
			MainGameUnity.Instance.SkillSlowDown(0.2f);
		}
	}
	
	public static void PlaySkillSFX(int skillID, Vector3 TargetPosition)
	{
		// Sound is skipped entirely when the main volume is zero or below.
		if(SoundManager.Instance.MainSoundVolume <= 0f)
			return;
		
		ResourceManager.PlaySFXSkill(skillID, TargetPosition);
	}
	
	/// <summary>
	/// Returns twice the radius for AOE skills and for the five listed trap types, e.g. a Range of
	/// 3 gives 6. Every other case gives 1. The casts rely on skillType matching the subclass.
	/// </summary>
	public static float GetDiameter(this GameSkill skill)
	{
		if(skill.skillType == GameSkill.SKL_TYPE.SKL_EMT_AOE)
		{
			ElementAOE aoe = (ElementAOE)skill;
			return aoe.Range * 2;
		}else if(skill.skillType == GameSkill.SKL_TYPE.SKL_TRAP)
		{
			GroundObjectSkill trap = (GroundObjectSkill)skill;
			if(trap.m_groundobjtype == GroundObjectSkill.Enum_GroundObjectType.DamageTrapAtTargetPos 
				|| trap.m_groundobjtype == GroundObjectSkill.Enum_GroundObjectType.FireField
				|| trap.m_groundobjtype == GroundObjectSkill.Enum_GroundObjectType.WaterField
				|| trap.m_groundobjtype == GroundObjectSkill.Enum_GroundObjectType.EarthField 
				|| trap.m_groundobjtype == GroundObjectSkill.Enum_GroundObjectType.WindField)
				return trap.Radius * 2;		
		}else{			
			return 1f;
		}
		return 1f;
	}
	
	/// <summary>
	/// The first entry whose id list contains the id wins. Null means no effect is configured.
	/// </summary>
	public static VFXManager.sSkillVFX GetSkillVFX(int _mainID)
	{
		for(int i = 0; i < VFXManager.Instance.UseSkillVFX.Length; ++i)
		{
			for(int j = 0; j < VFXManager.Instance.UseSkillVFX[i].skillID.Length; ++j)
			{
				if(VFXManager.Instance.UseSkillVFX[i].skillID[j] == _mainID)
				{
					return VFXManager.Instance.UseSkillVFX[i];
				}
			}
		}	
		return null;
	}
	
	public static void CheckUseVFX(GameSkill skill, Vector3 TargetPosition)
	{
		AgentUnity owner	= MainGameUnity.Instance.GetAgentFromID(skill.owner.id);
		
		if(owner == null)
			return;
		
		if(skill.skillType == GameSkill.SKL_TYPE.SKL_EMT_STRIKE)
			return;
		
		// The common release effect and sound play for every non-strike skill, even one with no
		// configured effect.
		Object.Instantiate(VFXManager.Instance.CommonVFX[2], owner.mTran.position, Quaternion.identity);	
		SoundManager.Instance.uiSounds.Play("MW_SFX_AB_AllSkillRelease", owner.center.gameObject);
		
		VFXManager.sSkillVFX skillVFX = GetSkillVFX (skill.mainId);
		if(skillVFX != null)
		{
			if(skillVFX.VFXprefab != null)
			{
				// Aura effects are parented to the owner so they follow it, and they return before
				// the sound step.
				if(skill.skillType == GameSkill.SKL_TYPE.SKL_AURA)
				{
					Transform auraFX	= Object.Instantiate(skillVFX.VFXprefab, owner.mTran.position, Quaternion.identity) as Transform;
					auraFX.parent		= owner.mTran;
					return;
				}else if(skillVFX.self)
				{
					// A self effect whose position is neither bottom nor center spawns nothing,
					// but its sound still plays.
					if(skillVFX.position == VFXManager.VFXPosition.PO_BOTTOM)
					{
						Object.Instantiate(skillVFX.VFXprefab, owner.mTran.position, owner.GetModelRotation());
					}else if(skillVFX.position == VFXManager.VFXPosition.PO_CENTER)
					{
						Object.Instantiate(skillVFX.VFXprefab, owner.center.position, owner.GetModelRotation());
					}
						
				}else{
					Object.Instantiate(skillVFX.VFXprefab, TargetPosition, Quaternion.identity);	
				}
			}else if(skillVFX.callBackFun != string.Empty)
			{
				owner.mTran.BroadcastMessage(skillVFX.callBackFun, SendMessageOptions.DontRequireReceiver);	
			}
			
			// The sound uses the entry's first listed id, not the skill's mainId.
			PlaySkillSFX(skillVFX.skillID[0], skillVFX.self ? owner.mTran.position : TargetPosition);
		
		}
	}
	
	/// <summary>
	/// Uses the magic clip by default, or the first or second attack clip for half-AOE and
	/// spellmage skills. It plays the clip toward the target, the chosen position or the agent
	/// itself, depending on use type. Three specific mainId values also play a weapon sound.
	/// </summary>
	public static void BOSS_WARRIOR_UseSkillCallBack(AgentUnity agentBody, GameSkill _skill)
	{
		string anim_name = agentBody.agAnim.AniName_Magic;
		if(_skill.skillType == GameSkill.SKL_TYPE.SKL_HALF_AOE)
		{
			anim_name = agentBody.agAnim.AniName_Attack[0];
		}else if(_skill.skillType == GameSkill.SKL_TYPE.SKL_SPELLMAGE)
		{
			anim_name = agentBody.agAnim.AniName_Attack[1];
		}
		
		switch(_skill.UseType)
		{
		case GameSkill.SKL_USE_TYPE.SKU_TARGET:			
			agentBody.agAnim.DoMagic(_skill, MainGameUnity.Instance.clientPosition(_skill.target.Position), anim_name, _skill.castingTime);
			break;
		case GameSkill.SKL_USE_TYPE.SKU_POSITION:
			agentBody.agAnim.DoMagic(_skill, MainGameUnity.Instance.clientPosition(_skill.targetPosition), anim_name, _skill.castingTime);
			break;
		default:
			agentBody.agAnim.DoMagic(_skill, agentBody.mTran.position, anim_name, _skill.castingTime);
			break;
		}
		
		if(_skill.mainId == 614)
		{
			agentBody.weaponSound.Play("Attack01", agentBody.gameObject);
		}else if(_skill.mainId == 615)
		{
			agentBody.weaponSound.Play("Attack02", agentBody.gameObject);
		}else if(_skill.mainId == 616)
		{
			agentBody.weaponSound.Play("Attack03", agentBody.gameObject);
		}
	}
	
	public static void UseSkillCallBack(Agent _ag, GameSkill _skill) 
	{
		if(_skill == null)
			return;
		
		AgentUnity agentBody = MainGameUnity.Instance.GetAgentFromID(_ag.id);
		// Agents with the skill-attacker action type use named clips; all others pass a
		// normalMagic flag.
		if(agentBody.agent.actionType == Action.ACT_TYPE.ACT_SKILL_ATTACKER)
		{
			BOSS_WARRIOR_UseSkillCallBack(agentBody, _skill);
		}else{
			// Base mage skills play no animation here.
			if(_skill.skillType != GameSkill.SKL_TYPE.SKL_BASEMAGE01 && agentBody.agent.actionType != Action.ACT_TYPE.ACT_SKILL_ATTACKER )
			{
				// normalMagic is false for the six listed types and true otherwise.
				bool normalMagic = !(_skill.skillType == GameSkill.SKL_TYPE.SKL_EMT_STRIKE || 
									 _skill.skillType == GameSkill.SKL_TYPE.SKL_HALF_AOE || 
									 _skill.skillType == GameSkill.SKL_TYPE.SKL_PASSIVE_BUFFER || 
									 _skill.skillType == GameSkill.SKL_TYPE.SKL_RUSH || 
									 _skill.skillType == GameSkill.SKL_TYPE.SKL_TELEPORT ||
									 _skill.skillType == GameSkill.SKL_TYPE.SKL_TRAP);
					
				switch(_skill.UseType)
				{
				case GameSkill.SKL_USE_TYPE.SKU_TARGET:
					agentBody.agAnim.DoMagic(_skill, MainGameUnity.Instance.clientPosition(_skill.target.Position), normalMagic, _skill.castingTime);	
					break;
				case GameSkill.SKL_USE_TYPE.SKU_POSITION:
					agentBody.agAnim.DoMagic(_skill, MainGameUnity.Instance.clientPosition(_skill.targetPosition), normalMagic, _skill.castingTime);
					break;
				default:
					agentBody.agAnim.DoMagic(_skill, agentBody.mTran.position, normalMagic, _skill.castingTime);
					break;						
				}
			}
		}
	}
	
	public static void PlayChainFX(Agent _startag, Agent _endag, int _skillid)
	{
		// Integer division gives the main id, e.g. 1234 becomes 12.
		int MainID 	= _skillid/100;
		VFXManager.sSkillVFX skillVFX = GameSkillUnity.GetSkillVFX (MainID);
		if(skillVFX != null)
		{
			if(skillVFX.VFXprefab != null)
			{
				Vector3 startPos = 	MainGameUnity.Instance.clientPosition(_startag.GetCenterPosition());
				Vector3 endPos	 = 	MainGameUnity.Instance.clientPosition(_endag.GetCenterPosition());
				
				// The effect sits at the midpoint and faces from start to end. dis is half the
				// distance.
				Vector3 midPos	 = 	(startPos + endPos) / 2.0f;
				float dis	 	 = 	Vector3.Distance(startPos, endPos)/2.0f;
				
				Transform fx = Object.Instantiate(skillVFX.VFXprefab, midPos, 
				                           Quaternion.LookRotation(endPos - startPos,Vector3.up)) as Transform;
				
				// Width is capped at 3 and length is not. For example, agents 20 apart give dis 10
				// and a scale of (2, 1, 2), while agents 40 apart give (3, 1, 4).
				if(dis/5.0f < 3.0f)
					fx.localScale	= new Vector3(dis/5.0f, 1f, dis/5.0f);
				else
					fx.localScale	= new Vector3(3f, 1f, dis/5.0f);
				// A bolt component is given both agents so it can track their ends.
				if(fx.GetComponent<LightningBolt>())
				{
					fx.GetComponent<LightningBolt>().SetStartAndEnd(_startag, _endag);	
				}
			}
		}
	}
}
