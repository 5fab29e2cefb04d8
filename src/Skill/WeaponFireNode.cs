/*
 * Optionally switches the owner's weapon, then queues an attack action from a muzzle transform
 * toward a target position. The muzzle comes from the shared values and the target from the
 * runtime values. The node finishes on the next update.
 */
using UnityEngine;

namespace Skill
{
    public class WeaponFireNode : SkillNode
    {
        public string inputMuzzleTransSDKey;
        public string inputMuzzleTarPosRTKey;
        public int weaponId;

        private Transform muzzle;
        private Vector3 targetPos;

        protected override void Begin()
        {
            base.Begin();

            muzzle = Attr[inputMuzzleTransSDKey] as Transform;
            targetPos = (Vector3)RuntimeAttr[inputMuzzleTarPosRTKey];
            //激活武器
            if(weaponId != 0)
                Owner.WeaponComponent.ActiveWeapon(weaponId);

            AgentActionAttack attackAction = AgentActionFactory.Create(AgentActionFactory.Type.Attack) as AgentActionAttack;
            attackAction.FromPos = muzzle.position;
            // Not normalized: its length is the distance from the muzzle to the target.
            attackAction.AttackDir = targetPos - muzzle.position;
            attackAction.TargetPos = targetPos;
            Owner.BlackBoard.ActionAdd(attackAction);

        }

        public override void Update()
        {
            End();
        }

        protected override void End()
        {
            base.End();
        }
    }
}
