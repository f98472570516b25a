/*
 * Earth element item: Init caches Param1 and Time from the skill table, and UseItem gives each
 * active player or ally agent an earth-defense buffer for that long.
 */
namespace TheGate
{
	public class EPEarth : GameItem
	{
		float addBound;
		float timeDuration;

		public EPEarth(GameItemManager _manager)
		{
			manager = _manager;
			skillID = 114201;
		}

		public override void Init()
		{
			base.Init();
			// Init must run before UseItem, since UseItem reads only these cached values.
			addBound = DataManager.Instance.SkillData[skillID].Param1;
			timeDuration = DataManager.Instance.SkillData[skillID].Time;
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
						GameBuffer buff = GameBuffer.AddBufferToAgent(ag, GameBuffer.BF_TYPE.BF_TYPE_EMT_POW_EARTH_DEF, null, addBound, 0, timeDuration);
						if (buff != null)
						{
							buff.HaveDuration = true;
							// Lifetime is Time plus 0.1 seconds: Time 5 gives 5.1.
							buff.durationTime = timeDuration + 0.1f;
						}
					}
				}
			}
		}
	}
}
