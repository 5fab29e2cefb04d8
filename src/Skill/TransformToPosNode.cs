/*
 * Turns a transform from the shared values into a position, a forward vector and one chosen
 * direction in the runtime values for later nodes, then finishes at once. With an empty key or a
 * null transform, only the chosen direction is written, and it uses world axes.
 */
using UnityEngine;

namespace Skill
{
    public class TransformToPosNode : SkillNode
    {
        public string inputTransfomKey;
        public string outputPosKey;
        public string outputForwardKey;
        public string outputCustomDirKey;

        public EDIR CustomDIR;

        /// <summary>
        /// NONE means no direction is written.
        /// </summary>
        public enum EDIR
        {
            NONE,
            UP,
            DOWN,
            LEFT,
            RIGHT,
            FORWARD,
            BACK
        }
        protected override void Begin()
        {
            base.Begin();

            Transform trans = null;
            if (string.IsNullOrEmpty(inputTransfomKey) == false)
            {
                // The cast throws if the stored value is not a Transform, and the shared-value
                // indexer throws on a missing key.
                trans = (Transform)Attr[inputTransfomKey];
                if (trans != null)
                {
                    RuntimeAttr[outputPosKey] = trans.position;
                    if (string.IsNullOrEmpty(outputForwardKey) == false)
                        RuntimeAttr[outputForwardKey] = trans.forward;
                }
            }

            // A direction is written only when both a direction and an output key are set.
            if(CustomDIR != EDIR.NONE 
                && string.IsNullOrEmpty(outputCustomDirKey) == false)
            {
                if(trans == null)
                {
                    // World axes ignore any rotation; for example, RIGHT always gives (1,0,0).
                    switch(CustomDIR)
                    {
                        case EDIR.FORWARD:
                            RuntimeAttr[outputCustomDirKey] = Vector3.forward;
                            break;
                        case EDIR.UP:
                            RuntimeAttr[outputCustomDirKey] = Vector3.up;
                            break;
                        case EDIR.DOWN:
                            RuntimeAttr[outputCustomDirKey] = Vector3.down;
                            break;
                        case EDIR.RIGHT:
                            RuntimeAttr[outputCustomDirKey] = Vector3.right;
                            break;
                        case EDIR.LEFT:
                            RuntimeAttr[outputCustomDirKey] = Vector3.left;
                            break;
                        case EDIR.BACK:
                            RuntimeAttr[outputCustomDirKey] = Vector3.back;
                            break;
                    }
                } 
                else
                {
                    // Local axes of the transform. DOWN, LEFT and BACK negate up, right and
                    // forward, because Transform has no such properties.
                    switch (CustomDIR)
                    {
                        case EDIR.FORWARD:
                            RuntimeAttr[outputCustomDirKey] = trans.forward;
                            break;
                        case EDIR.UP:
                            RuntimeAttr[outputCustomDirKey] = trans.up;
                            break;
                        case EDIR.DOWN:
                            RuntimeAttr[outputCustomDirKey] = -trans.up;
                            break;
                        case EDIR.RIGHT:
                            RuntimeAttr[outputCustomDirKey] = trans.right;
                            break;
                        case EDIR.LEFT:
                            RuntimeAttr[outputCustomDirKey] = -trans.right;
                            break;
                        case EDIR.BACK:
                            RuntimeAttr[outputCustomDirKey] = -trans.forward;
                            break;
                    }
                }
            }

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
