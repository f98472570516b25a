/*
 * Dashes the owner to the near side of the target and stuns the target for the skill's time.
 */
using System;

namespace TheGate
{
	public class RushSkill : GameSkill
	{

		public RushSkill()
		{
		}

				private float dizzyTime = 0;
		public override void SkillInit(Agent _owner, int _SubType, float _Param1, float _Param2, float Time)
		{
			base.SkillInit(_owner, _SubType, _Param1, _Param2, Time);
			dizzyTime = Time;
		}

		public override bool UseSkill(Agent _target)
		{
			if (base.UseSkill(_target))
			{
				b2Vec2 offsetVec = owner.Position - _target.Position;
				offsetVec.Normalize();
				// Lands just outside contact: radii 0.5 and 0.7 put the owner 1.21 from the
				// target's position, on the owner's side.
				targetPosition = _target.Position + offsetVec * (_target.radius + owner.radius + 0.01f);
				owner.SetPosition(targetPosition, false);
				GameBuffer.AddBufferToAgent(_target, GameBuffer.BF_TYPE.BF_TYPE_DIZZY_FREEZE, owner, 0, 0, dizzyTime);
				
				return true;
			}
			return false;
		}
		
	}
}
