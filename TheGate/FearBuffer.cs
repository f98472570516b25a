/*
 * Locks the owner in the do-nothing state when the buffer has a positive duration. When the buffer
 * ends, it returns the owner to idle if the owner is still active; this behaves the same as the
 * dizzy buffer.
 */
using Foundation;
using UnityEngine;

namespace TheGate
{
	internal class FearBuffer : GameBuffer
	{
		public FearBuffer()
		{
		}

        override public void SetBufferBaseParams(float Param1, float Param2, float _TimeParam)
        {
            durationTime = _TimeParam;

            // A zero or negative duration leaves the owner's state alone, though HaveDuration is
            // still set.
            if (durationTime > 0)
            {
                owner.SetState(Agent.AG_STATES.STATE_DONOTHING);
            }
            HaveDuration = true;
		}


        override public void BufferEnd()
        {
            base.BufferEnd();

            if (owner.IsActive())
            {
                owner.SetState(Agent.AG_STATES.STATE_IDLE);
            }
        }
	}

}
