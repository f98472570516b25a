/*
 * Stores Param1 as DamageBackPercent for other code to read; this class applies nothing itself and
 * ignores Param2 and the time parameter.
 */
using Foundation;
using UnityEngine;

namespace TheGate
{
    public class DamageBackBuffer : GameBuffer
    {
        public float DamageBackPercent;
        public DamageBackBuffer()
        {
        }

        override public void SetBufferBaseParams(float Param1, float Param2, float _TimeParam)
        {
            DamageBackPercent = Param1;
        }

    }

 

}
