/*
 * Holds two multipliers, MakeDamageBound and TakeDamageBound, which stay at 1.0 until
 * SetBufferBaseParams copies them from Param1 and Param2, along with a lifetime.
 */
using UnityEngine;

namespace TheGate
{
	public class AdjustElementEffectBuffer : GameBuffer
	{
        public float MakeDamageBound = 1.0f;
        public float TakeDamageBound = 1.0f;

        public AdjustElementEffectBuffer()
        {

        }

        public override void SetBufferBaseParams(float Param1, float Param2, float _TimeParam)
        {
            MakeDamageBound = Param1;
            TakeDamageBound = Param2;
            durationTime = _TimeParam;
        }
	}
}
