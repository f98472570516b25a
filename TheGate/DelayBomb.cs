/*
 * A timed bomb: InitDelayBomb arms the countdown, the inherited duration update calls Destroy when
 * it runs out, and Destroy damages each enemy overlapping the blast circle.
 */
namespace TheGate
{
	class DelayBomb : GObject
	{
		int damage;
		public DelayBomb(MainGame _game)
		{
			game = _game;
		}

		void ApplyEvent(Agent _ag)
		{
			if (objectType == GO_TYPE.GO_TYPE_DELAYBOMB)
			{
				if (_ag.teamID != owner.teamID)
				{
					_ag.HealthChange(damage, owner, owner.element, Agent.AG_HURT_TYPE.AG_HURT_SKILL);
				}
			}
		}

		public void InitDelayBomb(int Damage, float DelayTime)
		{
			damage = Damage;
			durationTime = DelayTime;
			HaveDuration = true;
		}
      
		/// <summary>
		/// Every destroy style triggers the blast, not only a timeout.
		/// </summary>
		public override void Destroy(eDestroyStyle DestroyStyle)
		{
			base.Destroy(DestroyStyle);

			for (int i = 0; i < owner.game.CurAgentList.Count; i++)
			{
				Agent ag = owner.game.CurAgentList[i];
				if (ag.IsActive())
				{
					float distSq = (ag.Position - position).LengthSquared();
					// Compares squared distances to skip a square root: radii 2 and 1 hit when
					// distSq is below 9.
					if (distSq < (radius + ag.radius) * (radius + ag.radius))
					{
						ApplyEvent(ag);
					}
				}
			}
		}
	}
}
