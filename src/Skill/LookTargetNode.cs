/*
 * Turns something toward a position read from RuntimeAttr in a single step and ends on the first
 * Update.
 */
using UnityEngine;
namespace Skill
{
    public class LookTargetNode : SkillNode
    {
        public string inputTeleportNodeSDKey;
        public string inputTargetPosRTKey;

        private Transform Node;

        protected override void Begin()
        {
            base.Begin();
            // Without a node key, the owner is turned through its blackboard's desired rotation
            // rather than by writing its transform. With a key, the Transform stored in Attr is
            // rotated directly.
            if (string.IsNullOrEmpty(inputTeleportNodeSDKey))
            {
                Node = Owner.Transform;
                var pos = (Vector3)RuntimeAttr[inputTargetPosRTKey];
                var dir = pos - Node.position;
                // Projecting onto the up plane drops any height difference, so the facing stays
                // level.
                dir = Vector3.ProjectOnPlane(dir, Vector3.up);
                Owner.BlackBoard.Desires.Rotation.SetLookRotation(dir.normalized);
            }
            else
            {
                Node = Attr[inputTeleportNodeSDKey] as Transform;
                var pos = (Vector3)RuntimeAttr[inputTargetPosRTKey];
                var dir = pos - Node.position;
                dir = Vector3.ProjectOnPlane(dir, Vector3.up);
                Node.forward = dir.normalized;
            }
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
