/*
 * Moves the owner to targetPosition only when it lies inside the map bounds, edges included;
 * otherwise the owner stays put.
 */
namespace TheGate
{
	public class TeleportSkill : GameSkill
	{

		public TeleportSkill()
		{
		}
		
		public override void TriggerSkill()
		{			
			base.TriggerSkill();

			if (targetPosition.x >= -owner.game.mapHalfWidth
			    && targetPosition.x <= owner.game.mapHalfWidth
			    && targetPosition.y >= -owner.game.mapHalfHeight
			    && targetPosition.y <= owner.game.mapHalfHeight)
			{
				owner.SetPosition(targetPosition, true);
			}
		}
	}
}
