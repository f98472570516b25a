/*
 * Swaps health fractions between the owner and an active teammate other than itself, applying each
 * change as true damage.
 */
namespace TheGate
{
	/// <summary>
	/// 与目标的血量对换
	/// </summary>
	public class SwitchHealthSkill : GameSkill
	{
		public SwitchHealthSkill()
		{
		}

		public override void SkillInit(Agent _owner, int _SubType, float _Param1, float _Param2, float Time)
		{
			base.SkillInit(_owner, _SubType, _Param1, _Param2, Time);
		}
		public override bool CanUseSkill_AI(AIModule ai)
		{
			if (!base.CanUseSkill_AI(ai))
				return false;
			
			return true;
		}
		
		public override void TriggerSkill()
		{			
			base.TriggerSkill();
			
			//必须存在 且 不会自己对自己使用
			if (target != null && target.IsActive() && owner.IsActive() && target != owner && target.teamID == owner.teamID)
			{
				// Both ratios are taken before either change. Target 300/1000 and owner 800/2000
				// give the target +100 (400/1000) and the owner -200 (600/2000).
				float u = (float)target.health / (float)target.maxHealth;
				float v = (float)owner.health / (float)owner.maxHealth;
				int value = (int)(v * target.maxHealth - target.health);
				target.HealthChange(value, owner, MainGame.EMT_TYPE.EMT_NORMAL, Agent.AG_HURT_TYPE.AG_HURT_TRUTHDAMAGE);
				
				value = (int)(u * owner.maxHealth - owner.health);
				owner.HealthChange(value, owner, MainGame.EMT_TYPE.EMT_NORMAL, Agent.AG_HURT_TYPE.AG_HURT_TRUTHDAMAGE);
			}
		}
	}
}
