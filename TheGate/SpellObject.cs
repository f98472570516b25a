/*
 * A homing projectile: ForeverUpdate steers it toward its target each frame, and reaching the
 * target destroys it with the Hit style, which applies the damage.
 */
using System;

namespace TheGate
{
	public class SpellObject : GObject
	{
		public Agent target;
		public float speed;
		public Agent.AG_HURT_TYPE m_hurttype = Agent.AG_HURT_TYPE.AG_HURT_WEAPON;

		int Damage;

		public SpellObject(MainGame _game)
		{
			game = _game;
		}

		public override void ForeverUpdate()
		{
			base.ForeverUpdate();

			// target is dereferenced here, so InitSpell must run before the first Update; the
			// value Normalize returns is used as the distance.
			dir = target.GetCenterPosition() - position;
			float distance = dir.Normalize();
			// Hits when the gap is within both radii combined; otherwise it moves speed times
			// deltaTime along the unit direction.
			if (distance <= target.radius + radius)
			{
				Destroy(eDestroyStyle.eDestroyStyle_Hit);
			}
			else
			{
				position += dir * speed * game.deltaTime;
			}
		}

		public void InitSpell(Agent _target, float _speed, int _damage, MainGame.EMT_TYPE _element)
		{
            if (game == null)
                return;

			target = _target;
			speed = _speed;
			Damage = _damage;
			element = _element;
		}

		public override void Destroy(eDestroyStyle DestroyStyle)
		{
			base.Destroy(DestroyStyle);
			// Only the Hit style deals damage; Damage keeps the sign the caller gave, so
			// FireTotem's negative value hurts.
			if (DestroyStyle == eDestroyStyle.eDestroyStyle_Hit)
			{
				target.HealthChange(Damage, owner, element, m_hurttype);
				if (owner != null)
					owner.HitTargetCallBack(target, Damage);

			}
		}
	}
}
