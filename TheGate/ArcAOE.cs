/*
 * Implements a cone-shaped area skill that, when triggered, hits every active, non-newborn enemy
 * in front of the caster with an element-specific set of buffers. SkillInit turns the generic
 * parameters into a range, a damage fraction, an element and a buff duration. UseSkill pins the
 * target position to the caster. TriggerSkill scans the game's current agent list and applies
 * damage-over-time, plus a second debuff for water, earth and wind. CanUseSkill_AI lets the AI
 * fire only when its current target already sits inside a stricter version of the same cone.
 */
using UnityEngine;

namespace TheGate
{
    public class ArcAOE : GameSkill
    {
        /// <summary>
        /// Duration handed to every buffer this skill creates, taken from the Time argument of
        /// SkillInit.
        /// </summary>
        private float m_timeParam;
        /// <summary>
        /// Fraction passed to GetActionValue; SkillInit stores _Param2 minus one, so a multiplier
        /// of 1.5 becomes 0.5.
        /// </summary>
        private float m_damagepercent;
        /// <summary>
        /// Reach of the cone measured from its apex; SkillInit adds twice the caster's radius to
        /// the configured range.
        /// </summary>
        private float m_range;
        /// <summary>
        /// Half-angle of the cone in degrees. TriggerSkill and CanUseSkill_AI compare a dot product
        /// against its cosine, so 60 admits targets up to 60 degrees either side of the facing
        /// direction.
        /// </summary>
        private float m_angle = 60;
        /// <summary>
        /// Chosen by the SubType passed to SkillInit through a direct cast, so SubType 2 selects
        /// water; a value outside 0 to 5 matches no case in TriggerSkill's switch and adds no
        /// buffer.
        /// </summary>
        private enum EArcAOEElementType
        {
            E_NONE = 0,
            E_Fire = 1,
            E_Water = 2,
            E_Earth = 3,
            E_Wind = 4,

            E_MAX = 5
        }
        private EArcAOEElementType m_aoeelementtype;

        public ArcAOE()
        {

        }

        public override void SkillInit(TheGate.Agent _owner, int _SubType, float _Param1, float _Param2, float Time)
        {
            base.SkillInit(_owner, _SubType, _Param1, _Param2, Time);
            m_aoeelementtype = (EArcAOEElementType)(_SubType);
            m_damagepercent = _Param2 - 1;
            // With _Param1 = 3 and a caster radius of 0.5 the range is 4; CanUseSkill_AI subtracts
            // the same two radii to get back to _Param1.
            m_range = _Param1 + owner.radius * 2;
            m_angle = 60;
            m_timeParam = Time;
        }

        public override bool UseSkill()
        {
            if (base.UseSkill())
            {
                // Anchors the skill at the caster's current position; the cone itself is built
                // from owner.Position and owner.direction at trigger time, not from this value.
                targetPosition = owner.Position;
                return true;
            }
            return false;
        }

        public override void TriggerSkill()
        {
            // Checked before base.TriggerSkill, so a skill whose owner has been cleared does
            // nothing at all.
            if (owner == null) return;

            base.TriggerSkill();
            
            for (int a = 0; a < owner.game.CurAgentList.Count; a++)
            {
                Agent agent = owner.game.CurAgentList[a];

                // Only live enemies are hit: same-team agents, inactive agents and agents still in
                // STATE_BORN are skipped.
                if (agent.teamID != owner.teamID && agent.IsActive() && agent.state != Agent.AG_STATES.STATE_BORN)
                {
                    // The cone's apex sits one caster radius behind the caster along its facing,
                    // so agents overlapping the caster's own body still fall inside the arc.
                    b2Vec2 ownerposition = owner.Position - owner.direction * owner.radius;
                    b2Vec2 direction = agent.Position - ownerposition;
                    // Normalize returns the original length while turning direction into a unit
                    // vector, so one call gives both the distance and the bearing.
                    float Length = direction.Normalize();
                    // Subtracting the target's radius counts an agent as in range once its edge
                    // reaches the arc; e.g. range 4, centre distance 4.3, radius 0.5 gives 3.8, a
                    // hit.
                    if ((Length - agent.radius) <= m_range)
                    {
                        // With owner.direction of unit length this dot product is the cosine of
                        // the angle between facing and bearing; cos 60° is 0.5, so a target 50
                        // degrees off-axis (about 0.64) passes and one 70 degrees off (about 0.34)
                        // fails.
                        if (direction.x * owner.direction.x + direction.y * owner.direction.y > System.Math.Cos(Mathf.PI * (m_angle / 180)))
                        {
                            // A second test from the caster's real position: a positive dot
                            // product keeps only agents ahead of the caster, dropping those that
                            // passed the cone test only because the apex lies behind the caster.
                            direction = agent.Position - owner.Position;
                            direction.Normalize();
                            if (direction.x * owner.direction.x + direction.y * owner.direction.y > 0)
                            {
                                // Water, earth and wind map to their own damage types; fire,
                                // E_NONE and E_MAX all fall through to EMT_FIRE.
                                MainGame.EMT_TYPE Etype = m_aoeelementtype == EArcAOEElementType.E_Water ? MainGame.EMT_TYPE.EMT_WATER : m_aoeelementtype == EArcAOEElementType.E_Earth ? MainGame.EMT_TYPE.EMT_EARTH : m_aoeelementtype == EArcAOEElementType.E_Wind ? MainGame.EMT_TYPE.EMT_WIND : MainGame.EMT_TYPE.EMT_FIRE;
                                // Damage stays 0 when the caster has no myAction, so the
                                // damage-over-time buffers below are still added, but with zero
                                // strength.
                                int Damage = 0;
                                if (owner.myAction != null)
                                {
                                    Damage = owner.myAction.GetActionValue(Etype, m_damagepercent);
                                }
                                switch (m_aoeelementtype)
                                {
                                    // E_NONE and E_MAX compute damage but add no buffer.
                                    case EArcAOEElementType.E_NONE:
                                        break;
                                    case EArcAOEElementType.E_Fire:
                                        {
                                            Etype = MainGame.EMT_TYPE.EMT_FIRE;
                                            // Fire applies only a damage-over-time buffer, at
                                            // twice the computed damage, e.g. 40 when
                                            // GetActionValue returns 20.
                                            GameBuffer fire = GameBuffer.AddBufferToAgent(agent, GameBuffer.BF_TYPE.BF_TYPE_FIRE_DOT,  owner, Damage*2, (int)Etype, m_timeParam);
                                            // AddBufferToAgent can return null; each buffer in
                                            // this switch gets its durationTime and HaveDuration
                                            // set only when one was actually returned.
                                            if (fire != null)
                                            {
                                                fire.durationTime = m_timeParam;
                                                fire.HaveDuration = true;
                                             }
                                        }
                                        break;
                                    case EArcAOEElementType.E_Water:
                                        {
                                            Etype = MainGame.EMT_TYPE.EMT_WATER;
                                            // Water pairs its damage-over-time with a DEFEND_LOSE
                                            // buffer of -0.5 lasting the same time.
                                            GameBuffer ULSpeed = GameBuffer.AddBufferToAgent(agent, GameBuffer.BF_TYPE.BF_TYPE_DEFEND_LOSE, owner, -0.5f, 0, m_timeParam);
                                            if (ULSpeed != null)
                                            {
                                                ULSpeed.durationTime = m_timeParam;
                                                ULSpeed.HaveDuration = true;
                                            }
                                            GameBuffer water = GameBuffer.AddBufferToAgent(agent, GameBuffer.BF_TYPE.BF_TYPE_WATER_DOT, owner, Damage, (int)Etype, m_timeParam);
                                            if (water != null)
                                            {
                                                water.durationTime = m_timeParam;
                                                water.HaveDuration = true;
                                            }
                                        }
                                        break;
                                    case EArcAOEElementType.E_Earth:
                                        {
                                            Etype = MainGame.EMT_TYPE.EMT_EARTH;
                                            // Earth adds a DIZZY_FREEZE buffer with zero strength
                                            // and zero extra parameter alongside its
                                            // damage-over-time.
                                            GameBuffer freeze = GameBuffer.AddBufferToAgent(agent, GameBuffer.BF_TYPE.BF_TYPE_DIZZY_FREEZE,  owner, 0, 0, m_timeParam);
                                            if (freeze != null)
                                            {
                                                freeze.durationTime = m_timeParam;
                                                freeze.HaveDuration = true;
                                            }
                                            GameBuffer earth = GameBuffer.AddBufferToAgent(agent, GameBuffer.BF_TYPE.BF_TYPE_EARTH_DOT, owner, Damage, (int)Etype, m_timeParam);
                                            if (earth != null)
                                            {
                                                earth.durationTime = m_timeParam;
                                                earth.HaveDuration = true;
                                            }
                                        }
                                        break;
                                    case EArcAOEElementType.E_Wind:
                                        {
                                            Etype = MainGame.EMT_TYPE.EMT_WIND;
                                            // Wind adds a DAMAGE_LOSE buffer of -0.5 alongside its
                                            // damage-over-time.
                                            GameBuffer Slight = GameBuffer.AddBufferToAgent(agent, GameBuffer.BF_TYPE.BF_TYPE_DAMAGE_LOSE, owner, -0.5f, 0, m_timeParam);
                                            if (Slight != null)
                                            {
                                                Slight.durationTime = m_timeParam;
                                                Slight.HaveDuration = true;
                                            }
                                            GameBuffer wind = GameBuffer.AddBufferToAgent(agent, GameBuffer.BF_TYPE.BF_TYPE_WIND_DOT, owner, Damage, (int)Etype, m_timeParam);
                                            if (wind != null)
                                            {
                                                wind.durationTime = m_timeParam;
                                                wind.HaveDuration = true;
                                            }
                                        }
                                        break;
                                    case EArcAOEElementType.E_MAX:
                                        break;
                                }
                            }
                        }
                    }
                }
            }
        }


        public override bool CanUseSkill_AI(AIModule ai)
        {
            if (!base.CanUseSkill_AI(ai)) return false;

            // For the normal, target and position use types the AI fires only when its current
            // target is already in the cone; any other use type is allowed once the base check
            // passes.
            if (UseType == SKL_USE_TYPE.SKU_NORMAL || UseType == SKL_USE_TYPE.SKU_TARGET || UseType == SKL_USE_TYPE.SKU_POSITION)
            {
                Agent target = owner.GetTarget();
                if (target != null)
                {
                    b2Vec2 direction = target.Position - owner.Position;
                    float Length = direction.Normalize();
                    // m_range minus two radii is the configured _Param1, and distance is taken
                    // from the caster's position rather than the backed-off apex, so this is
                    // stricter than TriggerSkill's test; e.g. _Param1 3 and target radius 0.5 need
                    // a centre distance of at most 3.5.
                    if ((Length - target.radius) <= (m_range - owner.radius * 2) && direction.x * owner.direction.x + direction.y * owner.direction.y > System.Math.Cos(Mathf.PI * (m_angle / 180)))
                        return true;
                }
                // Without a current target the AI does not use the skill.
                return false;
            }
            return true;
        }
    }
}
