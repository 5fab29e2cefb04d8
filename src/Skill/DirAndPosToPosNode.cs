/*
 * Works out a point that lies range units along a direction from a start position. Both inputs
 * come from the runtime values, and the result is written back there before the node finishes at
 * once.
 */
using UnityEngine;

namespace Skill
{
    public class DirAndPosToPosNode : SkillNode
    {
        public string inputInitPosRTKey;
        public string inputDirRTKey;
        public string outPosRTKey;
        public float range;

        protected override void Begin()
        {
            base.Begin();

            Vector3 initPos = (Vector3)RuntimeAttr[inputInitPosRTKey];
            Vector3 forward = (Vector3)RuntimeAttr[inputDirRTKey];

            // The direction is not normalized, so the offset is range times its length. For
            // example, (0,0,1) with range 5 gives initPos + (0,0,5).
            RuntimeAttr[outPosRTKey] = initPos + forward * range;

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
