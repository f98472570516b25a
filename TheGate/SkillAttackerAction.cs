/*
 * A warrior action with its attack cycle switched off, so the agent only closes to range and
 * stops.
 */
namespace TheGate
{
    public class SkillAttackerAction : WarriorAction
    {
        public SkillAttackerAction()
        {
            this.haveNormalAttack = false;
        }
    }
}
