/*
 * Keeps a buffer applied to every active agent of one side for as long as the caster is active,
 * once the skill has been used. UseSkill latches an enabled flag. From then on each Update walks
 * the game's agent list and reapplies the configured buffer type with the parameters captured in
 * SkillInit.
 */
using UnityEngine;

namespace TheGate
{
    public class Aura : GameSkill
    {

        /// <summary>
        /// Param1, Param2 and the time parameter from SkillInit, passed unchanged to
        /// AddBufferToAgent.
        /// </summary>
        float[] aura_params = new float[3];
        public GameBuffer.BF_TYPE bufferType;
        /// <summary>
        /// Set by the first successful UseSkill; nothing here clears it, so later UseSkill calls
        /// return false.
        /// </summary>
        bool enabled;

        public Aura()
        {
            aura_params[0] = 0;
            aura_params[1] = 0;
            aura_params[2] = 0;
        }

        public override void SkillInit(TheGate.Agent _owner, int _SubType, float _Param1, float _Param2, float _TimeParam)
        {
            base.SkillInit(_owner, _SubType, _Param1, _Param2, _TimeParam);

            aura_params[0] = _Param1;
            aura_params[1] = _Param2;
            aura_params[2] = _TimeParam;
            bufferType = (GameBuffer.BF_TYPE)_SubType;
        }

        public override bool UseSkill()
        {
            if (enabled) return false;

            if (base.UseSkill())
            {
                enabled = true;
                return true;
            }
            return false;
        }

        public override void Update()
        {
            if (owner == null) return;
            
            base.Update();
            if (enabled && owner.IsActive())
            {
                for (int a = 0; a < owner.game.CurAgentList.Count; a++)
                {
                    Agent agent = owner.game.CurAgentList[a];
                    // With DeSkill set the aura targets agents of other teams; otherwise it
                    // targets the caster's own team, including the caster.
                    if ((DeSkill && agent.teamID != owner.teamID) || (!DeSkill && agent.teamID == owner.teamID))
                    {
                        if (agent.IsActive())
                        {
                            GameBuffer buffer = GameBuffer.GetBufferFromAgent(agent, bufferType);
                            // The buffer is reapplied when it is absent, no longer working, or of
                            // a lower level than this aura, so the higher level wins and an
                            // equal-level buffer is not re-added every frame.
                            if (buffer == null || !buffer.IsWork || level > buffer.level)
                            {
                                buffer = GameBuffer.AddBufferToAgent(agent, bufferType, owner, aura_params[0], aura_params[1], aura_params[2]);
                                if (buffer != null)
                                    buffer.level = level;
                            }
                        }
                    }
                }
            }
        }
    }
}
