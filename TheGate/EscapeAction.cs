/*
 * Makes an agent ignore all targets and, after ten seconds of idle or move updates, switch to the
 * disappear state.
 */
using System;
namespace TheGate
{
	public class EscapeAction : Action
	{
		private float lifeTime = 10f;
		public EscapeAction()
		{
		}
		private void Update()
		{
			if (this.lifeTime > 0f)
			{
				this.lifeTime -= this.agentBody.game.deltaTime;
				return;
			}
			this.agentBody.SetState(Agent.AG_STATES.STATE_DISAPPEAR);
		}
		public override void OnAction(Agent Target)
		{
		}
		public override void MoveUpdate()
		{
			this.Update();
		}
		public override void IdleUpdate()
		{
			this.Update();
		}
	}
}
