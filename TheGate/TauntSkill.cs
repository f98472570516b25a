/*
 * Taunt skill: when triggered, every active AI agent on another team within Range of the owner
 * gains animosity toward the owner, sized from the owner's max health.
 */
using System;
namespace TheGate
{
	/// <summary>
	/// 嘲讽，给周围的所有敌人提高仇恨
	/// </summary>
	public class TauntSkill : GameSkill
	{
		private float Range;//作用范围

		private int ThreatValue;//仇恨增值

		public TauntSkill()
		{
		}

		public override void SkillInit(Agent _owner, int _SubType, float _Param1, float _Param2, float Time)
		{
			base.SkillInit(_owner, _SubType, _Param1, _Param2, Time);
			// Rounds up, so a maxHealth of 200 and _Param1 of 0.151 give 30.2, which becomes 31.
			ThreatValue = (int)Math.Ceiling(_owner.maxHealth * _Param1);
			Range = _Param2;
		}
		public override void TriggerSkill()
		{			
			if (owner == null || !owner.IsActive())
			{
				return;
			}
			base.TriggerSkill();
			
			for (int i = 0; i < owner.game.CurAgentList.Count; i++)
			{
				Agent item = owner.game.CurAgentList[i];
				
				// Squared distances are compared, so no square root is needed; an agent exactly at
				// Range still counts.
				if (item.teamID != owner.teamID && item.IsActive() && item.isAI && item.aiModule != null
					&& (item.GetCenterPosition() - owner.GetCenterPosition()).LengthSquared() <= Range * Range)
				{
					// The cast truncates the ThreatBound-scaled value toward zero.
					int tempValue = (int)(ThreatValue * owner.ThreatBound);
					item.aiModule.ChangeAnimosity(owner, tempValue);
				}
			}
		}
	}
}
