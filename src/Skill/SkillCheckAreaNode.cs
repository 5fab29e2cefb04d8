/*
 * Queries an area for agents repeatedly over totalTime and runs SynergyNode once for each agent
 * found. Begin reads the start and target points from RuntimeAttr and derives a facing from them.
 * Update counts the time down and calls Check every deltaTime seconds. Check fills the hits buffer
 * using the selected shape, and SynergyExec turns the hits into distinct agents, writing each one
 * to outAgentRTKey and executing SynergyNode with a copy of RuntimeAttr.
 */
using System.Collections.Generic;
using UnityEngine;
namespace Skill
{
    public class SkillCheckAreaNode : SkillNode
    {
        public enum ChcekType
        {
            SPHERE,

            BOX,

            SELF,

            VisiableTarget,

            LineByTargetPos
        }

        public string inputInitPosRTKey;
        public string inputTargetPosRTKey;
        public string outAgentRTKey;
        public float totalTime;
        public float deltaTime;
        public ChcekType checkType;
        public float raidus;
        public Vector3 halfExtents;
        public LayerMask mask;
        public bool IsExecImmediately;
        public bool IsFullArea = true;

        private Vector3 initPosition;
        private Vector3 position;
        private Vector3 dir;
        private Quaternion rotation;
        [System.NonSerialized]
        private float restTime = -1f;
        [System.NonSerialized]
        private float lastTime;
        private int length = 0;
        private RaycastHit[] hits = new RaycastHit[128];
        private List<Agent> agents = new List<Agent>();

        [SkillNodeInspector.OneWay]
        public SkillNode SynergyNode;

        protected override void Begin()
        {
            base.Begin();
            agents.Clear();
            position = (Vector3)RuntimeAttr[inputTargetPosRTKey];
            initPosition = (Vector3)RuntimeAttr[inputInitPosRTKey];
            dir = (position - initPosition).normalized;
            if (dir == Vector3.zero)
            {
                dir = Owner.Forward;
            }
            rotation = Quaternion.LookRotation(dir);
            // restTime is reloaded only after End has set it to -1.
            if (restTime < 0f)
            {
                restTime = totalTime;
            }
            // After a long pause, the schedule restarts from now, so the first check comes one
            // interval after Begin. Otherwise the old schedule simply continues.
            if (Time.timeSinceLevelLoad - lastTime > deltaTime)
            {
                lastTime = Time.timeSinceLevelLoad;
            }
            length = 0;
            if (IsExecImmediately)
            {
                Check();
            }
        }

        protected override void End()
        {
            base.End();
            restTime = -1f;
        }

        public override void Update()
        {
            restTime -= Time.deltaTime;
            if (restTime < 0f)
            {
                End();
                return;
            }
            // Adding deltaTime instead of taking the current time keeps a fixed cadence. At most
            // one check runs per frame, so after a long frame the catch-up is spread over the
            // following frames.
            if (Time.timeSinceLevelLoad - lastTime >= deltaTime)
            {
                Check();
                lastTime += deltaTime;
            }
        }

        private void Check()
        {
            if (checkType == ChcekType.SPHERE)
            {
                // A short 0.1 upward cast of radius raidus from initPosition, used as an area test
                // around that point.
                length = Physics.SphereCastNonAlloc(initPosition, raidus, Vector3.up, hits, 0.1f, mask, QueryTriggerInteraction.Ignore);
            }
            else if (checkType == ChcekType.BOX)
            {
                // The box centre is pushed forward by halfExtents.z, so the box starts at
                // initPosition and reaches ahead. With halfExtents.z 3, the centre sits 3 ahead
                // and the far face 6 ahead.
                length = Physics.BoxCastNonAlloc(initPosition + (rotation * Vector3.forward) * halfExtents.z, halfExtents, Vector3.up, hits, rotation, 0.1f, mask, QueryTriggerInteraction.Ignore);
            }
            else if (checkType == ChcekType.SELF)
            {
                // SELF and VisiableTarget need no query. A length of 1 makes SynergyExec loop once
                // and pick the agent directly.
                length = 1;
            }
            else if (checkType == ChcekType.VisiableTarget)
            {
                length = 1;
            }
            else if (checkType == ChcekType.LineByTargetPos)
            {
                length = Physics.RaycastNonAlloc(initPosition, dir, hits, (position - initPosition).magnitude, mask, QueryTriggerInteraction.Ignore);
            }

            if (length > 0 && SynergyNode != null)
            {
                SynergyExec();
            }
        }

        private void SynergyExec()
        {
            SynergyNode.UKEY = UKEY;

            for (int i = 0; i < Mathf.Min(hits.Length, length); i++)
            {
                Agent agent = null;
                if (checkType == ChcekType.SELF)
                {
                    agent = Owner;
                }
                else if (checkType == ChcekType.VisiableTarget)
                {
                    agent = Owner.BlackBoard.VisibleTarget;
                }
                else
                {
                    var collider = hits[i].collider;
                    // Each collider maps to the first Agent found upward from the hit object. The
                    // list check below keeps an agent with several colliders from running twice.
                    agent = UnGfx.GetFirstComponentUpward<Agent>(collider.gameObject);
                }

                if (agent == null)
                {
                    continue;
                }
                if (!agents.Contains(agent))
                {
                    agents.Add(agent);
                }
            }

            for (int i = 0; i < agents.Count; i++)
            {
                RuntimeAttr[outAgentRTKey] = agents[i];
                RuntimeAttr.CopyTo(SynergyNode.RuntimeAttr);
                SynergyNode.Execute(skill);
            }
            // Clearing here means each Check reports its own agents, so an agent still inside the
            // area is reported again on the next check.
            agents.Clear();
        }
    }
}
