/*
 * Moves a transform to a position from the runtime values and finishes on the next update. It
 * moves the owner's own transform when inputTeleportNodeSDKey is empty, and otherwise the
 * transform stored under that key in the shared values.
 */
using UnityEngine;

namespace Skill
{
    public class TeleportNode : SkillNode
    {
        public string inputTeleportNodeSDKey;
        public string inputPosRTKey;

        private Transform Node;

        protected override void Begin()
        {
            base.Begin();

            if(string.IsNullOrEmpty(inputTeleportNodeSDKey))
            {
                Node = Owner.Transform;
            }
            else 
            {
                // The as cast gives null when the stored value is not a Transform.
                Node = Attr[inputTeleportNodeSDKey] as Transform;
            }
            Node.position = (Vector3)RuntimeAttr[inputPosRTKey];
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
