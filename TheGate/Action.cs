/*
 * Base combat behaviour attached to an agent. ActionInit binds the owning agent, and later calls
 * dereference it, so it must run first. FoundAndActionNearby picks the nearest agent that passes
 * FindTargetCondition and hands it to OnAction, which puts the owner into the action state.
 * ActionUpdate then runs each frame, moving the owner toward the target until in range and firing
 * ActionTarget once per attack cycle. Subclasses change who may be targeted, how large the value
 * is and what a hit does, while the static resetAnimCall hook lets presentation code restart the
 * attack animation at each cycle.
 */
using System;
using TheGate;

namespace TheGate
{
	public class Action
	{
		public enum ACT_TYPE
		{
			ACT_WARRIOR = 0,
			ACT_PRIEST = 1,
			ACT_MAGE = 2,
			ACT_SKILL_ATTACKER = 3,
			ACT_ESCAPE = 4
		}
		public delegate void ResetAnimDelegate(Agent _owner);
		private Agent _taget;
		public MainGame.EMT_TYPE elementType;
		public float AnimUseTime = 0f;
		public bool actioned = false;
		public float ActionTime = 2f;
		public int ActionValue = 8;
		public float AttackRange = 2f;
		/// <summary>
		/// Attack-cycle countdown in seconds; ResetActionAnim loads it with ActionTime, and the
		/// update methods subtract the game's deltaTime.
		/// </summary>
		protected float Timer = 0f;
		public bool haveNormalAttack = true;
		public bool AutoFindNearby = true;
		protected Agent agentBody;
		/// <summary>
		/// -1 before the first update, 1 while standing in range to attack, and 0 while moving or
		/// waiting.
		/// </summary>
		protected int stateFlag = -1;
		public static Action.ResetAnimDelegate resetAnimCall;
		public Agent target
		{
			get
			{
				return this._taget;
			}
			set
			{
				this._taget = value;
			}
		}
		public virtual void ClearTimer()
		{
			this.Timer = 0f;
			this.actioned = false;
		}
		public virtual void ResetActionAnim()
		{
			this.Timer = this.ActionTime;
			this.actioned = false;
			if (Action.resetAnimCall != null)
			{
				// A failing hook is logged and swallowed, so a presentation error does not stop
				// the attack cycle.
				try
				{
					Action.resetAnimCall(this.agentBody);
				}
				catch (Exception oe)
				{
					Log.LogException(oe);
				}
			}
		}
		public int GetActionValue(MainGame.EMT_TYPE _emtType)
		{
			return this.GetActionValue(_emtType, 0f);
		}
		public virtual int GetActionValue(MainGame.EMT_TYPE _emtType, float addBound)
		{
			float result = Utility.Round((float)this.ActionValue);
			result *= 1f + Utility.Round(addBound);
			return (int)result;
		}
		public virtual void ActionInit(Agent _owner)
		{
			this.agentBody = _owner;
		}
		public virtual void OnAction(Agent Target)
		{
			if (!Target.IsActive())
			{
				return;
			}
			// SetState is called only on a target change or when the owner is not already acting,
			// so repeated calls for the same target do not re-enter the state.
			if (this.target != Target || this.agentBody.state != Agent.AG_STATES.STATE_ACTION)
			{
				this.target = Target;
				this.agentBody.SetState(Agent.AG_STATES.STATE_ACTION);
			}
		}
		public virtual void ActionStart()
		{
		}
		public virtual bool NeedChangeTarget()
		{
			return this.target == null || !this.target.IsActive();
		}
		public virtual void ActionUpdate()
		{
			if (this.Timer > 0f)
			{
				this.Timer -= this.agentBody.game.deltaTime;
			}
			if (this.agentBody == null)
			{
				return;
			}
			if (this.NeedChangeTarget())
			{
				this.ClearTarget();
				this.agentBody.SetState(Agent.AG_STATES.STATE_IDLE);
			}
			else
			{
				b2Vec2 b2Vec = this.target.GetCenterPosition() - this.agentBody.GetCenterPosition();
				float num = b2Vec.Normalize();
				// The direction is left unchanged when an agent targets itself, since the offset
				// is then zero.
				if (this.target != this.agentBody)
				{
					this.agentBody.direction = b2Vec;
				}
				// num becomes the gap between the two agents' edges: centers 5 apart with radii 1
				// and 1.5 give 2.5.
				num -= this.target.radius + this.agentBody.radius;
				// While a swing is in progress (stateFlag 1 and Timer running), the range
				// stretches to three times AttackRange, so a target stepping back slightly does
				// not cancel the attack. With AttackRange 2, a gap of 5 still counts but 7 does
				// not. Singing a skill blocks this branch either way.
				if ((num <= this.AttackRange || (this.Timer > 0f && this.stateFlag == 1 && num <= this.AttackRange * 3f)) && !this.agentBody.isSkillSinging())
				{
					if (this.target.state != Agent.AG_STATES.STATE_BORN)
					{
						if (this.stateFlag != 1)
						{
							this.stateFlag = 1;
							if (this.haveNormalAttack)
							{
								this.ResetActionAnim();
							}
						}
						this.agentBody.Speed = 0f;
						if (this.haveNormalAttack)
						{
							if (this.Timer > 0f)
							{
								// The hit lands once AnimUseTime has passed in the cycle, and
								// actioned limits it to one hit per cycle. With ActionTime 2 and
								// AnimUseTime 0.5, the value is applied when Timer first drops
								// below 1.5.
								if (this.target.IsActive() && !this.actioned && this.Timer < this.ActionTime - this.AnimUseTime)
								{
									this.actioned = true;
									this.ActionTarget(this.GetActionValue(this.elementType, 0f));
								}
							}
							else
							{
								this.ResetActionAnim();
							}
						}
					}
					else
					{
						if (this.stateFlag != 0)
						{
							this.stateFlag = 0;
						}
						this.agentBody.Speed = 0f;
					}
					return;
				}
				if (this.stateFlag != 0)
				{
					this.stateFlag = 0;
				}
				this.agentBody.MoveStep();
			}
		}
		public virtual void MoveUpdate()
		{
			if (this.Timer > 0f)
			{
				this.Timer -= this.agentBody.game.deltaTime;
				return;
			}
			this.stateFlag = 0;
		}
		public virtual void IdleUpdate()
		{
			if (this.Timer > 0f)
			{
				this.Timer -= this.agentBody.game.deltaTime;
				return;
			}
			this.stateFlag = 0;
		}
		public virtual void ActionTarget(int delta)
		{
			if (this.agentBody != null)
			{
				this.agentBody.AttackCallBack(this.target, delta);
			}
		}
		public virtual void ClearTarget()
		{
			this.target = null;
		}
		public void FoundAndActionNearby()
		{
			// Squaring float.MaxValue overflows to infinity, so every candidate counts as near
			// enough.
			this.FoundAndActionNearby(3.40282347E+38f);
		}
		public virtual bool FindTargetCondition(Agent testTarget)
		{
			return testTarget.IsActive() && !testTarget.sackless && Math.Abs(testTarget.Position.x) <= testTarget.game.mapHalfWidth && Math.Abs(testTarget.Position.y) <= testTarget.game.mapHalfHeight;
		}
		public virtual void FoundAndActionNearby(float distance)
		{
			if (!this.AutoFindNearby)
			{
				return;
			}
			float num = distance * distance;
			Agent agent = null;
			foreach (Agent current in this.agentBody.game.CurAgentList)
			{
				if (current != null)
				{
					if (this.FindTargetCondition(current))
					{
						float num2 = (current.GetCenterPosition() - this.agentBody.GetCenterPosition()).LengthSquared();
						// The strict comparison keeps the earlier agent in list order when two are
						// equally close.
						if (num2 < num)
						{
							agent = current;
							num = num2;
						}
					}
				}
			}
			if (agent != null)
			{
				this.OnAction(agent);
			}
		}
		public virtual void UseSkillCallBack(GameSkill _skill)
		{
			if (_skill == null)
			{
				return;
			}
		}
	}
}
