/*
 * Healer behaviour that accepts only teammates as targets, prefers hurt ones when searching, and
 * applies a positive health change instead of damage, using the base attack cycle with a 20-unit
 * range.
 */
using System;
namespace TheGate
{
	public class DoctorAction : Action
	{
		public DoctorAction()
		{
		}
		public override void ActionInit(Agent _owner)
		{
			base.ActionInit(_owner);
			this.AttackRange = 20f;
		}
		public override void OnAction(Agent Target)
		{
			if (Target.teamID == this.agentBody.teamID)
			{
				base.OnAction(Target);
			}
		}
		public override int GetActionValue(MainGame.EMT_TYPE _emtType, float addBound)
		{
			// The value is ActionValue times a random ±2% spread, raised by HealBound and
			// addBound, rounded up, and at least 1. ActionValue 8 with a roll of 1.0 and HealBound
			// 0.25 gives 10.
			float num = this.agentBody.game.rand.Range(0.98f, 1.02f) * (float)this.ActionValue;
			num *= 1f + this.agentBody.HealBound + addBound;
			if (num < 1f)
			{
				return 1;
			}
			return (int)Math.Ceiling((double)num);
		}
		public override void ActionTarget(int delta)
		{
			if (this.target != null && this.target.IsActive() && this.agentBody.IsActive())
			{
				base.ActionTarget(delta);
				this.target.HealthChange(delta, this.agentBody, this.elementType, Agent.AG_HURT_TYPE.AG_HURT_WEAPON);
				this.agentBody.HitTargetCallBack(this.target, delta);
			}
		}
		public override bool FindTargetCondition(Agent testTarget)
		{
			return testTarget.teamID == this.agentBody.teamID && testTarget.health < testTarget.maxHealth && base.FindTargetCondition(testTarget);
		}
		public override void IdleUpdate()
		{
			base.IdleUpdate();
			if (this.agentBody.agentType == Agent.AG_TYPE.AG_TYPE_PLAYER && !this.agentBody.isAI && this.agentBody.game.GameStyle != MainGame.EGameStyle.eGameStyle_Tutorial)
			{
				if (this.NeedChangeTarget())
				{
					this.FoundAndActionNearby(this.AttackRange + this.agentBody.radius);
					return;
				}
				this.OnAction(this.target);
			}
		}
		public override bool NeedChangeTarget()
		{
			// AI healers drop a target once it is back at full health. The base check returns true
			// first when the target is null, so target is never read while null here.
			return base.NeedChangeTarget() || (this.agentBody.isAI && !(this.target.health < this.target.maxHealth));
		}
	}
}
