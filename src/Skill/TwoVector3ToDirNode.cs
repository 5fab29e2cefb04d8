/*
 * Writes the unit direction from one runtime point to another, then finishes at once.
 */
using UnityEngine;

namespace Skill
{
    public class TwoVector3ToDirNode : SkillNode
    {
        public string inputVector3RTKeyBegin;
        public string inputVector3RTKeyEnd;
        public string outRTKey;

        protected override void Begin()
        {
            base.Begin();

            Vector3 vBegin = (Vector3)RuntimeAttr[inputVector3RTKeyBegin];
            Vector3 vEnd = (Vector3)RuntimeAttr[inputVector3RTKeyEnd];

            // From (0,0,0) to (3,0,4) gives (0.6,0,0.8). Equal points give a zero vector, because
            // Unity's normalized returns zero for very small vectors.
            RuntimeAttr[outRTKey] = (vEnd - vBegin).normalized;

            End();
        }

        public override void Update()
        {
        }

        protected override void End()
        {
            base.End();
        }
    }
}
