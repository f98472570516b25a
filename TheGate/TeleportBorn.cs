/*
 * Spawn behaviour that keeps the agent where it is for TeleportTime seconds, then moves it to the
 * born position and calls BornEnd on every later update.
 */
namespace TheGate
{
	public class TeleportBorn : Born
	{
		public float TeleportTime = 4f;
		public TeleportBorn(float _provokeTime)
		{
			this.InitProvoke(_provokeTime);
		}
		public override void BornStart()
		{
			base.BornStart();
			this.timer = this.TeleportTime;
		}
		public override void BornUpdate()
		{
			base.BornUpdate();
			if (this.timer > 0f)
			{
				this.timer -= this.agentBody.game.deltaTime;
				return;
			}
			this.agentBody.SetPosition(this.bornPosition, true);
			this.BornEnd();
		}
	}
}
