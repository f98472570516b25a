/*
 * Revive item: UseItem restores each player or ally agent at zero health or below that is not a
 * summon, then clears the game's end flag.
 */
namespace TheGate
{
	public class ReviveItem : GameItem
	{
		public ReviveItem(GameItemManager _manager)
		{
			manager = _manager;
			skillID = 114401;
		}

		public override void Init()
		{
			base.Init();
		}

		public override void UseItem()
		{
			base.UseItem();
			for (int i = 0; i < manager.game.CurAgentList.Count; i++)
			{
				Agent ag = manager.game.CurAgentList[i];
				if (ag.isPlayerAgent || ag.isAlllieAgent)
				{
					if ((ag.health <= 0) && !ag.isSummonAgent)
					{
						// Adds maxHealth truncated to int, then sets the idle state and
						// re-initializes skills.
						ag.HealthChange((int)ag.maxHealth, null, MainGame.EMT_TYPE.EMT_NORMAL, Agent.AG_HURT_TYPE.AG_HURT_NATURAL);
						ag.SetState(Agent.AG_STATES.STATE_IDLE);
						ag.InitSkills();
					}
				}
			}
			manager.game.GameEnd = false;
		}
	}
}
