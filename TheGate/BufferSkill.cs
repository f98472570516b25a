/*
 * Applies a status buffer chosen by the skill's sub type, either to one agent or to every agent of
 * a matching action type on the owner's team. SkillInit stores two strength values, a duration and
 * the buffer type from the skill data. UseSkill without a target aims the skill at its own owner,
 * and TriggerSkill, which the base Update runs when casting ends, passes the target to AddBuffer.
 * AddBuffer picks one of five branches and sets whether the new buffer is flagged to count down.
 * For four protective buffer types, the AI check allows casting only while a stationary agent of
 * another team is targeting the agent to be protected.
 */
using System;

namespace TheGate
{
    public class BufferSkill : GameSkill
    {
        /// <summary>
        /// Passed to AddBufferToAgent as the first strength value, except in the lose-health
        /// branch, where it is the fraction of maximum health taken away.
        /// </summary>
        private float BufferBound;
        private float BufferBound2;
        private float DurationTime;
        /// <summary>
        /// Set from the sub type in SkillInit; it selects the AddBuffer branch and is the buffer
        /// type passed on in the two generic branches.
        /// </summary>
        GameBuffer.BF_TYPE bfType;
        public BufferSkill()
        {

        }
        public override void SkillInit(Agent _owner, int _SubType, float _Param1, float _Param2, float _TimeParam)
        {
            base.SkillInit(_owner, _SubType, _Param1, _Param2, _TimeParam);
            BufferBound = _Param1;
            BufferBound2 = _Param2;
            DurationTime = _TimeParam;
            bfType = (GameBuffer.BF_TYPE)_SubType;
        }
        public override bool UseSkill()
        {
            if (base.UseSkill())
            {
                // Only this no-argument form redirects the skill to the owner; the inherited
                // targeted form keeps the target it was given.
                target = this.owner;
                return true;
            }
            return false;
        }
        public override void TriggerSkill()
        {
            base.TriggerSkill();
            // The target may have died or changed state during the casting time, so it is checked
            // again before any buffer is added.
            if (target == null || !target.IsActive() || target.state == Agent.AG_STATES.STATE_BORN)
            {
                return;
            }
            AddBuffer(target);
        }
        public override bool CanUseSkill_AI(AIModule ai)
        {
            if (!base.CanUseSkill_AI(ai))
            {
                return false;
            }
            if (bfType == GameBuffer.BF_TYPE.BF_TYPE_SHIELD || bfType == GameBuffer.BF_TYPE.BF_TYPE_INVISIBILITY
                || bfType == GameBuffer.BF_TYPE.BF_TYPE_STONE_WALL || bfType == GameBuffer.BF_TYPE.BF_TYPE_INVINCIBLE)
            {
                // The agent to protect is the owner, unless the skill is cast on a target, in
                // which case it is the owner's current target.
                Agent t_target = this.UseType != GameSkill.SKL_USE_TYPE.SKU_TARGET ? this.owner : this.owner.GetTarget();
                if (t_target == null)
                {
                    return false;
                }
                for (int i = 0; i < this.owner.game.CurAgentList.Count; i++)
                {
                    Agent t_target1 = this.owner.game.CurAgentList[i];
                    // A match needs an active agent of another team with Speed at or below zero
                    // whose current target is the protected agent.
                    if (t_target1.teamID != t_target.teamID && t_target1.IsActive() && t_target1.Speed <= 0 && t_target1.GetTarget() == t_target)
                    {
                        return true;
                    }
                }
                return false;
            }
            return true;
        }
        public void AddBuffer(Agent _target)
        {
            // The first two branches ignore _target and scan the whole agent list, giving an aura
            // to each agent on the owner's team with the matching action type, the owner included
            // if it matches.
            if (bfType == GameBuffer.BF_TYPE.BF_TYPE_ALLMAGE_DAMAGE)
            {
                for (int i = 0; i < owner.game.CurAgentList.Count; i++)
                {
                    Agent ag = owner.game.CurAgentList[i];
                    if (ag.teamID == owner.teamID && ag.actionType == Action.ACT_TYPE.ACT_MAGE)
                    {
                        // A duration of 10 is passed here, but HaveDuration is then set to false
                        // on the returned buffer.
                        GameBuffer t_buff = GameBuffer.AddBufferToAgent(ag, GameBuffer.BF_TYPE.BF_TYPE_ATT_ALL_DAMAGE_AURA, this.owner, this.BufferBound, this.BufferBound2, 10);
                        if (t_buff != null)
                        {
                            t_buff.HaveDuration = false;
                        }
                    }
                }
            }
            else if (bfType == GameBuffer.BF_TYPE.BF_TYPE_ALLWARRIOR_DEFENCE)
            {
                for (int i = 0; i < owner.game.CurAgentList.Count; i++)
                {
                    Agent ag = owner.game.CurAgentList[i];
                    if (ag.teamID == owner.teamID && ag.actionType == Action.ACT_TYPE.ACT_WARRIOR)
                    {
                        GameBuffer t_buff = GameBuffer.AddBufferToAgent(ag, GameBuffer.BF_TYPE.BF_TYPE_ATT_ALL_DEFEND_AURA, this.owner, this.BufferBound, this.BufferBound2, 10);
                        if (t_buff != null)
                        {
                            t_buff.HaveDuration = false;
                        }
                    }
                }
            }
            else if (bfType == GameBuffer.BF_TYPE.BF_TYPE_LOSEHPANDADDHEALEFFECT)
            {
                // Example: maxHealth 1000 and BufferBound 0.2 give 200, applied as a true-damage
                // HealthChange of -200 before a heal aura of strength BufferBound2 is added for
                // DurationTime.
                int decreaseHealth = (int)(_target.maxHealth * BufferBound);
                _target.HealthChange(-decreaseHealth, owner, MainGame.EMT_TYPE.EMT_NORMAL, Agent.AG_HURT_TYPE.AG_HURT_TRUTHDAMAGE);
                GameBuffer t_buff = GameBuffer.AddBufferToAgent(_target, GameBuffer.BF_TYPE.BF_TYPE_ATT_HEAL_AURA, this.owner, this.BufferBound2, 0, this.DurationTime);
                if (t_buff != null)
                {
                    t_buff.HaveDuration = true;
                    t_buff.durationTime = this.DurationTime;
                }
            }
            else if (skillType == GameSkill.SKL_TYPE.SKL_PASSIVE_BUFFER || bfType == GameBuffer.BF_TYPE.BF_TYPE_SHIELD)
            {
                GameBuffer t_buff = GameBuffer.AddBufferToAgent(_target, this.bfType, this.owner, this.BufferBound, this.BufferBound2, this.DurationTime);
                if (t_buff != null)
                {
                    t_buff.HaveDuration = false;
                    t_buff.durationTime = 0;
                }
            }
            else
            {
                // Every other type gets a buffer flagged to count down from DurationTime.
                GameBuffer t_buff = GameBuffer.AddBufferToAgent(_target, this.bfType, this.owner, this.BufferBound, this.BufferBound2, this.DurationTime);
                if (t_buff != null)
                {
                    t_buff.HaveDuration = true;
                    t_buff.durationTime = this.DurationTime;
                }
            }
        }
    }

}
