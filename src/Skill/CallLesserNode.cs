/*
 * Spawns an enemy at a position read from RuntimeAttr under initPosRTKey as soon as the node
 * begins, then ends the node immediately, so Update has nothing to do.
 */
using LuaInterface;
using SkillNodeInspector;
using UnityEngine;

namespace Skill
{
    public class CallLesserNode : SkillNode
    {
        public string initPosRTKey;
        public int lesserID;
        int lId;

        protected override void Begin()
        {
            base.Begin();
            Vector3 initPos = (Vector3)RuntimeAttr[initPosRTKey];
            lId = lesserID;
            if (skill.SkillConfig != null)
            {
                // impactValue is truncated to an int, so 3.7 gives 3; a result of zero keeps
                // lesserID.
                int tmpLId = (int)(skill.SkillConfig.impactValue);
                if (tmpLId != 0)
                    lId = tmpLId;
            }
            LevelSys.Instance.CreateEnemy(lId, initPos);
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
