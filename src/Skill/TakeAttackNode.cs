/*
 * Queues a melee action on the owner against its visible target and finishes at once, without
 * waiting for the attack to land.
 */
namespace Skill
{
    public class TakeAttackNode : SkillNode
    {
        public int AttackType;
        protected override void Begin()
        {
            base.Begin();

            AgentActionMelee meleeAction = AgentActionFactory.Create(AgentActionFactory.Type.Melee) as AgentActionMelee;
            meleeAction.Target = Owner.BlackBoard.VisibleTarget;
            // AttackType must match a MeleeType value.
            meleeAction.MeleeType = (MeleeType)AttackType;
            Owner.BlackBoard.ActionAdd(meleeAction);

            End();
        }
        public override void Update()
        {
        }
    }
}
