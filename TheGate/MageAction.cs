/*
 * Ranged attacker with a 20-unit range that attaches skill 99 to its owner at init and delivers
 * each hit through that skill rather than changing the target's health directly. It targets only
 * other teams and drops hidden targets. For a manually controlled player outside the tutorial, it
 * searches for the nearest enemy on each idle update. Damage values are negative and pass through
 * the owner's buffers before the skill fires.
 */
using System;
namespace TheGate
{
	public class MageAction : Action
	{
		private BaseMagic baseMagic;
		public MageAction()
		{
		}
		public override void ActionInit(Agent _owner)
		{
			base.ActionInit(_owner);
			this.AttackRange = 20f;
			// The returned skill is cast to BaseMagic, so skill 99 must be of that type. Its
			// element starts as the owner's and is replaced on each hit.
			this.baseMagic = (BaseMagic)GameSkill.AddSkillToAgent(_owner, 99);
			if (this.baseMagic != null)
			{
				this.baseMagic.elementType = this.agentBody.element;
			}
		}
		public override void OnAction(Agent Target)
		{
			if (Target.teamID != this.agentBody.teamID)
			{
				base.OnAction(Target);
			}
		}
		public override bool FindTargetCondition(Agent testTarget)
		{
			return testTarget.teamID != this.agentBody.teamID && base.FindTargetCondition(testTarget);
		}
		public override void IdleUpdate()
		{
			base.IdleUpdate();
			if (this.agentBody.agentType == Agent.AG_TYPE.AG_TYPE_PLAYER && !this.agentBody.isAI && this.agentBody.game.GameStyle != MainGame.EGameStyle.eGameStyle_Tutorial)
			{
				this.FoundAndActionNearby(this.AttackRange + this.agentBody.radius);
			}
		}
		public override bool NeedChangeTarget()
		{
			return base.NeedChangeTarget() || this.target.hidden;
		}
		public override int GetActionValue(MainGame.EMT_TYPE _emtType, float addBound)
		{
			float num = this.agentBody.game.rand.Range(0.98f, 1.02f) * (float)this.ActionValue;
			// ActionValue times a random ±2% spread, raised by the physical and element bonuses.
			// ActionValue 8 with a roll of 1.0, PhyDamgeBound 0.2 and element bonus 0.1 gives
			// 10.4, which rounds up to 11 and is returned as -11.
			num *= 1f + this.agentBody.PhyDamgeBound + this.agentBody.elementBound[(int)_emtType] + addBound;
			if (num < 1f)
			{
				return 1;
			}
			return -(int)Math.Ceiling((double)num);
		}
		public override void ActionTarget(int delta)
		{
			if (this.target != null && this.target.IsActive() && this.agentBody.IsActive())
			{
				if (this.agentBody.buffers.ContainsKey(GameBuffer.BF_TYPE.BF_TYPE_LESSHPMOREATTACK))
				{
					HPPercentAttackUpBuffer hPPercentAttackUpBuffer = (HPPercentAttackUpBuffer)this.agentBody.buffers[GameBuffer.BF_TYPE.BF_TYPE_LESSHPMOREATTACK];
					// Scales damage by the owner's missing health fraction. At 400 of 1000 health
					// with DamageBound 0.5 the factor is 1.3, and -11 becomes -14 because the int
					// cast truncates toward zero.
					float num = 1f + (float)(this.agentBody.maxHealth - this.agentBody.health) / (float)this.agentBody.maxHealth * hPPercentAttackUpBuffer.DamageBound;
					delta = (int)((float)delta * num);
				}
				if (this.agentBody.buffers.ContainsKey(GameBuffer.BF_TYPE.BF_TYPE_ABOVEHPPERCENTATTACKUP))
				{
					HPPercentAttackUpBuffer hPPercentAttackUpBuffer2 = (HPPercentAttackUpBuffer)this.agentBody.buffers[GameBuffer.BF_TYPE.BF_TYPE_ABOVEHPPERCENTATTACKUP];
					if ((float)((float)this.target.health / (float)this.target.maxHealth) > hPPercentAttackUpBuffer2.PercentThresold)
					{
						delta = (int)((float)delta * hPPercentAttackUpBuffer2.DamageBound);
					}
				}
				if (this.agentBody.buffers.ContainsKey(GameBuffer.BF_TYPE.BF_TYPE_BELOWHPPERCENTATTACKUP))
				{
					HPPercentAttackUpBuffer hPPercentAttackUpBuffer3 = (HPPercentAttackUpBuffer)this.agentBody.buffers[GameBuffer.BF_TYPE.BF_TYPE_BELOWHPPERCENTATTACKUP];
					if ((float)((float)this.target.health / (float)this.target.maxHealth) < hPPercentAttackUpBuffer3.PercentThresold)
					{
						delta = (int)((float)delta * hPPercentAttackUpBuffer3.DamageBound);
					}
				}
				if (this.agentBody.buffers.ContainsKey(GameBuffer.BF_TYPE.BF_TYPE_STEALHEALTH))
				{
					StealHealthBuffer stealHealthBuffer = (StealHealthBuffer)this.agentBody.buffers[GameBuffer.BF_TYPE.BF_TYPE_STEALHEALTH];
					// The steal-health buffer sees the delta after all the multipliers above.
					stealHealthBuffer.TriggerBuffer(delta);
				}
				base.ActionTarget(delta);
				this.baseMagic.Damage = delta;
				this.baseMagic.elementType = this.elementType;
				this.baseMagic.UseSkill(this.target);
				if (this.agentBody.buffers.ContainsKey(GameBuffer.BF_TYPE.BF_TYPE_ATTACKACTIVESKILL))
				{
					SkillAttackBuffer skillAttackBuffer = (SkillAttackBuffer)this.agentBody.buffers[GameBuffer.BF_TYPE.BF_TYPE_ATTACKACTIVESKILL];
					if (skillAttackBuffer.IsWork)
					{
						skillAttackBuffer.TriggerBuff(this.agentBody);
					}
				}
			}
		}
	}
}
