/*
 * Writes the owner's position and a reference point into RuntimeAttr for later nodes, then ends on
 * the first Update.
 */
using UnityEngine;
namespace Skill
{
    public class MakeStdPointNode : SkillNode
    {
        public string outPutSlefRTKey;
        public string outPutStdRTKey;

        protected override void Begin()
        {
            base.Begin();
            RuntimeAttr[outPutSlefRTKey] = Owner.Position;
            if (Owner.BlackBoard.DangerousEnemy != null)
            {
                RuntimeAttr[outPutStdRTKey] = Owner.BlackBoard.DangerousEnemy.Position;
            }
            else
            {
                RuntimeAttr[outPutStdRTKey] = Owner.Position;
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
