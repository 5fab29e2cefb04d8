/*
 * Base class for the AI selection steps. Execute binds the graph, the shared values and the owner,
 * then calls Begin. End runs every next step in order and at once, copying this step's runtime
 * values into each one before it runs. A step that returns from Begin without calling End stops
 * the chain there.
 */
using SkillNodeInspector;
using System;
using System.Collections.Generic;
using UnityEngine;


namespace Skill
{
    [OneWay]
    public abstract class SkillsAINode : ScriptableObjectNode
    {
        [NonSerialized]
        protected Agent Owner;

        [OneWay]
        public List<SkillsAINode> NextNodes;

        [NonSerialized]
        protected SkillShareAttr Attr;

        [NonSerialized]
        public SkillRuntimeAttr RuntimeAttr = new SkillRuntimeAttr();

        [NonSerialized]
        protected SkillsAIGraph skill;

        public virtual void Execute(SkillsAIGraph skill)
        {
            this.skill = skill;
            Attr = skill.Attr;
            Owner = skill.Owner;
            Begin();
        }

        public virtual void ExecuteNext(SkillsAIGraph skill)
        {
            if(NextNodes != null && NextNodes.Count > 0)
            {
                for(int i = 0;i < NextNodes.Count;i++)
                {
                    SkillsAINode node = NextNodes[i];
                    RuntimeAttr.CopyTo(node.RuntimeAttr);
                    node.Execute(skill);
                }
            }
            // Cleared only after every successor has taken its copy.
            RuntimeAttr.Clear();
        }

        protected virtual void Begin()
        {
        }

        protected virtual void End()
        {
            ExecuteNext(skill);
        }
    }
}
