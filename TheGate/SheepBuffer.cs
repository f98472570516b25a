/*
 * Disables the owner for its duration: it is set to do nothing, marked sackless and dropped from
 * the animosity of every AI agent on other teams, while a HealthChange of 200 is applied about
 * once per second. BufferEnd undoes these, returning a living owner to idle and resetting those
 * agents' animosity toward it to zero.
 */
using UnityEngine;

namespace TheGate
{
    class SheepBuffer : GameBuffer
    {
        private float curTime;

        public SheepBuffer() : base() { }

        public override void DurationUpdate()
        {
            base.DurationUpdate();

            // curTime starts at 0, so the first update applies the change at once, and it repeats
            // each time the 1-second countdown runs out.
            if (curTime > 0)
            {
                curTime -= owner.game.deltaTime;
            }
            else
            {
                curTime = 1.0f;
                owner.HealthChange(200, BufferCaster, owner.element, Agent.AG_HURT_TYPE.AG_HURT_BUFFER);
            }
        }

        public override void SetBufferBaseParams(float Param1, float Param2, float _TimeParam)
        {
            durationTime = _TimeParam;
            
            HaveDuration = true;

            //cc the agent
            if (durationTime > 0)
            {
                owner.SetState(Agent.AG_STATES.STATE_DONOTHING);
            }

            //set agent to be sackless and not attackable by any other agents
            owner.sackless = true;

            for (int i = 0; i < owner.game.CurAgentList.Count; i++)
            {
                Agent agent = owner.game.CurAgentList[i];
                if (agent.teamID != owner.teamID && agent.aiModule != null)
                {
                    agent.aiModule.RemoveAnimosity(owner);
                }
            }
        }

        public override void BufferEnd()
        {
            base.BufferEnd();
            
            //reset those agents
            owner.sackless = false;

            // Only an active owner is sent back to idle, so an inactive one keeps its state.
            if (owner.IsActive())
            {
                owner.SetState(Agent.AG_STATES.STATE_IDLE);
            }

            for (int i = 0; i < owner.game.CurAgentList.Count; i++)
            {
                Agent agent = owner.game.CurAgentList[i];
                if (agent.teamID != owner.teamID && agent.aiModule != null)
                {
                    agent.aiModule.ChangeAnimosity(owner, 0);
                }
            }
        }
    }
}
