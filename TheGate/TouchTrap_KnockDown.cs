/*
 * A TouchTrap whose contact also calls the static AgentKnockDown hook after the base damage,
 * freeze and destroy.
 */
using System;

namespace TheGate
{
	public class TouchTrap_KnockDown : TouchTrap
	{
		//About Delegate
		public static KnockDownDelegate AgentKnockDown;

		public TouchTrap_KnockDown(MainGame _game)
		{
			game = _game;	
		}

		public override void ApplyEvent(Agent _ag)
		{
			base.ApplyEvent(_ag);
			if (objectType == GO_TYPE.GO_TYPE_DIZZYTRAP || objectType == GO_TYPE.GO_TYPE_LAUNCHPAD)
			{
				// This check tests only team and hook presence, not the active and BORN state the
				// base test uses; an exception from the hook is logged.
				if (_ag.teamID != owner.teamID && AgentKnockDown != null)
				{
                    try
                    {
					    AgentKnockDown(_ag);
                    }
                    catch (Exception e)
                    {
                        Log.LogException(e);
                    }
				}
			}
		}

		//About Delegate
		public delegate void KnockDownDelegate(Agent _ag);
	}
}
