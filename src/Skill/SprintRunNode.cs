/*
 * Sprints the owner toward a target position taken from the runtime values, using a go-to action.
 * Update finishes the node when the action stops, when the agent leaves the navmesh, or when the
 * path has under minDistance left. It also finishes when the owner is within sqrRange of the
 * target or maxSprintTime has passed. Every finish except the first also sets ActionPointOn on the
 * blackboard.
 */
using UnityEngine;

namespace Skill
{
    public class SprintRunNode : SkillNode
    {
        public string targetPosRTKey;

        public float sqrRange;

        public float maxSprintTime;

        private Vector3 targetPos;

        private float lastTime;

        private AgentActionGoTo action;

        private float minDistance = 3.0f;

        protected override void Begin()
        {
            base.Begin();

            // Cleared first so that, on the IsOwner path, Update finds no action and ends.
            action = null;
            targetPos = (Vector3)RuntimeAttr[targetPosRTKey];
            if (Owner.IsOwner)
            {
                End();
                // 不在此处理
            }
            else
            {
                action = AgentActionFactory.Create(AgentActionFactory.Type.Goto) as AgentActionGoTo;
                action.FinalPosition = targetPos;
                action.MinDistance = minDistance;
                action.MoveType = MoveType.Forward;
                action.Motion = MotionEnumType.Sprint;
                action.DontChangeParameters = false;
                Owner.NavMeshAgent.stoppingDistance = 0.0f;
                // The high acceleration is set for the sprint and put back to 10 in End.
                Owner.NavMeshAgent.acceleration = 100f;
                action.UseNavMeshAgentRotation = true;
                Owner.BlackBoard.ActionAdd(action);
            }
            lastTime = Time.timeSinceLevelLoad;
        }

        public override void Update()
        {
            if (action == null || action.IsActive() == false)
            {
                End();
            }
            else if(Owner.NavMeshAgent.isOnNavMesh == false)
            {
                Owner.BlackBoard.ActionPointOn = true;
                End();
            }
            else if(Owner.NavMeshAgent.pathPending == false 
                && Owner.NavMeshAgent.remainingDistance < minDistance)
            {
                Owner.BlackBoard.ActionPointOn = true;
                End();
            }
            else if ((Owner.Position - targetPos).sqrMagnitude < sqrRange)
            {
                Owner.BlackBoard.ActionPointOn = true;
                End();
            }
            else if(Time.timeSinceLevelLoad - lastTime >= maxSprintTime)
            {
                Owner.BlackBoard.ActionPointOn = true;
                End();
            }
        }

        protected override void End()
        {
            // base.End runs the next nodes first; the motion and acceleration are reset after
            // that.
            base.End();
            if(Owner.NavMeshAgent != null)
            {
                Owner.BlackBoard.MotionType = MotionEnumType.None;
                Owner.NavMeshAgent.acceleration = 10f;
            }
        }
    }
}
