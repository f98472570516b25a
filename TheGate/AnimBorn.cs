/*
 * Spawn behaviour that places the agent directly at its born position, fires the born hook with
 * state 0, and waits animTime seconds before handing off to BornEnd. Once the timer runs out,
 * BornEnd is called on every update, which is how the provoke phase in Born counts down.
 */
using System;

namespace TheGate
{
    public class AnimBorn : Born
    {
        protected float animTime = 1f;

        public AnimBorn(float _animTime, float _provokeTime)
        {
            animTime = _animTime;
            InitProvoke(_provokeTime);
        }

        public float GetAnimTime()
        {
            return animTime;
        }

        public override b2Vec2 InitBornPosition(b2Vec2 _agentPosition)
        {
            // The passed position is not used. The agent's own center is the starting point; it is
            // replaced by a random map position if it lies outside the map, then clamped by the
            // base margins.
            b2Vec2 b2Vec = this.agentBody.GetCenterPosition();
            if (b2Vec.x > (float)this.agentBody.game.mapHalfWidth || b2Vec.x < -(float)this.agentBody.game.mapHalfWidth || b2Vec.y > (float)this.agentBody.game.mapHalfHeight || b2Vec.y < -(float)this.agentBody.game.mapHalfHeight)
            {
                b2Vec = this.agentBody.game.GetRandomPosition();
            }
            b2Vec = base.InitBornPosition(b2Vec);
            return b2Vec;
        }

        public override void BornStart()
        {
            base.BornStart();
            this.agentBody.SetPosition(this.bornPosition, true);
            this.timer = this.animTime;
            if (Born.BornAnimCall != null)
            {
                try
                {
                    Born.BornAnimCall(this.agentBody, 0);
                }
                catch (Exception oe)
                {
                    Log.LogException(oe);
                }
            }
        }

        public override void BornUpdate()
        {
            base.BornUpdate();
            if (this.timer > 0f)
            {
                this.timer -= this.agentBody.game.deltaTime;
                return;
            }
            this.BornEnd();
        }
    }
}
