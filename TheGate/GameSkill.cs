/*
 * Base class for agent skills. It tracks cooldowns, a casting delay and an effect duration, and it
 * builds skills from data. AddSkillToAgent looks up the skill data, picks a subclass by skill
 * type, fills the timing fields, appends the skill to the agent's list and then calls SkillInit. A
 * cast goes through one of three UseSkill forms, which check readiness through CantUseSkill,
 * record the target or position, and call PreUseSkill to start the cooldown, the shared cooldown
 * and the casting timer. Update counts these down and calls TriggerSkill once casting ends, which
 * is where subclasses apply their effect.
 */
using System;
using System.Linq;

namespace TheGate
{
    public class GameSkill
    {
        public enum SKL_TYPE
        {
            SKL_NOTHING = 0,
            SKL_BASEMAGE01,
            SKL_EMT_STRIKE,
            SKL_EMT_AOE,
            SKL_AURA,
            SKL_BUFFER,

            SKL_PASSIVE_BUFFER,
            SKL_TAUNT,
            SKL_HEALTHALL,

            SKL_TELEPORT,
            SKL_HALF_AOE,
            SKL_TRAP,
            SKL_RUSH,
            SKL_SPELLMAGE,
            SKL_MULTOBJ,
            SKL_COUNT,

            SKL_ARCAOE,
            SKL_CHAIN,

            SKL_SUMMON,
            SKL_SWITCHHEALTH, //Change health with other agent

            SKL_BUFFERTOALL,//给全体友军加特殊buff
        }
        /// <summary>
        /// Compared against the data's CooldownType in AddSkillToAgent; only SKC_COOLDOWNFIRST
        /// changes the starting cooldown.
        /// </summary>
        public enum SKL_COOLDOWN_TYPE
        {
            SKC_NORMAL = 1,
            SKC_COOLDOWNFIRST = 2,
        }
        public enum SKL_USE_TYPE
        {
            SKU_PASSIVE = 0,
            SKU_NORMAL = 1,
            SKU_TARGET = 2,
            SKU_POSITION = 3,
        }
        public delegate void UseSkillDelegate(Agent _ag, GameSkill _useSkill);
        /// <summary>
        /// Static hook that PreUseSkill calls on every skill use; an exception it throws is logged
        /// and does not stop the cast.
        /// </summary>
        public static UseSkillDelegate useSkillCall = null;
        public int id = -1;
        /// <summary>
        /// Skill id divided by 100 using integer division; for example, 12345 gives 123.
        /// </summary>
        public int mainId = -1;
        /// <summary>
        /// Position in the owner's skills list, set when the skill is added.
        /// </summary>
        public int index = -1;
        public string name = string.Empty;
        public GameSkill.SKL_USE_TYPE UseType = GameSkill.SKL_USE_TYPE.SKU_NORMAL;
        public float coolDownTime = 0.5f;

        public Agent target;
        public b2Vec2 targetPosition;

        public Agent owner;
        public SKL_TYPE skillType;
        public int level;
        public MainGame.EMT_TYPE elementType;
        public float curCoolTime;
        /// <summary>
        /// Set from the data's Debuff flag. In UseSkill_AI, true requires the owner's current
        /// target to be on another team and false requires it to be on the owner's team; the flag
        /// is also passed to FoundNearby.
        /// </summary>
        public bool DeSkill;
        private float dcastingTimer;//施法计时器
        public float castingTime;//施法时间


        /// <summary>
        /// Counts down in Update after TriggerSkill sets it to durationTime.
        /// </summary>
        public float duration;
        public float durationTime;
        /// <summary>
        /// True from PreUseSkill until Update triggers the skill.
        /// </summary>
        public bool singing;
        public virtual bool isCooldown()
        {
            // Ready when the skill's own cooldown is spent and either the shared cooldown is spent
            // or the skill is SKL_BASEMAGE01, which ignores it; passive skills always count as
            // ready.
            return (this.curCoolTime <= 0 && (owner.publicCooldownTime <= 0 || skillType == SKL_TYPE.SKL_BASEMAGE01)) || UseType == SKL_USE_TYPE.SKU_PASSIVE;
        }
        public virtual void SkillInit(Agent _owner, int _SubType, float _Param1, float _Param2, float _TimeParam)
        {
            this.owner = _owner;
            // Subclasses call this first and may then replace elementType based on their sub type.
            elementType = owner.element;
        }
        public virtual bool UseSkill()
        {
            if (CantUseSkill())
            {
                return false;
            }
            PreUseSkill();
            Log.WriteLine(" " + owner.ToString() + " Use skill " + this.id + " " + this.ToString(), ConsoleColor.Yellow);
            return true;
        }
        public virtual bool UseSkill(Agent _target)
        {
            // The target and use-type checks come before CantUseSkill, so a bad target is refused
            // before cooldowns are looked at.
            if (_target == null || !_target.IsActive())
            {
                return false;
            }
            if (this.UseType != SKL_USE_TYPE.SKU_TARGET)
            {

                return false;
            }

            if (CantUseSkill())
            {
                return false;
            }
            this.target = _target;
            PreUseSkill();
            // Uses of skill id 99 are not logged.
            if (this.id != 99)
            {
                Log.WriteLine(" " + owner.ToString() + " Use skill " + this.id + " " + this.ToString() + " to " + target.ToString(), ConsoleColor.Yellow);
            }
            return true;
        }
        public virtual bool UseSkill(b2Vec2 _targetPosition)
        {
            if (this.UseType != SKL_USE_TYPE.SKU_POSITION)
            {

                return false;
            }

            if (CantUseSkill())
            {
                return false;
            }
            // Positions beyond the map half-extents on either axis are refused; a position exactly
            // on the edge is allowed.
            if (Math.Abs(_targetPosition.x) > owner.game.mapHalfWidth || Math.Abs(_targetPosition.y) > owner.game.mapHalfHeight)
            {
                return false;
            }
            this.targetPosition = _targetPosition;
            PreUseSkill();
            Log.WriteLine(" " + owner.ToString() + " Use skill " + this.id + " " + this.ToString() + " at " + _targetPosition.ToString(), ConsoleColor.Yellow);
            return true;
        }
        public virtual bool CanUseSkill_AI(AIModule ai)
        {
            // The AI never casts passive or SKL_BASEMAGE01 skills through this path.
            if (this.UseType == SKL_USE_TYPE.SKU_PASSIVE || this.skillType == SKL_TYPE.SKL_BASEMAGE01)
            {
                return false;
            }
            if (CantUseSkill())
            {

                return false;
            }
            return true;
        }
        public virtual void UseSkill_AI(AIModule ai)
        {
            if (CanUseSkill_AI(ai))
            {
                if (this.UseType == SKL_USE_TYPE.SKU_NORMAL)
                {
                    UseSkill();
                }
                else if (this.UseType == SKL_USE_TYPE.SKU_TARGET)
                {
                    // The current target is reused only if its team fits DeSkill. If it fits but
                    // is still in STATE_BORN, nothing is cast and no other agent is searched for.
                    if (owner.GetTarget() != null && ((owner.GetTarget().teamID != owner.teamID && this.DeSkill == true) || (owner.GetTarget().teamID == owner.teamID && this.DeSkill == false)))
                    {
                        if (owner.GetTarget().state != Agent.AG_STATES.STATE_BORN)
                        {
                            UseSkill(owner.GetTarget());
                        }
                    }
                    else
                    {
                        // Otherwise the AI module is asked through FoundNearby(1000, DeSkill), and
                        // nothing is cast if it returns null or an agent in STATE_BORN.
                        Agent AffectAgent = ai.FoundNearby(1000, this.DeSkill);
                        if (AffectAgent != null && AffectAgent.state != Agent.AG_STATES.STATE_BORN)
                        {
                            UseSkill(AffectAgent);
                        }
                    }
                }
                else if (this.UseType == SKL_USE_TYPE.SKU_POSITION)
                {
                    Agent AffectAgent = ai.FoundNearby(1000, this.DeSkill);
                    if (AffectAgent != null && AffectAgent.state != Agent.AG_STATES.STATE_BORN)
                    {
                        // Position skills are aimed at the centre of the agent FoundNearby
                        // returns; the position form of UseSkill still refuses the cast if that
                        // point lies outside the map.
                        UseSkill(AffectAgent.GetCenterPosition());
                    }
                }
            }
        }
        public virtual bool CantUseSkill()
        {
            // The skill is refused while not ready, while the owner is silenced (unless the skill
            // is SKL_BASEMAGE01), or while the owner is in STATE_DONOTHING.
            if (!isCooldown())
            {
                return true;
            }
            if (owner.slience && skillType != SKL_TYPE.SKL_BASEMAGE01)
            {
                return true;
            }
            if (this.owner.state == Agent.AG_STATES.STATE_DONOTHING)
            {
                return true;
            }
            return false;

        }
        protected virtual void PreUseSkill()
        {
            // The cooldown starts at use, not when the effect triggers, so it also runs down
            // during the casting time.
            curCoolTime = coolDownTime;

            if (this.UseType != SKL_USE_TYPE.SKU_PASSIVE && skillType != SKL_TYPE.SKL_BASEMAGE01)
            {
                // Only skills held in the owner's list set the shared cooldown to 1; passive and
                // SKL_BASEMAGE01 skills never set it.
                if (owner.skills.Contains(this))
                {
                    owner.publicCooldownTime = 1;
                }
            }
            singing = true;
            dcastingTimer = castingTime;
            if (castingTime > 0)
            {
                owner.Speed = 0;
            }
            if (owner.myAction != null)
            {
                owner.myAction.UseSkillCallBack(this);
            }
            if (GameSkill.useSkillCall != null)
            {
                try
                {
                    GameSkill.useSkillCall(owner, this);
                }
                catch (System.Exception e)
                {
                    Log.LogException(e);
                }
            }
        }
        public virtual void Update()
        {
            // Nothing counts down while the owner is null or inactive, so cooldowns and casts
            // freeze along with the owner.
            if (owner == null || !owner.IsActive())
            {
                return;
            }
            if (curCoolTime > 0)
            {
                // Example: deltaTime 0.1 and CooldownBound 0.25 take 0.08 off per frame, so a
                // cooldown of 10 lasts 12.5 of game time.
                curCoolTime -= owner.game.deltaTime / (1 + owner.CooldownBound);
            }
            if (singing)
            {
                // TriggerSkill runs on the first Update that finds the timer at or below zero.
                // With a casting time of 0, that is the next Update after use, never UseSkill
                // itself.
                if (dcastingTimer > 0)
                {
                    dcastingTimer -= owner.game.deltaTime;
                }
                else
                {
                    singing = false;
                    TriggerSkill();
                }
            }
            if (duration > 0)
            {
                duration -= owner.game.deltaTime;
            }
        }
        public virtual void TriggerSkill()
        {

            // The base version only starts the effect duration; the subclasses shown call it
            // before applying their effect.
            duration = durationTime;
        }
        static public GameSkill AddSkillToAgent(Agent ag, int _skillID)
        {
            return AddSkillToAgent(ag, _skillID, false);
        }
        static public GameSkill AddSkillToAgent(Agent ag, int _skillID, bool isPVP)
        {
            // A null agent, an id of zero or below, or an id missing from the skill data gives
            // null and leaves the agent unchanged.
            if (ag == null || _skillID <= 0 || !DataManager.Instance.SkillData.ContainsKey(_skillID))
            {
                return null;
            }
            SkillData temp = DataManager.Instance.SkillData[_skillID];
            if (temp == null)
            {
                return null;
            }
            GameSkill t_skill = null;
            // Types with no case here, including SKL_NOTHING and SKL_COUNT, get a plain GameSkill.
            switch ((SKL_TYPE)temp.SkillType)
            {
                case SKL_TYPE.SKL_BASEMAGE01:
                case SKL_TYPE.SKL_SPELLMAGE:
                    {
                        t_skill = new BaseMagic();
                    }
                    break;
                case SKL_TYPE.SKL_EMT_STRIKE:
                    {
                        t_skill = new CloseStrike();
                    }
                    break;
                case SKL_TYPE.SKL_EMT_AOE:
                    {
                        t_skill = new ElementAOE();
                    }
                    break;
                case SKL_TYPE.SKL_AURA:
                    {
                        t_skill = new Aura();
                    }
                    break;
                case SKL_TYPE.SKL_BUFFER:
                    {
                        t_skill = new BufferSkill();
                    }
                    break;
                case SKL_TYPE.SKL_PASSIVE_BUFFER:
                    {
                        t_skill = new BufferSkill();
                    }
                    break;
                case SKL_TYPE.SKL_TAUNT:
                    {
                        t_skill = new TauntSkill();
                    }
                    break;
                case SKL_TYPE.SKL_HEALTHALL:
                    {
                        t_skill = new HealthAllSkill();
                    }
                    break;
                case SKL_TYPE.SKL_TELEPORT:
                    {
                        t_skill = new TeleportSkill();
                    }
                    break;
                case SKL_TYPE.SKL_HALF_AOE:
                    {
                        t_skill = new HalfAOE();
                    }
                    break;
                case SKL_TYPE.SKL_TRAP:
                    {
                        t_skill = new GroundObjectSkill();
                    }
                    break;
                case SKL_TYPE.SKL_RUSH:
                    {
                        t_skill = new RushSkill();
                    }
                    break;
                case SKL_TYPE.SKL_MULTOBJ:
                    {
                        t_skill = new MultiObjectSkill();
                    }
                    break;
                case SKL_TYPE.SKL_ARCAOE:
                    {
                        t_skill = new ArcAOE();
                    }
                    break;
                case SKL_TYPE.SKL_CHAIN:
                    {
                        t_skill = new ChainSkill();
                    }
                    break;
                case SKL_TYPE.SKL_SUMMON:
                    {
                        t_skill = new SummonSkill();
                    }
                    break;
                case SKL_TYPE.SKL_SWITCHHEALTH:
                    {
                        t_skill = new SwitchHealthSkill();
                    }
                    break;
                case SKL_TYPE.SKL_BUFFERTOALL:
                    {
                        t_skill = new BufferAllSkill();
                    }
                    break;
                default:
                    {
                        t_skill = new GameSkill();
                    }
                    break;
            }
            t_skill.id = _skillID;
            t_skill.mainId = _skillID / 100;
            t_skill.skillType = (SKL_TYPE)temp.SkillType;
            t_skill.UseType = (SKL_USE_TYPE)temp.UseType;
            t_skill.level = temp.Level;
            t_skill.coolDownTime = temp.Cooldown;
            t_skill.castingTime = temp.Delay;
            t_skill.durationTime = temp.Duration;

            // Cooldown-first skills start with a full cooldown. Other skills start ready, or in
            // PVP at 20 percent of the cooldown; for example, a cooldown of 10 starts at 2.
            if (temp.CooldownType == (int)GameSkill.SKL_COOLDOWN_TYPE.SKC_COOLDOWNFIRST)
            {
                t_skill.curCoolTime = t_skill.coolDownTime;
            }
            else
            {
                if (isPVP)
                {
                    t_skill.curCoolTime = t_skill.coolDownTime * 0.2f;
                }
                else
                {
                    t_skill.curCoolTime = 0;
                }
            }


            t_skill.DeSkill = temp.Debuff == 0 ? false : true;


            // The skill is added before SkillInit, so index is its list position and the Contains
            // check in PreUseSkill finds it. SkillInit runs last, with the data's sub type, two
            // parameters and time.
            ag.skills.Add(t_skill);
            t_skill.index = ag.skills.Count - 1;
            t_skill.SkillInit(ag, temp.SubType, temp.Param1, temp.Param2, temp.Time);
            return t_skill;

        }
        public static GameSkill GetSkillFromAgent(Agent ag, int _index)
        {
            if (ag == null)
            {
                return null;
            }
            // An index at or past the end gives null; negative indexes are not checked here.
            if (_index < ag.skills.Count)
            {
                return ag.skills[_index];
            }
            return null;
        }
    }
}
