/*
 * A timed totem that heals its team: every m_attackinterval seconds, each active agent on m_teamid
 * gets m_healcount, with the owner as the source.
 */
namespace TheGate
{
	public class WaterTotem : GObject
	{
		int m_healcount;
		float m_attackinterval;
		float m_currentattacktime;
		int m_teamid;

		public WaterTotem(MainGame _game)
		{
			game = _game;
		}

		public override void DurationUpdate()
		{
			base.DurationUpdate();
			m_currentattacktime -= game.deltaTime;
			if (m_currentattacktime <= 0)
			{
				// The countdown resets even when no agent is healed.
				m_currentattacktime = m_attackinterval;
				for (int i = 0; i < game.CurAgentList.Count; i++)
				{
					if (game.CurAgentList[i].IsActive() && game.CurAgentList[i].teamID == m_teamid)
					{
						game.CurAgentList[i].HealthChange(m_healcount, owner, owner.element, Agent.AG_HURT_TYPE.AG_HURT_WEAPON);
					}
				}
			}
		}

		public void InitWaterTotem(float _healcount, float _attackinterval, int _teamid)
		{
			// The heal is truncated, so 12.9 becomes 12; the first heal comes one interval after
			// init.
			m_healcount = (int)_healcount;
			m_attackinterval = _attackinterval;
			m_currentattacktime = m_attackinterval;
			m_teamid = _teamid;
		}
	}
}
