/*
 * Base spawn behaviour for an agent. BornInit binds the owner and works out a clamped born
 * position, BornStart and BornUpdate are per-subclass phases, and BornEnd finishes spawning.
 * BornEnd is meant to be called on every update once a subclass's phase is over. While provoke
 * time remains, it fires the static hook with state 1 on the first call only and counts
 * provokeTime down by deltaTime; once that reaches 0, it moves the agent to idle.
 */
using System;

namespace TheGate
{
    public class Born
    {
        public enum BN_TYPE
        {
            BN_NULL,
            BN_WALK,
            BN_TELEPORT,
            BN_ANIM
        }

        public delegate void TriggerAnimDelegate(Agent ag, int state);

        public float timer;
        protected b2Vec2 bornPosition = b2Vec2.zero;
        protected Agent agentBody;
        protected float provokeTime;
        protected bool triggerProvoke = false;

        public static TriggerAnimDelegate BornAnimCall;

        public b2Vec2 GetBornPosition()
        {
            return bornPosition;
        }

        public float GetProvokeTime()
        {
            return provokeTime;
        }

        public virtual b2Vec2 InitBornPosition(b2Vec2 _agentPosition)
        {
            // Keeps the spawn 1.5 units inside each map edge. Bosses get 12 on the left and right
            // and 6 at the top, while the bottom margin stays 1.5 for every agent. With
            // mapHalfWidth 20, a boss at x 15 is pulled back to 8.
            float num = 1.5f;
            float num2 = 1.5f;
            if (this.agentBody.isBoss())
            {
                num = 12f;
                num2 = 6f;
            }
            b2Vec2 result = _agentPosition;
            if (result.x > (float)this.agentBody.game.mapHalfWidth - num)
            {
                result.x = (float)this.agentBody.game.mapHalfWidth - num;
            }
            else
            {
                if (result.x < -(float)this.agentBody.game.mapHalfWidth + num)
                {
                    result.x = -(float)this.agentBody.game.mapHalfWidth + num;
                }
            }
            if (result.y > (float)this.agentBody.game.mapHalfHeight - num2)
            {
                result.y = (float)this.agentBody.game.mapHalfHeight - num2;
            }
            else
            {
                if (result.y < -(float)this.agentBody.game.mapHalfHeight + 1.5f)
                {
                    result.y = -(float)this.agentBody.game.mapHalfHeight + 1.5f;
                }
            }
            return result;
        }
        public virtual void BornInit(Agent _owner)
        {
            this.agentBody = _owner;
            this.bornPosition = this.InitBornPosition(_owner.GetCenterPosition());
        }
        public virtual void BornStart()
        {
        }
        public virtual void BornUpdate()
        {
        }

        public virtual void InitProvoke(float _provokeTime)
        {
            provokeTime = _provokeTime;
            // Only a positive provoke time arms the one-time state 1 hook call in BornEnd.
            triggerProvoke = provokeTime > 0;
        }

        public virtual void BornEnd()
        {
            if (provokeTime <= 0f)
            {
                this.agentBody.SetState(Agent.AG_STATES.STATE_IDLE);
                return;
            }
            if (triggerProvoke)
            {
                if (Born.BornAnimCall != null)
                {
                    try
                    {
                        Born.BornAnimCall(this.agentBody, 1);
                    }
                    catch (Exception oe)
                    {
                        Log.LogException(oe);
                    }
                }
                triggerProvoke = false;
            }
            provokeTime -= this.agentBody.game.deltaTime;
        }
    }
}
