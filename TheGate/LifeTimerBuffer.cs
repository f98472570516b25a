/*
 * Stores a health amount from Param1 and a time from _TimeParam, and when the buffer ends applies
 * one HealthChange of that amount to the owner, credited to the caster, with hurt type
 * AG_HURT_TRUTHDAMAGE.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

namespace TheGate
{
    public class LifeTimerBuffer : GameBuffer
    {
        private float totaltime;
        private float totalhealth;

        public LifeTimerBuffer():base()
        {

        }

        public override void SetBufferBaseParams(float Param1, float Param2, float _TimeParam)
        {
            totalhealth = Param1;
            totaltime = _TimeParam;
        }

        public override void DurationUpdate()
        {
            int recover = (int)(totalhealth * owner.game.deltaTime / totaltime);
            base.DurationUpdate();
        }

        public override void BufferEnd()
        {
            base.BufferEnd();
            // The float is truncated, so a stored 99.9 is applied as 99.
            owner.HealthChange((int)totalhealth, BufferCaster, MainGame.EMT_TYPE.EMT_NORMAL, Agent.AG_HURT_TYPE.AG_HURT_TRUTHDAMAGE);
        }
    }

}
