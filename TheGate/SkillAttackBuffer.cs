/*
 * Builds a skill from the skill table when its parameters are set, and lets the owner cast it on a
 * percentage chance each time TriggerBuff is called. SetBufferBaseParams reads the skill id and
 * chance, picks a skill class from the table's skill type and initializes it with no cooldown or
 * casting time. The linked skill is then updated on every duration or forever update. If the id is
 * not positive, is missing from the table or maps to null, no skill is linked and triggers do
 * nothing.
 */
using System;
using UnityEngine;

// 引导施法Buffer，运用在攻击的情况下，施放技能id,触发概率，百分制机率
namespace TheGate
{
    public class SkillAttackBuffer : GameBuffer
    {
        private int m_skillid;
        /// <summary>
        /// Percent chance that a trigger casts the skill; Param2 is truncated, so 30.9 becomes 30.
        /// </summary>
        private int m_skillchance;
        /// <summary>
        /// Stays null when setup returns early, and every use checks it.
        /// </summary>
        private GameSkill m_linkedskill;
        public SkillAttackBuffer() : base()
        {

        }
        
        public override void SetBufferBaseParams(float Param1, float Param2, float _TimeParam)
        {
            base.SetBufferBaseParams(Param1, Param2, _TimeParam);
            m_skillid = (int)Param1;
            m_skillchance = (int)Param2;

            //Create A new Skill and link to this buffer.
            if (m_skillid <= 0 || !DataManager.Instance.SkillData.ContainsKey(m_skillid))
            {
                return;
            }

            SkillData tmp = DataManager.Instance.SkillData[m_skillid];
            if (tmp == null)
            {
                return;
            }

            // Types without their own class fall back to a plain GameSkill; the active and passive
            // buffer types share BufferSkill.
            switch ((GameSkill.SKL_TYPE)tmp.SkillType)
            {
                case GameSkill.SKL_TYPE.SKL_BASEMAGE01: 
                case GameSkill.SKL_TYPE.SKL_SPELLMAGE:
                    m_linkedskill = new BaseMagic();
                    break;
                case GameSkill.SKL_TYPE.SKL_EMT_STRIKE:
                    m_linkedskill = new CloseStrike();
                    break;
                case GameSkill.SKL_TYPE.SKL_EMT_AOE:
                    m_linkedskill = new ElementAOE();
                    break;
                case GameSkill.SKL_TYPE.SKL_AURA:
                    m_linkedskill = new Aura();
                    break;
                case GameSkill.SKL_TYPE.SKL_BUFFER:
                    m_linkedskill = new BufferSkill();
                    break;
                case GameSkill.SKL_TYPE.SKL_PASSIVE_BUFFER:
                    m_linkedskill = new BufferSkill();
                    break;
                case GameSkill.SKL_TYPE.SKL_TAUNT:
                    m_linkedskill = new TauntSkill();
                    break;
                case GameSkill.SKL_TYPE.SKL_HEALTHALL:
                    m_linkedskill = new HealthAllSkill();
                    break;
                case GameSkill.SKL_TYPE.SKL_TELEPORT:
                    m_linkedskill = new TeleportSkill();
                    break;
                case GameSkill.SKL_TYPE.SKL_HALF_AOE:
                    m_linkedskill = new HalfAOE();
                    break;
                case GameSkill.SKL_TYPE.SKL_TRAP:
                    m_linkedskill = new GroundObjectSkill();
                    break;
                case GameSkill.SKL_TYPE.SKL_RUSH:
                    m_linkedskill = new RushSkill();
                    break;
                case GameSkill.SKL_TYPE.SKL_MULTOBJ:
                    m_linkedskill = new MultiObjectSkill();
                    break;
                case GameSkill.SKL_TYPE.SKL_ARCAOE:
                    m_linkedskill = new ArcAOE();
                    break;
                case GameSkill.SKL_TYPE.SKL_CHAIN:
                    m_linkedskill = new ChainSkill();
                    break;
                case GameSkill.SKL_TYPE.SKL_SUMMON:
                    m_linkedskill = new SummonSkill();
                    break;
                default:
                    m_linkedskill = new GameSkill();
                    break;
            }

            m_linkedskill.id = m_skillid;
            // Drops the last two digits, so skill 10203 has main id 102.
            m_linkedskill.mainId = m_skillid / 100;
            m_linkedskill.skillType = (GameSkill.SKL_TYPE)tmp.SkillType;
            m_linkedskill.UseType = (GameSkill.SKL_USE_TYPE)tmp.UseType;
            m_linkedskill.level = tmp.Level;
            // Cooldown and casting time are set to zero here rather than taken from the table row.
            m_linkedskill.coolDownTime = 0f;
            m_linkedskill.castingTime = 0f;
            m_linkedskill.durationTime = tmp.Duration;
            m_linkedskill.DeSkill = (tmp.Debuff == 0 ? false : true);
            // SkillInit receives owner, so BufferInit must have run before these parameters are
            // applied.
            m_linkedskill.SkillInit(owner, tmp.SubType, tmp.Param1, tmp.Param2, tmp.Time);
        }
        
        public override void BufferEnd()
        {
            base.BufferEnd();
        }


        public void TriggerBuff(Agent _source)
        {
            Random _myrnd = new Random();
            // Range(0, 100) yields 0 to 99, so a chance of 30 passes for 30 of the 100 values, a
            // chance of 0 or less never passes and 100 or more always does.
            if (m_linkedskill != null && _myrnd.Range(0, 100) < m_skillchance)
            {
                switch (m_linkedskill.UseType)
                {
                    //给自己释放的话 要设定target 否则其它需要target类型的skill会攻击上一次target的对象
                    case GameSkill.SKL_USE_TYPE.SKU_PASSIVE:
                    case GameSkill.SKL_USE_TYPE.SKU_NORMAL:
                        {
                            m_linkedskill.target = owner;
                            m_linkedskill.UseSkill();
                        }
                        break;
                    case GameSkill.SKL_USE_TYPE.SKU_TARGET:
                        {
                            // Passes the owner's current target as it is, which may be null.
                            m_linkedskill.UseSkill(owner.GetTarget());
                        }
                        break;
                    case GameSkill.SKL_USE_TYPE.SKU_POSITION:
                        {
                            // Aims at the owner's own position unless a target or a nearby agent
                            // is found.
                            b2Vec2 _tg_pos = owner.Position;
                            if (owner.GetTarget() != null)
                            {
                                _tg_pos = owner.GetTarget().Position;
                            }
                            else
                            {
                                //如果不存在，释放技能的时候寻找场上的活人寻找
                                Agent _nearby_agent = owner.aiModule.FoundNearby(1000.0f, m_linkedskill.DeSkill);
                                // Agents still in STATE_BORN are skipped and the owner's position
                                // is kept; the search radius is 1000 and DeSkill is passed along
                                // to the search.
                                if (_nearby_agent != null && _nearby_agent.state != Agent.AG_STATES.STATE_BORN)
                                {
                                    _tg_pos = _nearby_agent.GetCenterPosition();
                                }
                            }
                            m_linkedskill.UseSkill(_tg_pos);
                        }
                        break;
                    // Other use types do nothing even when the chance roll passes.
                    default:
                        break;
                }
            }
        }
        public override void DurationUpdate()
        {
            base.DurationUpdate();
            // The linked skill is advanced each tick whether the buffer is timed or permanent.
            if (m_linkedskill != null)
            {
                m_linkedskill.Update();
            }
        }


        public override void ForeverUpdate()
        {
            base.ForeverUpdate();
            if (m_linkedskill != null)
            {
                m_linkedskill.Update();
            }
        }

    }
}
