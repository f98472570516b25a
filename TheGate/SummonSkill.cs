/*
 * Either spawns a shadow copy of the owner or replaces the owner with a new agent of another card,
 * depending on the subtype from SkillInit. New agents are built through owner.game.pc on the
 * owner's side, copy its stats and are flagged as summons. After the switch, the static
 * useSummonSkillCall listener receives the owner, the new agent and this skill.
 */
using System;

namespace TheGate
{
	/// <summary>
	/// 召唤/变成
	/// </summary>
	public class SummonSkill : GameSkill
	{
		public enum eSummon_type
		{
			eShadow = 0,
			eTransform = 1,
			eNewCard
		};
		
		public delegate void UseSummonSkillDelegate( Agent _ag, Agent _newAg, SummonSkill _useSkill);
		public static UseSummonSkillDelegate		useSummonSkillCall	=	null;
		
		
		public SummonSkill.eSummon_type subtype;
		private int cardID;
		private float DurationTime;
		
		/// <summary>
		/// Tracks the last shadow from this skill instance so that a new cast can remove it first.
		/// </summary>
		private Agent		m_ShadowAgent	=	null;
		public SummonSkill()
		{
		}

		public override void SkillInit(Agent _owner, int _SubType, float _Param1, float _Param2, float Time)
		{
			base.SkillInit(_owner, _SubType, _Param1, _Param2, Time);

			subtype = (eSummon_type)_SubType;
			cardID = (int)_Param1;
			DurationTime = Time;
		}
		public override bool CanUseSkill_AI(AIModule ai)
		{
			if (!base.CanUseSkill_AI(ai))
				return false;
			
			
			return true;
		}
		public override void TriggerSkill()
		{
			if (owner == null || !owner.IsActive())
			{
				return;
			}
			base.TriggerSkill();
			
			//召唤
			Agent newAg = null;
			switch(subtype)
			{
				case eSummon_type.eShadow :
					if(m_ShadowAgent != null && m_ShadowAgent.health > 0)
					{
						// True damage of maxHealth+1 removes the previous shadow while it still
						// has health, so this skill keeps at most one live shadow.
						m_ShadowAgent.HealthChange(-(int)(m_ShadowAgent.maxHealth+1), owner, MainGame.EMT_TYPE.EMT_NORMAL, Agent.AG_HURT_TYPE.AG_HURT_TRUTHDAMAGE);
						m_ShadowAgent	=	null;
					}
					if (owner.isPlayerAgent || owner.isAlllieAgent)
						newAg = owner.game.pc.CreateFriendAgent(owner.teamID, owner.cardID, owner.Level, null, null, owner.Position, null);
					else
						newAg = owner.game.pc.CreateOpponentAgent(owner.teamID, owner.cardID, owner.Level, null, null, owner.Position, null);
					
					newAg.maxHealth = owner.maxHealth;
					// The shadow starts at half the owner's current health, truncated: 301 gives
					// 150.
					newAg.health = owner.health / 2;
					newAg.myAction.ActionValue = owner.myAction.ActionValue;
					newAg.BaseDefend = owner.BaseDefend;
					
					newAg.isSummonAgent = true;
					
					m_ShadowAgent	=	newAg;
					break;
					
				case eSummon_type.eTransform:
				case eSummon_type.eNewCard:
					if (owner.isPlayerAgent)
					{
						newAg = owner.game.pc.CreatePlayerAgent(owner.teamID, cardID, owner.Level, null, null, owner.Position, null);
						newAg.SetAI(owner.isSkillAuto);
					}
					else if (owner.isAlllieAgent)
						newAg = owner.game.pc.CreateFriendAgent(owner.teamID, cardID, owner.Level, null, null, owner.Position, null);
					else
						newAg = owner.game.pc.CreateOpponentAgent(owner.teamID, cardID, owner.Level, null, null, owner.Position, null);
					
					newAg.element = owner.element;
					newAg.maxHealth = owner.maxHealth;
					newAg.health = owner.health;
					// The new agent deals twice the owner's action value and starts with the
					// owner's current and max health.
					newAg.myAction.ActionValue = owner.myAction.ActionValue * 2;
					newAg.BaseDefend = owner.BaseDefend;
					
					newAg.isSummonAgent = true;
			        newAg.ownerAgent = owner;
			        
					// The owner is removed with the same over-max true damage, so this must come
					// after its stats are copied.
					owner.HealthChange(-(int)(owner.maxHealth+1), owner, MainGame.EMT_TYPE.EMT_NORMAL, Agent.AG_HURT_TYPE.AG_HURT_TRUTHDAMAGE);
					
					// The life timer on the new agent carries -(maxHealth+1) and lasts
					// DurationTime.
					GameBuffer newBuff = GameBuffer.AddBufferToAgent(newAg, GameBuffer.BF_TYPE.BF_TYPE_LIFETIMER, owner, -(newAg.maxHealth + 1), 0, DurationTime);
					if (newBuff != null)
					{
						newBuff.HaveDuration = true;
						newBuff.durationTime = DurationTime;
					}
					
					break;
			}
			
			
			if (useSummonSkillCall != null)
			{
				// Listener exceptions are logged instead of escaping TriggerSkill. For any subtype
				// the switch does not handle, the listener receives a null newAg.
				try
				{
					useSummonSkillCall.Invoke(owner, newAg, this);
				}
				catch(Exception e)
				{
					Log.LogException(e);
				}
			}
		}
	}
}
