/*
 * Fires a projectile at a single target. SkillInit fixes its speed and damage, the AI override
 * aims spell-mage skills at the farthest agent ai.FoundFarest returns, and TriggerSkill turns the
 * caster toward its target and spawns a spell object carrying the speed, damage and element.
 */
using UnityEngine;

namespace TheGate
{
    public class BaseMagic : GameSkill
    {
        public float Speed = 15.0f;
        public int Damage;

        public BaseMagic()
        {

        }

        public override void SkillInit(TheGate.Agent _owner, int _SubType, float _Param1, float _Param2, float _TimeParam)
        {
            base.SkillInit(_owner, _SubType, _Param1, _Param2, _TimeParam);

            // Damage is _Param2 times the caster's action value for this element, truncated toward
            // zero: 1.5 × 33 = 49.5 gives 49. It stays 0 when myAction is null.
            Speed = _Param1;
            if (owner.myAction != null)
                Damage = (int)(_Param2 * owner.myAction.GetActionValue(elementType));
        }

        public override void UseSkill_AI(AIModule ai)
        {
            // Spell-mage skills ask ai.FoundFarest for a target within 1000 units and skip casting
            // when it returns none; other skill types use the base AI.
            if (skillType == SKL_TYPE.SKL_SPELLMAGE)
            {
                Agent target = ai.FoundFarest(1000.0f, true);
                if (target != null)
                {
                    UseSkill(target);
                }
            }
            else
                base.UseSkill_AI(ai);
        }

        public override void TriggerSkill()
        {
            base.TriggerSkill();

            if (target != null)
            {
                b2Vec2 v = target.GetCenterPosition() - owner.GetCenterPosition();
                v.Normalize();
                // The spawn point is pushed one caster radius from the caster's centre toward the
                // target.
                v *= owner.radius;

                owner.direction = target.GetCenterPosition() - owner.GetCenterPosition();
                owner.direction.Normalize();

                SpellObject spell = (SpellObject)GObject.CreateGameObject(owner, GObject.GO_TYPE.GO_TYPE_FIRETBALL_01, owner.GetCenterPosition() + v, 0);
                spell.InitSpell(target, Speed, Damage, elementType);
            }
        }
    }
}
