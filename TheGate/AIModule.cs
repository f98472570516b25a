/*
 * Runs one agent's decisions: every ThinkTime seconds it may fire automatic skills, then picks a
 * target by aiType and orders the owner to act on it. Threat per enemy grows from damage taken
 * through HealthChange and is seeded at zero by hits; every target search scans
 * owner.game.CurAgentList and filters through IsTarget. Init must run before Update or any
 * callback, since they all read owner. A manual order through SetNextOrderForce pushes the next
 * think back by ForceOrderTime.
 */
using System.Collections.Generic;

namespace TheGate
{
    /// <summary>
    /// 角色AI: 仇恨表 + 每隔一段时间选择下一个指令（攻击、治疗、技能）
    /// </summary>
    public class AIModule
    {
        public enum AIType
        {
            AIType_Close_Normal,
            AIType_Range_Normal,
            AIType_Assistant_Normal,
            AIType_Escape,
            AIType_Attack_CloseLocked,
            AIType_AttackByHealth
        }

        // 思考间隔
        public static float ThinkTime = 0.5f;
        // 玩家手动下指令后AI暂停的时间
        public static float ForceOrderTime = 2.0f;

        public AIType aiType = AIType.AIType_Close_Normal;

        private Agent owner;
        private bool skillAuto;
        /// <summary>
        /// Seconds until the next think; counts down in Update and is reset to ThinkTime after each
        /// think.
        /// </summary>
        private float orderTimer;
        /// <summary>
        /// Threat per agent; an entry stays until RemoveAnimosity takes it out.
        /// </summary>
        private Dictionary<Agent, int> animosity = new Dictionary<Agent, int>();

        public void Init(Agent _owner)
        {
            owner = _owner;
            orderTimer = 0;
        }

        public void SetSkillAuto(bool _auto)
        {
            skillAuto = _auto;
        }

        public void SetNextOrderForce()
        {
            orderTimer = ForceOrderTime;
        }

        /// <summary>
        /// A null or untracked agent counts as zero threat.
        /// </summary>
        public int GetThreat(Agent ag)
        {
            int threat;
            if (ag != null && animosity.TryGetValue(ag, out threat))
            {
                return threat;
            }
            return 0;
        }

        public void SetAnimosity(Agent ag, int threat)
        {
            if (ag != null)
            {
                animosity[ag] = threat;
            }
        }

        /// <summary>
        /// For example, threat 30 with delta 20 stores 50; an agent not yet tracked starts from 0.
        /// </summary>
        public void ChangeAnimosity(Agent ag, int delta)
        {
            SetAnimosity(ag, GetThreat(ag) + delta);
        }

        public void RemoveAnimosity(Agent ag)
        {
            if (ag != null)
            {
                animosity.Remove(ag);
            }
        }

        /// <summary>
        /// Only damage (a negative delta) from another team adds threat, scaled by the attacker's
        /// ThreatBound: 100 damage with ThreatBound 1.5 adds 150. Healing and same-team damage add
        /// none.
        /// </summary>
        public void HealthChange(int HealthDelta, Agent from_ag)
        {
            if (HealthDelta < 0 && from_ag != null && from_ag.teamID != owner.teamID)
            {
                ChangeAnimosity(from_ag, (int)(-HealthDelta * from_ag.ThreatBound));
            }
        }

        /// <summary>
        /// Registers an enemy at zero threat so FoundByThreat can pick it before it deals damage; a
        /// threat value already held is left unchanged.
        /// </summary>
        public void HitTargetCallBack(Agent _target, int delta)
        {
            if (_target.teamID != owner.teamID && !animosity.ContainsKey(_target))
            {
                SetAnimosity(_target, 0);
            }
        }

        /// <summary>
        /// Rejects the owner and any agent that is inactive, sackless or still being born; an enemy
        /// must also be on another team and not hidden, an ally on the same team.
        /// </summary>
        private bool IsTarget(Agent ag, bool enemy)
        {
            if (ag == owner || !ag.IsActive() || ag.sackless || ag.state == Agent.AG_STATES.STATE_BORN)
            {
                return false;
            }
            if (enemy)
            {
                return ag.teamID != owner.teamID && !ag.hidden;
            }
            return ag.teamID == owner.teamID;
        }

        /// <summary>
        /// Compares squared distances to avoid square roots. For the nearest, best starts at range²
        /// so only in-range agents win; for the farthest, -1 lets any in-range agent win. With
        /// range 10, an agent at distance 12 (144 &gt; 100) is skipped. Strict comparisons keep the
        /// earlier agent on ties.
        /// </summary>
        private Agent Found(float range, bool enemy, bool farest)
        {
            Agent found = null;
            float best = farest ? -1.0f : range * range;
            float rangeSq = range * range;
            for (int i = 0; i < owner.game.CurAgentList.Count; i++)
            {
                Agent ag = owner.game.CurAgentList[i];
                if (!IsTarget(ag, enemy))
                {
                    continue;
                }
                float disSq = (ag.GetCenterPosition() - owner.GetCenterPosition()).LengthSquared();
                if (disSq > rangeSq)
                {
                    continue;
                }
                if (farest ? disSq > best : disSq < best)
                {
                    found = ag;
                    best = disSq;
                }
            }
            return found;
        }

        public Agent FoundNearby(float range, bool enemy)
        {
            return Found(range, enemy, false);
        }

        public Agent FoundFarest(float range, bool enemy)
        {
            return Found(range, enemy, true);
        }

        // 仇恨最高的敌人，没有仇恨时找最近的敌人
        private Agent FoundByThreat()
        {
            Agent found = null;
            // Starting at int.MinValue lets any tracked enemy qualify, even at zero or negative
            // threat; on equal threat the earlier agent in the list stays.
            int best = int.MinValue;
            for (int i = 0; i < owner.game.CurAgentList.Count; i++)
            {
                Agent ag = owner.game.CurAgentList[i];
                int threat;
                if (IsTarget(ag, true) && animosity.TryGetValue(ag, out threat) && threat > best)
                {
                    found = ag;
                    best = threat;
                }
            }
            // float.MaxValue squared overflows to infinity, so this fallback has no distance
            // limit.
            return found ?? FoundNearby(float.MaxValue, true);
        }

        /// <summary>
        /// The owner counts only when searching allies and only while active, so a support can pick
        /// itself. Health is compared as a fraction of maxHealth: 40/100 beats 90/100. With
        /// onlyHurt, agents at full health (rate 1) are skipped.
        /// </summary>
        private Agent FoundLowHealth(bool enemy, bool onlyHurt)
        {
            Agent found = null;
            float best = float.MaxValue;
            for (int i = 0; i < owner.game.CurAgentList.Count; i++)
            {
                Agent ag = owner.game.CurAgentList[i];
                if (!(ag == owner ? !enemy && ag.IsActive() : IsTarget(ag, enemy)))
                {
                    continue;
                }
                float rate = (float)ag.health / ag.maxHealth;
                if ((!onlyHurt || rate < 1.0f) && rate < best)
                {
                    found = ag;
                    best = rate;
                }
            }
            return found;
        }

        public void Update()
        {
            // No thinking while the owner is being born or set to do nothing, and the timer does
            // not run down then either.
            if (owner.state == Agent.AG_STATES.STATE_BORN || owner.state == Agent.AG_STATES.STATE_DONOTHING)
            {
                return;
            }
            // A frame that counts the timer down does not think; the think comes on the first
            // frame after the timer reaches zero or below.
            if (orderTimer > 0)
            {
                orderTimer -= owner.game.deltaTime;
                return;
            }
            // Reset before a target is chosen, so there is one think per ThinkTime even when no
            // target is found.
            orderTimer = ThinkTime;

            // Each skill decides for itself whether to fire, given this module.
            if (skillAuto)
            {
                for (int i = 0; i < owner.skills.Count; i++)
                {
                    owner.skills[i].UseSkill_AI(this);
                }
            }

            Agent target = null;
            switch (aiType)
            {
                case AIType.AIType_Close_Normal:
                case AIType.AIType_Range_Normal:
                    target = FoundByThreat();
                    break;
                // Keeps the owner's current target while it is still a valid enemy, otherwise
                // takes the nearest enemy at any distance.
                case AIType.AIType_Attack_CloseLocked:
                    target = owner.GetTarget();
                    if (target == null || !IsTarget(target, true))
                    {
                        target = FoundNearby(float.MaxValue, true);
                    }
                    break;
                case AIType.AIType_AttackByHealth:
                    target = FoundLowHealth(true, false);
                    break;
                case AIType.AIType_Assistant_Normal:
                    target = FoundLowHealth(false, true);
                    break;
                // Escape issues no target order here.
                case AIType.AIType_Escape:
                    return;
            }
            // Reissued only when the target changed or the owner is not already acting, so an
            // action running on the same target is not restarted.
            if (target != null && (target != owner.GetTarget() || owner.state != Agent.AG_STATES.STATE_ACTION))
            {
                owner.ActionToTarget(target);
            }
        }
    }
}
