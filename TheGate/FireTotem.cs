/*
 * A timed totem that shoots homing fireballs: every m_attackinterval seconds, DurationUpdate picks
 * one random active agent not on m_teamid and spawns a SpellObject aimed at it from the totem's
 * stored position. The static setSpellObjectNoOwner hook, when set, receives each new fireball.
 */
using System.Collections.Generic;

namespace TheGate
{
	public class FireTotem : GObject
	{
		int m_damage;
		float m_attackinterval;
		float m_currentattacktime;
		int m_teamid;
		b2Vec2 m_position;

		//About Delegate
		public static SetSpellObjectNoOwnerDelegate setSpellObjectNoOwner;

		public FireTotem(MainGame _game)
		{
			game = _game;
		}

		public override void DurationUpdate()
		{
			base.DurationUpdate();
			// The attack countdown runs alongside the lifetime countdown handled in
			// base.DurationUpdate.
			m_currentattacktime -= game.deltaTime;
			if (m_currentattacktime <= 0)
			{
				List<Agent> otherAgents = new List<Agent>();
				for (int i = 0; i < game.CurAgentList.Count; i++)
				{
					if (game.CurAgentList[i].IsActive() && game.CurAgentList[i].teamID != m_teamid)
					{
						otherAgents.Add(game.CurAgentList[i]);
					}
				}
				// With no target the countdown is not reset, so it stays at or below zero and
				// fires on the first frame an enemy appears.
				if (otherAgents.Count > 0)
				{
					m_currentattacktime = m_attackinterval;
					int r = game.rand.Range(0, otherAgents.Count);
					Agent tmpAgent = otherAgents[r];
					// Spawns at m_position from InitFireTotem, not at the GObject position field.
					SpellObject so = (SpellObject)GObject.CreateGameObject(owner, GObject.GO_TYPE.GO_TYPE_FIRETBALL_01, m_position, 0);
					// Uses speed 15 and m_damage, which is already negative, so the hit lowers
					// health.
					so.InitSpell(tmpAgent, 15, m_damage, MainGame.EMT_TYPE.EMT_FIRE);
					so.m_hurttype = Agent.AG_HURT_TYPE.AG_HURT_TRUTHDAMAGE;

                    // A throwing hook is logged and skipped, so the attack still goes ahead.
                    if (setSpellObjectNoOwner != null)
                    {
                        try
                        {
                            setSpellObjectNoOwner(so);
                        }
                        catch (System.Exception e)
                        {
                            Log.LogException(e);
                        }
                    }
				}
			}
		}

		public void InitFireTotem(float _damage, float _attackinterval, int _teamid, b2Vec2 _pos)
		{
			// Stored negated and truncated: 25.7 becomes -25.
			m_damage = (int)(-_damage);
			m_attackinterval = _attackinterval;
			// The first shot comes one full interval after init.
			m_currentattacktime = m_attackinterval;
			m_teamid = _teamid;
			m_position = _pos;
		}

		//About Delegate
		public delegate void SetSpellObjectNoOwnerDelegate(SpellObject _spellObject);
	}
}
