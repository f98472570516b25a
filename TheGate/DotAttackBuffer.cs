/*
 * When the owner deals damage (negative delta), rolls against triggerChance and, on success, puts
 * a damage-over-time HPChangeBuffer on the target. The DOT type and one of its parameters are
 * picked from this buffer's own type.
 */
using Foundation;
using UnityEngine;

namespace TheGate
{
	public class DotAttackBuffer : GameBuffer
	{
        private float triggerChance;
        private float DotDamagePrecent;
        private float DotTime;
        public DotAttackBuffer()
		{
		}
		
		override public void SetBufferBaseParams(float Param1, float Param2, float _TimeParam)
		{
            triggerChance = Param1;
            DotDamagePrecent = Param2;
            DotTime = _TimeParam;
        }

        public void JudgmentTrigger(Agent target, int delta)
        {
            //不能依据敌人的状态判定 只能是我打中了他，他状态改变后 判断我的状态
            //触发概率赋值
            if (owner.game.rand.value() < triggerChance && delta < 0)
            {
                // The offset of this buffer's type from BF_TYPE_LUCKY_WATER_SKILL selects the DOT
                // type at the same offset from BF_TYPE_WATER_DOT and is passed as 1 + a.
                int a = (int)type - (int)BF_TYPE.BF_TYPE_LUCKY_WATER_SKILL;
                // The per-tick value is a fifth of the scaled hit: delta -100 with
                // DotDamagePrecent 0.5 gives -10.
                HPChangeBuffer temp = (HPChangeBuffer)GameBuffer.AddBufferToAgent(target, BF_TYPE.BF_TYPE_WATER_DOT +a , owner, (float)delta * DotDamagePrecent * 0.2f, 1 + a, DotTime * 0.199f);
                if (temp != null)
                {
                    // Sets the duration on the returned DOT to the full DotTime; a null return
                    // skips this step.
                    temp.HaveDuration = true;
                    temp.durationTime = DotTime;
                }
            }
        }
    }
}
