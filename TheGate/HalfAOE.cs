/*
 * A frontal cone attack. UseSkill fixes an origin one owner radius ahead of the owner, and
 * TriggerSkill damages enemies within Range of that origin and inside a 90-degree cone around the
 * facing direction.
 */
using System;
using UnityEngine;
namespace TheGate
{
	public class HalfAOE : GameSkill
	{
		private float timeParam;
		private float DamagePrecent;//伤害系数
		private float Range;//作用角度

		public HalfAOE()
		{
		}

		public override void SkillInit(Agent _owner, int _SubType, float _Param1, float _Param2, float Time)
		{
			base.SkillInit(_owner, _SubType, _Param1, _Param2, Time);
			// Param1 is stored reduced by 1, so 1.5 reaches GetActionValue as 0.5.
			DamagePrecent = _Param1 - 1;
			Range = _Param2;
			this.timeParam = Time;
		}
		
		public override bool UseSkill()
		{
			if (base.UseSkill())
			{
				targetPosition = owner.Position + owner.direction * owner.radius;	
				
				return true;
			}
			return false;
		}
		
		public override void TriggerSkill()
		{			
			if (owner == null)
			{
				return;
			}
			base.TriggerSkill();
			
			for (int i = 0; i < owner.game.CurAgentList.Count; i++)
			{
				Agent item = owner.game.CurAgentList[i];
				
				//造成伤害
				if (item.teamID != owner.teamID && item.IsActive())
				{
					b2Vec2 normal2 = item.GetCenterPosition() - targetPosition;
					
					float dist = normal2.Normalize();
					// Range is compared as a distance measured to the enemy's edge. The dot
					// product with the normalized offset must exceed cos 45°, about 0.707. An
					// enemy centered exactly on the origin normalizes to zero length and fails
					// this test.
					if (dist - item.radius <= Range && normal2.x * owner.direction.x + normal2.y * owner.direction.y  > Math.Cos(Mathf.PI / 4))
					{
						// Damage stays 0 when the owner has no action, but the hit is still
						// applied and reported.
						int damage = 0;
						if (owner.myAction != null)
							damage = owner.myAction.GetActionValue(elementType, DamagePrecent);
							
						item.HealthChange(damage, owner, elementType, Agent.AG_HURT_TYPE.AG_HURT_WEAPON);
						owner.HitTargetCallBack(item, damage);
						
					}
				}
			}
		}
		
		public override bool CanUseSkill_AI(AIModule ai)
		{
			if (!base.CanUseSkill_AI(ai))
				return false;
			
			if (UseType == SKL_USE_TYPE.SKU_NORMAL || UseType == SKL_USE_TYPE.SKU_TARGET)
			{
				Agent target = owner.GetTarget();
				if (target != null)
				{
					b2Vec2 targetpos = owner.Position + owner.direction * owner.radius;
					
					// Comparing squared lengths avoids a square root. This AI check uses the
					// target's position with no radius term.
					if ((targetpos - target.Position).LengthSquared() < Range * Range)
						return true;
				}
				return false;
			}
			
			return true;
		}
	}
}
