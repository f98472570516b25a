/*
 * Water element item: Init derives a heal amount from the allied agents' ActionValue, and UseItem
 * heals each active player or ally agent by that amount.
 */
namespace TheGate
{
	public class EPWater : GameItem
	{
		int healthValue;

		public EPWater(GameItemManager _manager)
		{
			manager = _manager;
			skillID = 113901;
		}

		public override void Init()
		{
			base.Init();

			for (int i = 0; i < manager.game.CurAgentList.Count; i++)
			{
				Agent ag = manager.game.CurAgentList[i];
				if (ag.isPlayerAgent || ag.isAlllieAgent)
				{
					healthValue += ag.myAction.ActionValue;
				}
			}

			// Truncated after scaling: a sum of 150 with Param1 0.3 gives 45.
			healthValue = (int)(DataManager.Instance.SkillData[skillID].Param1 * healthValue);
		}

		public override void UseItem()
		{
			base.UseItem();
			for (int i = 0; i < manager.game.CurAgentList.Count; i++)
			{
				Agent ag = manager.game.CurAgentList[i];
				if (ag.isPlayerAgent || ag.isAlllieAgent)
				{
					if (ag.IsActive())
					{
						// The heal has no source agent and uses the water element.
						ag.HealthChange(healthValue, null, MainGame.EMT_TYPE.EMT_WATER, Agent.AG_HURT_TYPE.AG_HURT_SKILL);
					}
				}
			}
		}
	}
}
