/*
 * Wind element item built like EPEarth: Init caches Param1 and Time, and UseItem gives each active
 * player or ally agent a wind-attack buffer.
 */
namespace TheGate
{
	public class EPWind : GameItem
	{
		float addBound;
		float time;

		public EPWind(GameItemManager _manager)
		{
			manager = _manager;
			skillID = 114101;
		}

		public override void Init()
		{
			base.Init();
			addBound = DataManager.Instance.SkillData[skillID].Param1;
			time = DataManager.Instance.SkillData[skillID].Time;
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
						GameBuffer buff = GameBuffer.AddBufferToAgent(ag, GameBuffer.BF_TYPE.BF_TYPE_EMT_POW_WIND_ATK, null, addBound, 0, time);
						if (buff != null)
						{
							buff.HaveDuration = true;
							// Adds the same extra 0.1 seconds to the lifetime as EPEarth does.
							buff.durationTime = time + 0.1f;
						}
					}
				}
			}
		}
	}
}
