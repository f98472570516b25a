/*
 * Empowers the owner's next attack. Once the targeted skill is used, a Strike flag stays set until
 * the owner's action reports that it has acted, and Update then finishes the effect. Elemental
 * types swap the action's element and raise both damage bounds for that attack, then undo both
 * afterwards. The bleed and defend-lose types instead put a buffer on the target once the attack
 * is done.
 */
namespace TheGate
{
    public class CloseStrike : GameSkill
    {
        public enum eStrike_type
        {
            eWaterStrike = 0,
            eFireStrike,
            eWindStrike,
            eEarthStrike,

            eBleedStrike,
            eDefnedLoseStrike,
        }

        private float TimeParam;
        private float Param1;
        public bool Strike;
        public eStrike_type StrikeType;
        public CloseStrike()
        {
        }
        public override void SkillInit(Agent _owner, int _SubType, float _Param1, float _Param2, float _TimeParam)
        {
            base.SkillInit(_owner, _SubType, _Param1, _Param2, _TimeParam);
            Param1 = _Param1;
            TimeParam = _TimeParam;
            StrikeType = (eStrike_type)_SubType;
            // Values below 4 are the elemental strikes, mapped to elementType as sub type plus
            // one; for example, eFireStrike (1) becomes EMT_TYPE value 2.
            if (_SubType < 4)
            {
                this.elementType = (MainGame.EMT_TYPE)(_SubType + 1);
            }
        }
        public override bool UseSkill(Agent _target)
        {
            // A pending strike blocks reuse, so the bound increase below is added once and removed
            // once.
            if (Strike)
            {
                return false;
            }
            if (base.UseSkill(_target))
            {
                Strike = true;

                if ((int)StrikeType < 4)
                {
                    owner.myAction.elementType = this.elementType;
                    // Example: Param1 1.5 adds 0.5 to each bound, and Update later subtracts the
                    // same 0.5.
                    this.owner.PhyDamgeBound += Param1 - 1;
                    this.owner.MagDamgeBound += Param1 - 1;
                }
                this.owner.myAction.ClearTimer();
                return true;
            }
            return false;
        }
        public override void Update()
        {
            if (this.owner == null || this.owner.myAction == null)
            {
                return;
            }
            base.Update();
            // The strike completes only after the action reports it has acted, so the changed
            // element and bounds cover that attack.
            if (Strike && owner.myAction.actioned)
            {
                if ((int)StrikeType < 4)
                {
                    // Restores the owner's own element, not whatever element the action held
                    // before the strike.
                    owner.myAction.elementType = this.owner.element;
                    this.owner.PhyDamgeBound -= Param1 - 1;
                    this.owner.MagDamgeBound -= Param1 - 1;
                }
                else if (StrikeType == eStrike_type.eBleedStrike)
                {
                    if (target != null)
                    {
                        // Bleed strength is Param1 times the action value for the owner's element,
                        // and the buffer lasts TimeParam.
                        HPChangeBuffer buffer = (HPChangeBuffer)GameBuffer.AddBufferToAgent(target, GameBuffer.BF_TYPE.BF_TYPE_BLEED_DOT, this.owner, this.Param1 * owner.myAction.GetActionValue(owner.element), 0, this.TimeParam);
                    }
                }
                else if (StrikeType == eStrike_type.eDefnedLoseStrike)
                {
                    if (target != null)
                    {
                        GameBuffer buffer = GameBuffer.AddBufferToAgent(target, GameBuffer.BF_TYPE.BF_TYPE_DEFEND_LOSE, this.owner, this.Param1, 0, this.TimeParam);
                    }
                }
                // Cleared for every strike type so the skill can be used again.
                Strike = false;
            }
        }
    }
}
