/*
 * Hits the owner's current target and then jumps to up to two more agents, each jump at half the
 * previous multiplier. SkillInit turns the sub type into a mode flag: with a positive sub type the
 * skill acts on agents of other teams using the raw action value, otherwise on the owner's team
 * using its absolute value. TriggerSkill marks struck agents in a bool array parallel to the
 * game's agent list so that no agent is bounced to twice. It also reports each link through the
 * static visual callback. The AI may cast the skill only while the owner has a target.
 */
using System;

namespace TheGate
{
    public class ChainSkill : GameSkill
    {
        public delegate void PlayChainVFXDelegate(Agent _startag, Agent _endag, int _skillid);
        /// <summary>
        /// Static hook shared by all chain skills; each call is wrapped in a try block so an
        /// exception there is logged and the chain carries on.
        /// </summary>
        public static PlayChainVFXDelegate playchainvfxcall;
        float timeParam;
        float DamagePrecent;
		bool m_healordamage;
        public ChainSkill()
        {

        }
        public override void SkillInit(Agent _owner, int _SubType, float _Param1, float _Param2, float Time)
        {
            base.SkillInit(_owner, _SubType, _Param1, _Param2, Time);
            // Stored as an offset from 1; for example, Param1 1.5 gives 0.5, which is the second
            // argument to GetActionValue for every hit.
            DamagePrecent = _Param1 - 1;
			// True for any sub type above zero, which selects agents of other teams; zero or a
			// negative sub type selects the owner's team.
			m_healordamage = _SubType>0?true:false;
            timeParam = Time;
        }
        public override bool UseSkill()
        {
            if (base.UseSkill())
            {
                return true;
            }
            return false;
        }
        public override void TriggerSkill()
        {
            if (owner == null)
            {
                return;
            }
            base.TriggerSkill();
            // One flag per entry of CurAgentList, indexed the same way, marking agents already hit
            // by a bounce.
            bool[] IfAffect = new bool[owner.game.CurAgentList.Count];
            int i;
            for (i = 0; i < owner.game.CurAgentList.Count; i++)
            {
                IfAffect[i] = false;
            }
            int count = 0;
            // Start point of the next visual link. It stays the owner if the first hit yields
            // zero, so the first bounce is then drawn from the owner.
            Agent lastag = owner;
            if (owner.GetTarget() != null)
            {
                int damage = 0;
                // The first target is hit only when its team fits the mode. Otherwise the value
                // stays 0, no hit or link is made, and the bounces still run.
                if (m_healordamage&&owner.GetTarget().teamID != owner.teamID && owner.myAction != null)
                {
                    damage = owner.myAction.GetActionValue(elementType, DamagePrecent);
                }
				if(!m_healordamage&&owner.GetTarget().teamID == owner.teamID && owner.myAction != null)
				{
					damage = Math.Abs(owner.myAction.GetActionValue(elementType, DamagePrecent));
				}
                if (damage != 0)
                {
                    // The first hit uses the weapon hurt type at the full value; bounces use the
                    // buffer hurt type.
                    owner.GetTarget().HealthChange(damage, owner, elementType, Agent.AG_HURT_TYPE.AG_HURT_WEAPON);
                    owner.HitTargetCallBack(owner.GetTarget(), damage);
                    if (ChainSkill.playchainvfxcall != null)
                    {
                        try
                        {
                            ChainSkill.playchainvfxcall(lastag, owner.GetTarget(), this.id);
                        }
                        catch (Exception e)
                        {
                            Log.LogException(e);
                        }
                    }

                    lastag = owner.GetTarget();
                }
                // Bounce multiplier: 0.5 on the first bounce and 0.25 on the second. For example,
                // a value of -100 gives -50 and then -25, with the int cast truncating toward
                // zero.
                float CDecrement = 0.5f;
                // At most two bounces; the loop ends early when no agent qualifies.
                while (count < 2)
                {
                    int index = -1;
                    float Distance = 9999;
                    Agent ag = null;
                    for (i = 0; i < owner.game.CurAgentList.Count; i++)
                    {
                        Agent t_ag = owner.game.CurAgentList[i];
                        // Skips agents whose team does not fit the mode: other teams when the flag
                        // is true, the owner's team when it is false.
                        if (!(m_healordamage&&t_ag.teamID != owner.teamID || !m_healordamage&&t_ag.teamID == owner.teamID))
                        {
                            continue;
                        }
                        if (t_ag.IsActive() && !IfAffect[i] && t_ag != owner.GetTarget())
                        {
                            // Distance is measured from the owner, not from the last agent hit.
                            // Box2D's Normalize returns the vector's length before scaling it to
                            // unit length, and only agents closer than 9999 can be picked.
                            b2Vec2 distancebw = t_ag.Position - owner.Position;
                            float length = distancebw.Normalize();
                            if (length < Distance)
                            {
                                Distance = length;
                                index = i;
                                ag = t_ag;
                            }
                        }
                    }
                    if (ag != null)
                    {
                        damage = 0;
                        if (m_healordamage&&ag.teamID != owner.teamID && owner.myAction != null)
                        {
                            damage = owner.myAction.GetActionValue(elementType, DamagePrecent);
                        }
						if(!m_healordamage&&ag.teamID == owner.teamID && owner.myAction != null)
						{
							damage = Math.Abs(owner.myAction.GetActionValue(elementType, DamagePrecent));
						}

                        // Unlike the first hit, a bounce is applied even when the scaled value
                        // comes out as 0.
                        float temptemp = damage * CDecrement;
                        damage = (int)temptemp;
                        CDecrement *= 0.5f;
                        ag.HealthChange(damage, owner, elementType, Agent.AG_HURT_TYPE.AG_HURT_BUFFER);
                        owner.HitTargetCallBack(ag, damage);
                        // Marks the picked agent so the next bounce chooses a different one; the
                        // owner's target is excluded separately by the check above.
                        IfAffect[index] = true;
						if (lastag != null&&ChainSkill.playchainvfxcall!=null)
                        {
                            try
                            {
                                ChainSkill.playchainvfxcall(lastag, ag, this.id);
                            }
                            catch (Exception e)
                            {
                                Log.LogException(e);
                            }
                        }
                        lastag = ag;
                    }
                    else
                    {
                        break;
                    }
                    count++;
                    
                }
            }



        }
        public override bool CanUseSkill_AI(AIModule ai)
        {
            if (!base.CanUseSkill_AI(ai))
            {
                return false;
            }
            // For these use types the AI casts only while the owner has a target; the passive type
            // is already refused by the base check.
            if (this.UseType == GameSkill.SKL_USE_TYPE.SKU_NORMAL
                || this.UseType == GameSkill.SKL_USE_TYPE.SKU_TARGET || this.UseType == GameSkill.SKL_USE_TYPE.SKU_POSITION)
            {
                Agent t_ag = owner.GetTarget();
                if (t_ag != null)
                {
                    return true;
                }
                return false;
            }

            return true;
        }

    }
}
