/*
 * Raises an early-warning marker. Begin reads the centre point from RuntimeAttr, builds an
 * early-warning action from the factory, adds it to the owner's blackboard and broadcasts it as
 * "MSG_EARLYWARNING". The first Update ends the node.
 */
using UnityEngine;
namespace Skill
{
    public class EarlyWarningSkillNode : SkillNode
    {
        public string inputKey;
        public string inputDirKey; //not must
        public float EarlyWarningRadiusX;
        public float EarlyWarningRadiusZ;
        public EarlyWarningType EarlyWarningType;
        public float EarlyWarningTime;

        protected override void Begin()
        {
            base.Begin();
            Vector3 center = (Vector3)RuntimeAttr[inputKey];
            Vector3 inputDir = Owner.Forward;
            // The warning direction is the owner's facing unless a direction key is set.
            if (!string.IsNullOrEmpty(inputDirKey))
            {
                inputDir = (Vector3)RuntimeAttr[inputDirKey];
            }
            var earlyWarning = AgentActionFactory.Create(AgentActionFactory.Type.EarlyWarning) as AgentActionEarlyWarning;
            earlyWarning.EarlyWarningPoint = center;
            earlyWarning.EarlyWarningRadiusX = EarlyWarningRadiusX;
            earlyWarning.EarlyWarningRadiusZ = EarlyWarningRadiusZ;
            earlyWarning.EarlyWarningDir = inputDir;
            earlyWarning.EarlyWarningType = EarlyWarningType;
            earlyWarning.EarlyWarningTime = EarlyWarningTime;
            // The same action object goes to both the blackboard and the message listeners, so
            // both see identical values.
            Owner.BlackBoard.ActionAdd(earlyWarning);
            Messenger.Broadcast<AgentActionEarlyWarning>("MSG_EARLYWARNING", earlyWarning);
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
