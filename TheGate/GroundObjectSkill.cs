/*
 * Spawns one ground object near the owner or its target when the skill triggers, chosen by the
 * subtype that SkillInit stores. TriggerSkill is a chain of fallbacks: touch traps first, then the
 * launch pad, then fire, water and buff totems, then damage fields. Each later stage runs only
 * when every earlier one created nothing. SkillInit supplies the two parameters and the time that
 * whichever object is created receives.
 */
using UnityEngine;

namespace TheGate
{
	/// <summary>
	/// 地面上物件的效果
	/// </summary>
	public class GroundObjectSkill : GameSkill {
		/// <summary>
		/// Values are the _SubType numbers passed to SkillInit. The damage-field element is derived
		/// from the numeric value, so renumbering these changes it.
		/// </summary>
		public enum Enum_GroundObjectType
		{
			DizzyTrapAtOwnerPos = 0,
			DizzyTrapAtTargetPos = 1,
			DelayBombAtTargetPos = 2,
			DamageTrapAtTargetPos = 3,
			LaunchPadAtOwnerPos = 4,
			FireTotem = 5,
			WaterTotem = 6,
			EarthTotem = 7,
			WindTotem = 8,
			WaterField = 9,
			FireField = 10,
			WindField = 11,
			EarthField = 12
		};
		public Enum_GroundObjectType m_groundobjtype = Enum_GroundObjectType.DizzyTrapAtOwnerPos;

		/// <summary>
		/// Holds the raw subtype. Through it, only 0, 1 and 2 pick a touch trap.
		/// </summary>
		int m_istargetposition = 0;
		float param01;
		float param02;
		float timeparam;

		public GroundObjectSkill()
		{

		}

		/// <summary>
		/// Exposes param01, which TriggerSkill passes to CreateGameObject as the last argument for
		/// every object.
		/// </summary>
		public float Radius
		{
			get {return param01;}
		}

		//1、type  2、param1  3、param2  4.time
		/// <summary>
		/// 0:例如定身陷阱。2:例如伤害延时陷阱
		/// </summary>
		/// <param name="_owner">Owner.</param>
		/// <param name="_SubType">Sub type.</param>
		/// <param name="_Param1">Param1.</param>
		/// <param name="_Param2">Param2.</param>
		/// <param name="_Time">Time.</param>
		public override void SkillInit(Agent _owner, int _SubType, float _Param1, float _Param2, float _Time)
		{
			base.SkillInit(_owner, _SubType, _Param1, _Param2, _Time);
			m_istargetposition = _SubType;
			m_groundobjtype = (Enum_GroundObjectType)_SubType;
			param01 = _Param1;
			param02 = _Param2;
			timeparam = _Time;
		}

		public override void TriggerSkill()
		{
			base.TriggerSkill();
			
			if (owner != null) 
			{
				TouchTrap trap = null;//普通的定身陷阱
				
				// Subtypes 1 and 2 need a current target. Without one, trap stays null and no
				// later branch matches those subtypes, so nothing is spawned.
				if (m_istargetposition == 1 && owner.GetTarget() != null)
				{
					trap = (TouchTrap)GObject.CreateGameObject(owner, GObject.GO_TYPE.GO_TYPE_DIZZYTRAP, owner.GetTarget().Position, param01);
				}
				
				if (m_istargetposition == 2 && owner.GetTarget() != null)
				{
					trap = (TouchTrap)GObject.CreateGameObject(owner, GObject.GO_TYPE.GO_TYPE_DELAYBOMB, owner.GetTarget().Position, param01);
				}
				
				if (m_istargetposition == 0)
				{
					trap = (TouchTrap)GObject.CreateGameObject(owner, GObject.GO_TYPE.GO_TYPE_DIZZYTRAP, owner.Position, param01);
				}
				
				if (trap != null)
				{
					// Dizzy traps and delay bombs both get param02 and the time through
					// InitTouchTrap.
					trap.InitTouchTrap(param02, timeparam);
				}
				else
				{
					TouchTrap_KnockDown knockDomwnTrap = null;
					
					if (m_groundobjtype == Enum_GroundObjectType.LaunchPadAtOwnerPos)
					{
						knockDomwnTrap = (TouchTrap_KnockDown)GObject.CreateGameObject(owner, GObject.GO_TYPE.GO_TYPE_LAUNCHPAD, owner.Position, param01);
					}
					
					if (knockDomwnTrap != null)
					{
						knockDomwnTrap.InitTouchTrap(param02, timeparam);
						// The launch pad has no duration, unlike the totems below, which last
						// timeparam.
						knockDomwnTrap.HaveDuration = false;
					}
					else
					{
						//==========================================图腾的效果=================================
						FireTotem fireTotem = null;
						// Totems are placed one owner radius along +x from the owner's position,
						// whatever direction the owner faces.
						b2Vec2 offset = new b2Vec2(owner.radius, 0);
						if (m_groundobjtype == Enum_GroundObjectType.FireTotem)
						{
							fireTotem = (FireTotem)GObject.CreateGameObject(owner, GObject.GO_TYPE.GO_TYPE_FIRETOTEM, owner.Position + offset, param01);
						}
						if (fireTotem != null)
						{
							fireTotem.HaveDuration = true;
							fireTotem.durationTime = timeparam;
							fireTotem.InitFireTotem(param01, 1, owner.teamID, owner.Position + offset);
						
						}
						else
						{
							WaterTotem waterTotem = null;
							if (m_groundobjtype == Enum_GroundObjectType.WaterTotem)
							{
								waterTotem = (WaterTotem)GObject.CreateGameObject(owner, GObject.GO_TYPE.GO_TYPE_WATERTOTEM, owner.Position + offset, param01);
							}
							if (waterTotem != null)
							{
								waterTotem.HaveDuration = true;
								waterTotem.durationTime = timeparam;
								waterTotem.InitWaterTotem(param01, 1, owner.teamID);
								
							}
							else
							{
								
								BuffTotem eatorWindTotem = null;
								GameBuffer.BF_TYPE buffType = GameBuffer.BF_TYPE.BF_TYPE_EMPTY;
								if (m_groundobjtype == Enum_GroundObjectType.EarthTotem)
								{
									eatorWindTotem = (BuffTotem)GObject.CreateGameObject(owner, GObject.GO_TYPE.GO_TYPE_EARTHTOTEM, owner.Position + offset, param01);
									// Earth and wind share one BuffTotem path and differ only in
									// object type and the aura buff they carry.
									buffType = GameBuffer.BF_TYPE.BF_TYPE_ATT_ALL_DEFEND_AURA;
								}
								if (m_groundobjtype == Enum_GroundObjectType.WindTotem)
								{
									eatorWindTotem = (BuffTotem)GObject.CreateGameObject(owner, GObject.GO_TYPE.GO_TYPE_WINDTOTEM, owner.Position + offset, param01);
									buffType = GameBuffer.BF_TYPE.BF_TYPE_ATT_ALL_DAMAGE_AURA;
								}
								if (eatorWindTotem != null)
								{
									eatorWindTotem.HaveDuration = true;
									eatorWindTotem.durationTime = timeparam;
									eatorWindTotem.InitBuffTotem(buffType, param01, param02);
									
								}
								else
								{
									TouchDamageOnlyTrap trap3 = null;//伤害地板(火，水，风，土)
									if (m_groundobjtype == Enum_GroundObjectType.DamageTrapAtTargetPos
									    || m_groundobjtype == Enum_GroundObjectType.FireField 
									    || m_groundobjtype == Enum_GroundObjectType.WaterField 
									    || m_groundobjtype == Enum_GroundObjectType.EarthField
									    || m_groundobjtype == Enum_GroundObjectType.WindField)
									{
										// Damage fields go at targetPosition from GameSkill, not
										// at the owner or the current target.
										trap3 = (TouchDamageOnlyTrap)GObject.CreateGameObject(owner, GObject.GO_TYPE.GO_TYPE_DAMAGETRAP, targetPosition, param01);
									}
									
									if (trap3 != null)
									{
										// The element index comes from the subtype: WaterField 9
										// gives 1, FireField 10 gives 2, WindField 11 gives 3 and
										// EarthField 12 gives 4. DamageTrapAtTargetPos 3 gives -5,
										// which is clamped to 0.
										int ele = (int)(m_groundobjtype) - 8;
										if (ele < 0)
										{
											ele = 0;
										}
										// param02 is passed reduced by 1, so a param02 of 1.5
										// arrives as 0.5.
										trap3.InitDamageTrap(param02 - 1, timeparam, ele);
										trap3.SetOwner(owner);
									}
								}
							}
						}
					}
				}
			}
		}
	}
}
