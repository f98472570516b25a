/*
 * A trap that fires once: each update it tests overlapping agents, and for the DIZZYTRAP and
 * LAUNCHPAD types ApplyEvent damages and freezes an enemy, then destroys the trap with the Hit
 * style. Without a duration ForeverUpdate runs; with one, DurationUpdate also counts down the
 * lifetime.
 */
using System;

namespace TheGate
{
	public class TouchTrap : GObject
	{
		float Param01;
		float TimeParam;

		/// <summary>
		/// Leaves game null; subclasses such as TouchTrap_KnockDown set it themselves.
		/// </summary>
		public TouchTrap()
		{

		}

        public TouchTrap(MainGame _game)
        {
			game = _game;
        }

		public override void ForeverUpdate ()
		{
			base.ForeverUpdate();

			// Checks every active agent; ApplyEvent does the team and BORN filtering.
			for (int i = 0; i < owner.game.CurAgentList.Count; i++)
			{
				Agent ag = owner.game.CurAgentList[i];
				if (ag.IsActive())
				{
					float distSq = (ag.Position - position).LengthSquared();
					if (distSq < (radius + ag.radius) * (radius + ag.radius))
					{
						ApplyEvent(ag);
					}
				}
			}
		}

        public override void DurationUpdate()
        {
            base.DurationUpdate();

            for (int i = 0; i < owner.game.CurAgentList.Count; i++)
            {
                Agent ag = owner.game.CurAgentList[i];
                // On this path, enemies are also filtered before ApplyEvent is called.
                if (ag.IsActive() && ag.teamID != owner.teamID)
                {
                    float distSq = (ag.Position - position).LengthSquared();
                    if (distSq < (radius + ag.radius) * (radius + ag.radius))
                    {
                        ApplyEvent(ag);
                    }
                }
            }
        }

		public virtual void ApplyEvent(Agent _ag)
		{
			// Other object types do nothing on contact.
			if (objectType == GO_TYPE.GO_TYPE_DIZZYTRAP || objectType == GO_TYPE.GO_TYPE_LAUNCHPAD)
			{
				if (_ag.teamID != owner.teamID && _ag.IsActive() && _ag.state != Agent.AG_STATES.STATE_BORN)
				{
					// Damage is the negated magnitude of the owner's action value at Param01, so
					// it always lowers health; the freeze lasts TimeParam seconds.
					_ag.HealthChange(-Math.Abs(owner.myAction.GetActionValue(MainGame.EMT_TYPE.EMT_NORMAL, Param01)), owner, MainGame.EMT_TYPE.EMT_NORMAL, Agent.AG_HURT_TYPE.AG_HURT_SKILL);
					GameBuffer.AddBufferToAgent(_ag, GameBuffer.BF_TYPE.BF_TYPE_DIZZY_FREEZE, owner, 0, 0, TimeParam);
					Destroy(eDestroyStyle.eDestroyStyle_Hit);
				}
			}
		}

		/// <summary>
		/// Must run before contact, since ApplyEvent reads both values; neither value sets a
		/// duration.
		/// </summary>
		public void InitTouchTrap(float _Param01, float _TimeParam)
		{
			Param01 = _Param01;
			TimeParam = _TimeParam;
		}
	}
}
