/*
 * Drops a number of delay bombs at random map positions, each dealing damage computed from the
 * owner's action value.
 */
namespace TheGate
{
	/// <summary>
	/// 天界大战
	/// </summary>
	public class MultiObjectSkill : GameSkill
	{
		private float AddBound;//攻击增幅的百分比

		private int ObjectCount = 1;//数量

		private float ObjdelayTime;
		public MultiObjectSkill()
		{
		}
		public override void SkillInit(Agent _owner, int _SubType, float _Param1, float _Param2, float Time)
		{
			base.SkillInit(_owner, _SubType, _Param1, _Param2, Time);
			// Stored reduced by 1 before being passed to GetActionValue.
			AddBound = _Param1 - 1;
			// Truncated: a Param2 of 2.9 spawns 2 bombs, and 0 or less spawns none.
			ObjectCount = (int)_Param2;
			ObjdelayTime = Time;
		}


		public override void TriggerSkill()
		{	
			base.TriggerSkill();
			
			
			if (owner != null)
			{
				for (int i = 0; i < ObjectCount; ++i)
				{
					DelayBomb knockDomwnTrap = (DelayBomb)GObject.CreateGameObject(owner,GObject.GO_TYPE.GO_TYPE_DELAYBOMB, owner.game.GetRandomPosition(), 3.5f);
					int delayDamage = 0;
					if (owner.myAction != null)
						delayDamage = owner.myAction.GetActionValue(elementType, AddBound);

					knockDomwnTrap.InitDelayBomb(delayDamage, ObjdelayTime);

				}
				
			}
			
		}
	}
}
