/*
 * Heals every active member of the owner's team, the owner included, by a fraction of each one's
 * own max health.
 */
namespace TheGate
{
	/// <summary>
	/// 类似于 江东刘备 加血百分比
	/// </summary>
	public class HealthAllSkill : GameSkill
	{
		private float HealthBound;//治疗百分比
		public HealthAllSkill()
		{
		}

		public override void SkillInit(Agent _owner, int _SubType, float _Param1, float _Param2, float Time)
		{
			base.SkillInit(_owner, _SubType, _Param1, _Param2, Time);
			HealthBound = _Param1;
		}
		public override bool CanUseSkill_AI(AIModule ai)
		{
			if (!base.CanUseSkill_AI(ai))
				return false;
			
			//筛选有需要治疗的队友
			for (int i = 0; i < owner.game.CurAgentList.Count; i++)
			{
				Agent item = owner.game.CurAgentList[i];				
				// The AI uses the skill only when at least one active teammate is below max
				// health.
				if (item.teamID == owner.teamID && item.IsActive() && item.health < item.maxHealth)
				{
					return true;
				}
			}
			
			return false;
		}
		public override void TriggerSkill()
		{			
			if (owner == null || !owner.IsActive())
			{
				return;
			}
			base.TriggerSkill();
			
			//寻找所有友军
			for (int i = 0; i < owner.game.CurAgentList.Count; i++)
			{
				Agent item = owner.game.CurAgentList[i];
				
				if (item.teamID == owner.teamID && item.IsActive())
				{
					// The amount is truncated to int: maxHealth 1000 with HealthBound 0.25 heals
					// 250.
					item.HealthChange((int)(item.maxHealth * HealthBound), owner, owner.element, Agent.AG_HURT_TYPE.AG_HURT_SKILL);

					
				}
			}
			
		}
	}
}
