/*
 * Applies an effect to every agent inside a circle centred where the owner stood when the skill
 * was used. The sub type picks the effect: four elemental damage types, freeze, silence and fear
 * buffers, a BF_TYPE_ENEGRY_DOT buffer, a nova that harms other teams and heals the owner's, a
 * shock wave that damages and adds a dizzy freeze buffer, or a self-destruction that also costs
 * the owner its health. SkillInit halves Param2 into the radius. TriggerSkill, run when casting
 * ends, scans the agent list once and applies the chosen effect to each agent in range. Every
 * branch except the nova affects only agents of other teams.
 */
using System;

namespace TheGate
{
    public class ElementAOE : GameSkill
    {
        /// <summary>
        /// Values below 4 are elemental; SkillInit maps them to elementType as sub type plus one,
        /// so eWindAOE (2) becomes EMT_TYPE value 3.
        /// </summary>
        enum eAOE_type
        {
            eWaterAOE = 0,
            eFireAOE,
            eWindAOE,
            eEarthAOE,

            eFreezeAOE,
            eSlienceAOE,
            eEnegryAOE,
            eFearAOE,
            eSelfDestructionAOE,
            eHolyNovaAOE,
            eShockWaveAOE,
            
            
        }
        private float timeParam;
        private float Param1;
        public float Range;
        private eAOE_type subType;

        public ElementAOE()
        {
        }
        public override void SkillInit(Agent _owner, int _SubType, float _Param1, float _Param2, float _TimeParam)
        {
            base.SkillInit(_owner, _SubType, _Param1, _Param2, _TimeParam);
            Param1 = _Param1;

            // Param2 is halved into a radius; for example, 400 gives 200. TriggerSkill then
            // compares squared lengths against 40000, which avoids a square root.
            Range = _Param2 * 0.5f;
            timeParam = _TimeParam;
            subType = (eAOE_type)_SubType;
            if (_SubType < 4)
            {
                this.elementType = (MainGame.EMT_TYPE)(_SubType + 1);
            }
        }
        public override bool UseSkill()
        {
            if (base.UseSkill())
            {
                // The centre is fixed at use time, so moving during the casting time does not move
                // the area.
                this.targetPosition = this.owner.Position;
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

            for (int i = 0; i < this.owner.game.CurAgentList.Count; i++)
            {
                Agent t_target1 = this.owner.game.CurAgentList[i];
                // The scan never affects the owner, inactive agents or agents still in STATE_BORN.
                if (t_target1.IsActive() && t_target1 != owner && t_target1.state != Agent.AG_STATES.STATE_BORN)
                {
                    // Distance is taken from each agent's centre position, and an agent exactly on
                    // the edge counts as inside.
                    if ((t_target1.GetCenterPosition() - this.targetPosition).LengthSquared() <= Range * Range)
                    {
                        if ((int)subType < 4 && owner.myAction != null)
                        {
                            if (t_target1.teamID != owner.teamID)
                            {
                                // The elemental branch passes the action value on with the sign
                                // GetActionValue returns, using Param1 minus 1 as the second
                                // argument.
                                t_target1.HealthChange(owner.myAction.GetActionValue(elementType, Param1 - 1), owner, elementType, Agent.AG_HURT_TYPE.AG_HURT_SKILL);
                            }
                        }
                        else if (subType == eAOE_type.eFreezeAOE)
                        {
                            if (t_target1.teamID != owner.teamID)
                            {
                                GameBuffer.AddBufferToAgent(t_target1, GameBuffer.BF_TYPE.BF_TYPE_ICE_FREEZE, this.owner, 0, 0, this.timeParam);
                            }
                        }
                        else if (subType == eAOE_type.eSlienceAOE)
                        {
                            if (t_target1.teamID != owner.teamID)
                            {
                                GameBuffer.AddBufferToAgent(t_target1, GameBuffer.BF_TYPE.BF_TYPE_SLIENCE, this.owner, 0, 0, this.timeParam);
                            }
                        }
                        else if (subType == eAOE_type.eEnegryAOE)
                        {
                            if (t_target1.teamID != owner.teamID)
                            {
                                GameBuffer.AddBufferToAgent(t_target1, GameBuffer.BF_TYPE.BF_TYPE_ENEGRY_DOT, this.owner, Param1, 0, this.timeParam);
                            }
                        }
                        else if (subType == eAOE_type.eFearAOE)
                        {
                            if (t_target1.teamID != owner.teamID)
                            {
                                GameBuffer.AddBufferToAgent(t_target1, GameBuffer.BF_TYPE.BF_TYPE_FEAR, this.owner, 0, 0, this.timeParam);
                            }
                        }
                        else if (subType == eAOE_type.eSelfDestructionAOE)
                        {
                            if (t_target1.teamID != owner.teamID)
                            {
                                // Each enemy in range takes the owner's current health as a
                                // negative change. The owner's own loss comes after the loop, so
                                // every enemy sees the same amount.
                                t_target1.HealthChange((int)(-owner.health), owner, this.elementType, Agent.AG_HURT_TYPE.AG_HURT_SKILL);
                            }
                        }
                        else if (subType == eAOE_type.eHolyNovaAOE)
                        {
                            if (owner.myAction != null)
                            {
                                if (t_target1.teamID != owner.teamID)
                                {
                                    // Here Param1 is read as a percentage; for example, 150 gives
                                    // 1.5. Enemies get the negated absolute value, and the owner's
                                    // teammates get the positive one.
                                    t_target1.HealthChange(-Math.Abs(owner.myAction.GetActionValue(elementType, Param1 / 100f)), owner, this.elementType, Agent.AG_HURT_TYPE.AG_HURT_SKILL);
                                }
                                else
                                {
                                    t_target1.HealthChange(Math.Abs(owner.myAction.GetActionValue(elementType, Param1 / 100f)), owner, this.elementType, Agent.AG_HURT_TYPE.AG_HURT_SKILL);
                                }
                            }

                        }
                        else if (subType == eAOE_type.eShockWaveAOE)
                        {
                            if (t_target1.teamID != owner.teamID)
                            {
                                // Here Param1 is passed unchanged, unlike in the elemental and
                                // nova branches; the dizzy buffer lasts timeParam.
                                t_target1.HealthChange(-Math.Abs(owner.myAction.GetActionValue(elementType, Param1)), owner, this.elementType, Agent.AG_HURT_TYPE.AG_HURT_SKILL);
                                GameBuffer.AddBufferToAgent(t_target1, GameBuffer.BF_TYPE.BF_TYPE_DIZZY_FREEZE, this.owner, 0, 0, this.timeParam);
                            }
                        }
                    }
                }
            }
            if (subType == eAOE_type.eSelfDestructionAOE)
            {
                // Example: health 300 and BaseDefend 41 give 300 + 20 + 1, a change of -321
                // applied to the owner with the normal element.
                this.owner.HealthChange((int)(-(this.owner.health + (this.owner.BaseDefend >> 1) + 1)), this.owner, MainGame.EMT_TYPE.EMT_NORMAL, Agent.AG_HURT_TYPE.AG_HURT_SKILL);
            }

        }

    }
}
