/*
 * Sets the owner's slience flag as soon as its parameters are applied, with a duration taken from
 * _TimeParam, and clears the flag when the buffer ends.
 */
using UnityEngine;

namespace TheGate
{
    class SlienceBuffer : GameBuffer
    {
        public SlienceBuffer() : base() { }

        public override void SetBufferBaseParams(float Param1, float Param2, float _TimeParam)
        {
            durationTime = _TimeParam;
            owner.slience = true;
            HaveDuration = true;
        }

        public override void BufferEnd()
        {
            base.BufferEnd();
            owner.slience = false;
        }
    }
}
