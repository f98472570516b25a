/*
 * Holds an effect that fires when TriggerBuff is called. Depending on DeathBuffType, which comes
 * from Param1, it gives each teammate other than the owner a 10-second all-damage aura, heals the
 * active teammates, or damages the active enemies. Afterwards it calls an optional static effect
 * callback, and any exception from the callback is logged. SetBufferBaseParams marks the buffer as
 * having no duration.
 */
using System;
using Foundation;
using UnityEngine;

namespace TheGate
{
	public class DeathBuffer : GameBuffer
	{
        /// <summary>
        /// E_NONE and E_MAX have no case in TriggerBuff, so for them only the effect callback runs.
        /// </summary>
        public enum EDeathBuffType 
        {
            E_NONE,
            E_AttackUp,
            E_Damage,
            E_Health,
            E_MAX,
        }

        public delegate void PlayDeathEffectDelegate(EDeathBuffType _deathbuffertype, Agent _owner);
        public static PlayDeathEffectDelegate playdeatheffectCallback;

        public EDeathBuffType DeathBuffType;

        public float ParamValue;
		public DeathBuffer()
		{
		}

        public void TriggerBuff()
        {
            switch (DeathBuffType)
            {
                case EDeathBuffType.E_AttackUp:
                    // Unlike the other two branches, this one does not check IsActive, so inactive
                    // teammates also receive the aura.
                    for (int i = 0; i < owner.game.CurAgentList.Count; ++i)
                    {
                        Agent foundtarget = owner.game.CurAgentList[i];
                        if (foundtarget.teamID == owner.teamID && foundtarget!=owner)
                        {
                            //广播这个buff的等级
                            GameBuffer gameBuffer = GameBuffer.AddBufferToAgent(foundtarget, GameBuffer.BF_TYPE.BF_TYPE_ATT_ALL_DAMAGE_AURA, foundtarget, ParamValue, 0, 10);
                            // This only copies this buffer's level onto a returned aura, when that
                            // aura is not working or has a lower level.
                            if (gameBuffer == null || !gameBuffer.IsWork || level > gameBuffer.level)
                            {
                                if (gameBuffer != null)
                                    gameBuffer.level = level;
                            }
                        }
                    }
                    break;
                case EDeathBuffType.E_Health:
                    for (int i = 0; i < owner.game.CurAgentList.Count; ++i)
                    {
                        Agent foundtarget = owner.game.CurAgentList[i];
                        if (foundtarget.teamID == owner.teamID && foundtarget != owner && foundtarget.IsActive())
                        {
                            // The heal is a fraction of the target's max health, truncated:
                            // maxHealth 1000 with ParamValue 0.2 gives +200.
                            foundtarget.HealthChange((int)(foundtarget.maxHealth*ParamValue), owner, owner.element, Agent.AG_HURT_TYPE.AG_HURT_SKILL);
                        }
                    }
                    break;
                case EDeathBuffType.E_Damage:
                    for (int i = 0; i < owner.game.CurAgentList.Count; ++i)
                    {
                        Agent foundtarget = owner.game.CurAgentList[i];
                        if (foundtarget.teamID != owner.teamID && foundtarget != owner && foundtarget.IsActive())
                        {
                            // The damage scales with the owner's action value: ActionValue 50 with
                            // ParamValue 1.5 gives -75 after truncation.
                            foundtarget.HealthChange(-(int)((owner.myAction.ActionValue * ParamValue)), owner, owner.element, Agent.AG_HURT_TYPE.AG_HURT_SKILL);
                        }
                    }
                    break;
            }
            if (playdeatheffectCallback != null)
            {
                try {playdeatheffectCallback(DeathBuffType, owner);}
                catch(Exception e){Log.LogException(e);}
            }
        }

        override public void BufferEnd()
        {
            base.BufferEnd();
        }

        override public void SetBufferBaseParams(float Param1, float Param2, float _TimeParam)
        {
            // Param1 is cast through int, so 2.0 selects E_Damage and any fraction is dropped.
            DeathBuffType = (EDeathBuffType)(int)Param1;
            ParamValue = Param2;
            durationTime = _TimeParam;
            HaveDuration = false;
        }
    }
}
