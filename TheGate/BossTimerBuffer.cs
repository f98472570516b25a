/*
 * Every enhanceTime seconds of game time, adds addbound to the owner's physical and magic damage
 * bonuses. Nothing in this class removes them, so the bonuses keep stacking while the buffer
 * updates.
 */
using Foundation;
using UnityEngine;

namespace TheGate
{
    public class BossTimerBuffer : GameBuffer
    {
        private float curTime = 0f;
        private float enhanceTime = 30f;
        private float addbound = 1f;


        public BossTimerBuffer()
        {

        }



        override public void SetBufferBaseParams(float Param1, float Param2, float _TimeParam)
        {
            enhanceTime = Param1;
            addbound = Param2;
        }

        override public void ForeverUpdate()
        {
            base.ForeverUpdate();

            curTime += owner.game.deltaTime;

            // The test is strict, so the bonus waits until curTime passes enhanceTime, and at most
            // one bonus is added per frame.
            if(curTime>enhanceTime)
            {
                // Subtracting instead of zeroing keeps the overshoot: with enhanceTime 30 and
                // curTime 30.02, the next period starts at 0.02.
                curTime -= enhanceTime;
                owner.PhyDamgeBound += addbound;
                owner.MagDamgeBound += addbound;
            }
        }

    }
}
