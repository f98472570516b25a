/*
 * A timed damage zone: once a second while alive, it damages each enemy overlapping it and briefly
 * freezes them if it is a water trap. It uses two owners: m_owner from SetOwner decides the team
 * and whether the zone ticks at all, while the GObject owner supplies the damage value and is
 * credited as the source.
 */
using System;

namespace TheGate
{
	public class TouchDamageOnlyTrap : GObject
	{
		float m_damagepercent;
		float m_currenttimer;
		MainGame.EMT_TYPE m_elementtype;
		Agent m_owner;

		public TouchDamageOnlyTrap(MainGame _game)
		{
			game = _game;
		}

		public override void DurationUpdate()
		{
			base.DurationUpdate();
			// Without SetOwner the trap never ticks and only times out.
			if (m_owner != null)
			{
				m_currenttimer += game.deltaTime;
				// The accumulator resets to 0, dropping the remainder: at deltaTime 0.3 it reads
				// 0.3, 0.6, 0.9, 1.2 and ticks on the fourth frame, so ticks come about 1.2
				// seconds apart.
				if (m_currenttimer >= 1.0f)
				{
					m_currenttimer = 0;
					for (int i = 0; i < owner.game.CurAgentList.Count; i++)
					{
						Agent ag = owner.game.CurAgentList[i];
						// Agents in the BORN state are skipped.
						if (ag.IsActive() && ag.teamID != m_owner.teamID && ag.state != Agent.AG_STATES.STATE_BORN)
						{
							float distSq = (ag.Position - position).LengthSquared();
							if (distSq < (radius + ag.radius) * (radius + ag.radius))
							{
								// Damage is the negated magnitude of the owner's action value at
								// m_damagepercent, so it always lowers health whatever sign
								// GetActionValue returns.
								ag.HealthChange(-Math.Abs(owner.myAction.GetActionValue(MainGame.EMT_TYPE.EMT_NORMAL, m_damagepercent)), owner, m_elementtype, Agent.AG_HURT_TYPE.AG_HURT_ELEBUFFER);
                                if (m_elementtype == MainGame.EMT_TYPE.EMT_WATER)
                                {
                                    // A water trap adds a 0.5-second freeze on each tick.
                                    GameBuffer dizzyBuff = GameBuffer.AddBufferToAgent(ag, GameBuffer.BF_TYPE.BF_TYPE_DIZZY_FREEZE, owner, 0, 0, 0.5f);
                                    if (dizzyBuff != null)
                                    {
                                        dizzyBuff.HaveDuration = true;
                                    }
                                }
							}
						}
					}
				}
			}
		}

		public void InitDamageTrap(float _Param01, float _duration, int _eletype)
		{
			m_damagepercent = _Param01;
			HaveDuration = true;
			durationTime = _duration;
			m_currenttimer = 0;
			// The int is cast to EMT_TYPE without a range check.
			m_elementtype = (MainGame.EMT_TYPE)_eletype;
		}

		public void SetOwner(Agent _owner)
		{
			m_owner = _owner;
		}
	}
}
