/*
 * Fire element item: Init fixes a damage total from the allied side, and UseItem puts a one-second
 * fire damage-over-time buffer on each active enemy agent.
 */
namespace TheGate
{
	public class EPFire : GameItem
	{
		int TotalDamageValue;

		public EPFire(GameItemManager _manager)
		{
			manager = _manager;
			skillID = 114001;
		}

		public override void Init()
		{
			base.Init();

			// Sums ActionValue over every player or ally agent in the list at Init time, active or
			// not.
			for (int i = 0; i < manager.game.CurAgentList.Count; i++)
			{
				Agent ag = manager.game.CurAgentList[i];
				if (ag.isPlayerAgent || ag.isAlllieAgent)
				{
					TotalDamageValue += ag.myAction.ActionValue;
				}
			}

			// Scaled, then truncated: action values 100 and 60 with Param1 0.5 give 80.
			TotalDamageValue = (int)(DataManager.Instance.SkillData[skillID].Param1 * TotalDamageValue);
		}

		public override void UseItem()
		{
			base.UseItem();
			for (int i = 0; i < manager.game.CurAgentList.Count; i++)
			{
				Agent ag = manager.game.CurAgentList[i];
				if (!ag.isPlayerAgent && !ag.isAlllieAgent)
				{
					if (ag.IsActive())
					{
						float durationTime = 1;

						// The total is passed negated as the buffer's first parameter, so it acts
						// as damage; the cast requires the returned buffer to be an
						// HPChangeBuffer.
						HPChangeBuffer dotBuf = (HPChangeBuffer)GameBuffer.AddBufferToAgent(ag, GameBuffer.BF_TYPE.BF_TYPE_EMT_POW_FIRE_DOT, null, -TotalDamageValue, 2, durationTime);

						if (dotBuf != null)
						{
							dotBuf.HaveDuration = true;
							dotBuf.durationTime = durationTime;
							dotBuf.elementType = MainGame.EMT_TYPE.EMT_FIRE;
						}

					}
				}
			}
		}
	}
}
