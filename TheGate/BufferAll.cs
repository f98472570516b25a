/*
 * Applies one buffer type to every agent on one side at once. SkillInit captures the buffer type
 * from SubType together with two strength values and a duration. TriggerSkill walks the game's
 * agent list and adds the buffer to each agent of the caster's team, or of other teams when
 * DeSkill is set. CanUseSkill_AI holds back protective buffer types until some enemy is targeting
 * the agent to protect.
 */
using UnityEngine;

namespace TheGate
{
    public class BufferAllSkill : GameSkill
    {
        private float BufferBound;
        private float BufferBound2;
        private float DurationTime;
        private GameBuffer.BF_TYPE bfType;
        public BufferAllSkill()
        {

        }

        public override void SkillInit(TheGate.Agent _owner, int _SubType, float _Param1, float _Param2, float _TimeParam)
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
                // The skill's target is the caster itself, whichever side receives the buffer.
                target = owner;
                return true;
            }
            return false;
        }

        public override void TriggerSkill()
        {
            base.TriggerSkill();

            for (int a = 0; a < owner.game.CurAgentList.Count; a++)
            {
                Agent agent = owner.game.CurAgentList[a];
                // Agents are selected by team only; inactive agents also receive the buffer.
                if ((DeSkill && agent.teamID != owner.teamID) || (!DeSkill && agent.teamID == owner.teamID))
                {
                    GameBuffer bf = GameBuffer.AddBufferToAgent(agent, this.bfType, owner, BufferBound, BufferBound2, DurationTime);
                    // HaveDuration is set on each buffer that was created; a null result is
                    // skipped.
                    if (bf != null) bf.HaveDuration = true;
                }
            }
        }

        public override bool CanUseSkill_AI(AIModule ai)
        {
            if (!base.CanUseSkill_AI(ai)) return false;
            // Shield, invisibility, stone wall and invincible are cast by the AI only when an
            // active enemy with Speed at or below zero has the protected agent as its target;
            // other buffer types pass once the base check succeeds.
            if (bfType == GameBuffer.BF_TYPE.BF_TYPE_SHIELD || bfType == GameBuffer.BF_TYPE.BF_TYPE_INVISIBILITY
                || bfType == GameBuffer.BF_TYPE.BF_TYPE_STONE_WALL || bfType == GameBuffer.BF_TYPE.BF_TYPE_INVINCIBLE)
            {
                // The protected agent is the caster's target for SKU_TARGET skills and the caster
                // itself otherwise.
                Agent target = UseType == SKL_USE_TYPE.SKU_TARGET ? owner.GetTarget() : owner;
                if (target == null) return false;
                for (int j = 0; j < owner.game.CurAgentList.Count; j++)
                {
                    Agent enemy = owner.game.CurAgentList[j];
                    if (enemy.teamID != target.teamID && enemy.IsActive() && enemy.Speed <= 0 && enemy.GetTarget() == target)
                        return true;
                }
                return false;
            }
            return true;
        }
    }
}
