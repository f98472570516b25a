/*
 * Spawn behaviour that deactivates the agent and walks it toward its born position each update,
 * stopping once within 0.2 units. The agent is reactivated only after any provoke time has run
 * out.
 */
namespace TheGate
{
	public class WalkBorn : Born
	{
		public WalkBorn(float _provokeTime)
		{
			this.InitProvoke(_provokeTime);
		}
		public override void BornStart()
		{
			base.BornStart();
			this.agentBody.SetActive(false);
		}
		public override void BornEnd()
		{
			if (this.provokeTime <= 0f)
			{
				this.agentBody.SetActive(true);
			}
			base.BornEnd();
		}
		public float GetWalkTime()
		{
			// Distance over top speed: 10 units at maxSpeed 5 take 2 seconds.
			return (this.bornPosition - this.agentBody.Position).Length() / this.agentBody.maxSpeed;
		}
		public override void BornUpdate()
		{
			base.BornUpdate();
			b2Vec2 b2Vec = this.bornPosition - this.agentBody.Position;
			float num = b2Vec.Length();
			if (num > 0f)
			{
				this.agentBody.direction = b2Vec * (1f / num);
			}
			if (num <= 0.2f)
			{
				this.agentBody.Speed = 0f;
				this.BornEnd();
				return;
			}
			this.agentBody.MoveStep();
		}
	}
}
