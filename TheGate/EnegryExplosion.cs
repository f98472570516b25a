/*
 * While its duration runs, periodically damages every active enemy within damageRange of the
 * owner's center. The first hit comes after the initial one-second timer and later hits come about
 * every half second. The damage is damagePrecent times the owner's action value.
 */
using Foundation;
using UnityEngine;

namespace TheGate
{
        internal class EnegryExplosion : GameBuffer
    {
        private float damagePrecent = 1f;
        private float damageRange = 1f;
        //timer用来确定Dps掉血时间
        private float timer = 1f;
        public EnegryExplosion()
        {
        }

        override public void SetBufferBaseParams(float Param1, float Param2, float _TimeParam)
        {
            durationTime = _TimeParam;
            damagePrecent = Param1;
            damageRange = Param2;
            HaveDuration = true;
        }
		
		override public void DurationUpdate()
		{
			base.DurationUpdate();
            // The frame that deals damage does not subtract deltaTime, so each period is 0.5
            // seconds plus that frame.
            if (timer > 0)
                timer -= owner.game.deltaTime;
            else
            {
                for (int i = 0; i < owner.game.CurAgentList.Count; ++i)
                {
                    Agent temp = owner.game.CurAgentList[i];
                    if (temp.IsActive() && temp != owner && temp.teamID != owner.teamID)
                    {
                        // Compares squared distances to avoid a square root: a range of 3 hits
                        // targets within a squared distance of 9.
                        if ((temp.GetCenterPosition() - owner.GetCenterPosition()).LengthSquared() <= damageRange * damageRange)
                        {
                            // The damage is truncated: damagePrecent 1.2 with ActionValue 50 gives
                            // -60.
                            temp.HealthChange(-(int)((damagePrecent*owner.myAction.ActionValue)),owner,owner.element, Agent.AG_HURT_TYPE.AG_HURT_SKILL);
                        }
                    }
                }
                //多久造成一次伤害
                timer = 0.5f;
            }

		}
		
	}
}
