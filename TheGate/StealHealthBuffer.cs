/*
 * Applies a HealthChange to the owner, with the owner as its own source, scaled from each damage
 * value passed to TriggerBuffer at the percent set from Param1.
 */
using System;
using UnityEngine;

// 攻克回血Buffer
namespace TheGate
{
    public class StealHealthBuffer : GameBuffer
    {
        public float StealPercent;
        public StealHealthBuffer()
            : base()
        {

        }

        public void TriggerBuffer(float _damage)
        {
            // Abs makes the amount non-negative: damage -80 at 0.25 gives 20.
            int add = (int)Math.Abs(_damage * StealPercent);
            owner.HealthChange(add, owner, owner.element, Agent.AG_HURT_TYPE.AG_HURT_BUFFER);
        }

        public override void SetBufferBaseParams(float Param1, float Param2, float _TimeParam)
        {
            StealPercent = Param1;
        }
    }
}
