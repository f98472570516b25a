/*
 * Puts the owner into a powered-up state. An optional static callback scales its model up in
 * BufferInit and back down in BufferEnd, and any exception from the callback is logged rather than
 * passed on. SetBufferBaseParams gives the buffer a duration and also adds an all-damage aura to
 * the owner for the same time.
 */
using System;
using Foundation;
using UnityEngine;

namespace TheGate
{
	public class BeGodBuffer : GameBuffer
	{
        //放大模型
        public delegate void ScaleModelForBeGodBuffDelegate(Agent _ag, bool _scaleup);
        /// <summary>
        /// Shared by every instance; while it is null, no model scaling happens.
        /// </summary>
        public static ScaleModelForBeGodBuffDelegate ScaleModelForBeGodBuff;
        private float m_damageadjust;

		public BeGodBuffer()
		{
		}

        override public void BufferInit(Agent _owner)
        {
            base.BufferInit(_owner);
            if (ScaleModelForBeGodBuff != null)
            {
                try { ScaleModelForBeGodBuff(owner, true); }
                catch (Exception e) { Log.LogException(e); }
            }
        }

        override public void BufferEnd()
        {
            base.BufferEnd();
            if (ScaleModelForBeGodBuff != null)
            {
                try { ScaleModelForBeGodBuff(owner, false); }
                catch (Exception e) { Log.LogException(e); }
            }
        }

        override public void SetBufferBaseParams(float Param1, float Param2, float _TimeParam)
        {
            //when buff start, get the damage boost of it
            m_damageadjust = Param1 - 1.0f;
            durationTime = _TimeParam;
            HaveDuration = true;
            // Param1 acts as a multiplier, so 1.5 gives an aura bonus of 0.5; the owner is both
            // the target and the caster of the aura.
            GameBuffer gamebuffer = GameBuffer.AddBufferToAgent(this.owner, BF_TYPE.BF_TYPE_ATT_ALL_DAMAGE_AURA, owner, m_damageadjust, 0, durationTime);
            if (gamebuffer != null)
            {
                // The duration is copied onto the returned aura so that it expires with this
                // buffer; a null return skips this step.
                gamebuffer.HaveDuration = true;
                gamebuffer.durationTime = durationTime;
            }
        }
	}
}
