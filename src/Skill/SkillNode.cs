/*
 * Base class for the nodes of a skill's execution graph. Execute binds the node to the running
 * graph, its shared values and its owner, then calls Begin, which registers the node so the graph
 * calls Update every frame. End marks the node finished and files non-synergy nodes in the graph's
 * Cache under their UKEY. It then runs ExecuteNext, which fires the successors and unregisters
 * this node. CallNext copies this node's runtime values into each successor before running it.
 * When a successor is still active, CallNext uses a finished copy from Cache or makes a new
 * instance, so runs can overlap.
 */
using SkillNodeInspector;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Skill
{
    [OneWay]
    public abstract class SkillNode : ScriptableObjectNode
    {
        [NonSerialized]
        protected SkillNodeGraph skill;

        [NonSerialized]
        protected SkillShareAttr Attr;

        [NonSerialized]
        public SkillRuntimeAttr RuntimeAttr = new SkillRuntimeAttr();

        [NonSerialized]
        protected Agent Owner;

        [HideInInspector]
        public int UKEY;

        /// <summary>
        /// Starts as a copy of NextNodes. Its slots are then replaced by the instances that
        /// actually ran, so later CallNext calls start from those.
        /// </summary>
        [NonSerialized]
        private List<SkillNode> RunNextNodes = new List<SkillNode>();

        /// <summary>
        /// The instance id of the graph that last executed this node; CallNext compares it for
        /// synergy nodes.
        /// </summary>
        [NonSerialized]
        private int HoldKey;

        public bool IsSynergyNode;

        public int TAG;

        [OneWay]
        public List<SkillNode> NextNodes;

        public NodeState State { get; set; }

        public abstract void Update();

        public virtual void Execute(SkillNodeGraph skill)
        {
            // Filled only on the first Execute, so the replacements made by CallNext are not
            // overwritten.
            if(RunNextNodes.Count == 0)
                RunNextNodes.AddRange(NextNodes);

            HoldKey = skill.GetInstanceID();
            this.skill = skill;
            Attr = skill.Attr;
            Owner = skill.Owner;
            // Only the start node sets its own UKEY here. Every other node is given its UKEY by
            // its caller in CallNext.
            if (this == skill.StartNode)
            {
                UKEY = MakeUKey(this);
            }
            Begin();
        }

        public virtual void CallNext()
        {
            if (RunNextNodes != null && RunNextNodes.Count > 0)
            {
                for(int i = 0; i < RunNextNodes.Count; i++)
                {
                    SkillNode node = RunNextNodes[i];

                    // A successor that is still running cannot be started again as the same
                    // object.
                    if(node.State == NodeState.Active)
                    {
                        //需求1、协同技能只执行一次，只执行当次技能命中的那个协同技能。
                        //需求2、同一个技能，非协同技能连续执行多次那么，状态会跟着连续执行的次数而增加。
                        if (node.IsSynergyNode == false 
                            || (node.IsSynergyNode == true && node.HoldKey != HoldKey && node.HoldKey != 0))
                        {
                            int ukey = MakeUKey(node, i);
                            if(skill.Cache.ContainsKey(ukey))
                            {
                                // Takes any cached copy under the same key that is no longer
                                // active. Copies reach the cache only through End.
                                int idx = skill.Cache[ukey].FindIndex(n => n.State != NodeState.Active);
                                if (idx >= 0)
                                {
                                    node = skill.Cache[ukey][idx];
                                    skill.Cache[ukey].RemoveAt(idx);
                                }
                                else
                                {
                                    node = GameObject.Instantiate(node);
                                }
                            }
                            else
                            {
                                node = GameObject.Instantiate(node);
                            }
                        }
                    }

                    // Set even when the node is reused or new. For example, a start node with TAG
                    // 0 has UKEY 1; a successor with TAG 3 then gets 1 | 8 = 9.
                    node.UKEY = MakeUKey(node, i);

                    DoSomethingBeforeCallNext(node, i);

                    // CopyTo adds or overwrites keys but keeps the successor's other keys.
                    RuntimeAttr.CopyTo(node.RuntimeAttr);
                    node.Execute(skill);

                    // Later calls go to this instance.
                    RunNextNodes[i] = node;
                }
            }
        }

        protected virtual void ExecuteNext()
        {
            CallNext();

            // Successors are run before State is reset and RuntimeAttr is cleared, because
            // CallNext copies RuntimeAttr into them.
            State = NodeState.None;
            // The graph only queues the removal and applies it at the start of its next OnUpdate.
            skill.RemoveExecuteNode(this);
            RuntimeAttr.Clear();
        }

        public virtual void DoSomethingBeforeCallNext(SkillNode node, int index)
        {
        }

        public int MakeUKey(SkillNode node, int index = 0)
        {
            // Keys stay distinct only for TAG 0 to 31, because C# uses only the low five bits of
            // an int shift count.
            if(node != this)
                return UKEY | (1 << node.TAG);
            return (1 << node.TAG);
        }

        protected virtual void Begin()
        {
            State = NodeState.Active;
            skill.AddExecuteNode(this);
        }

        protected virtual void End()
        {
            State = NodeState.Finish;

            List<SkillNode> cache = null;
            // Synergy nodes are never cached, so CallNext never hands them out as reusable copies.
            if(!IsSynergyNode)
            {
                if(!skill.Cache.TryGetValue(UKEY, out cache))
                {
                    cache = new List<SkillNode>();
                    skill.Cache[UKEY] = cache;
                }
                cache.Add(this);
            }
            ExecuteNext();
        }

        public enum NodeState
        {
            None,
            Active,
            Finish
        }
    }
}
