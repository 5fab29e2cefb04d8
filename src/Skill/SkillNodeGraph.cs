/*
 * Runs a skill's node graph on a launcher. Execute takes the launcher's shared values and owner,
 * starts StartNode, and subscribes OnUpdate to the launcher's update event. Each OnUpdate first
 * drops the nodes queued for removal, then updates the nodes still running, and unsubscribes once
 * none are left. Cache holds finished node instances by UKEY for SkillNode.CallNext to reuse.
 */
using SkillNodeInspector;
using SkillSystem;
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Skill
{
    [CreateAssetMenu]
    public class SkillNodeGraph : ScriptableObject
    {

        [Graph("StartNode")]
        public List<SkillNode> OneWayNodes;

        [NonSerialized]
        private SkillLauncher launcher;

        [SerializeField]
        public SkillNode StartNode;

        [NonSerialized]
        public SkillShareAttr Attr;

        [NonSerialized]
        private List<SkillNode> CurrRunNodes = new List<SkillNode>();

        [NonSerialized]
        private List<SkillNode> NeedRemoveNodes = new List<SkillNode>();

        [NonSerialized]
        public Dictionary<int, List<SkillNode>> Cache = new Dictionary<int, List<SkillNode>>();

        [HideInInspector]
        public SkillData SkillConfig;

        public Agent Owner { get; private set; }

        [HideInInspector]
        public bool IsCastAnimationEnd;

        public void OnUpdate()
        {
            // Removal is put off until here so that a node ending inside Update does not change
            // CurrRunNodes while the loop below walks it.
            for(int i = 0; i < NeedRemoveNodes.Count; i++)
            {
                if (CurrRunNodes.Contains(NeedRemoveNodes[i]))
                    CurrRunNodes.Remove(NeedRemoveNodes[i]);
            }
            NeedRemoveNodes.Clear();

            // Count is read on every pass, so nodes added during this loop are updated in the same
            // frame.
            for (int i = 0; i < CurrRunNodes.Count; i++)
            {
                CurrRunNodes[i].Update();
            }
            if(CurrRunNodes.Count <= 0)
            {
                launcher.OnUpdate -= OnUpdate;
            }
        }

        public void Execute(SkillLauncher m_launcher)
        {
            launcher = m_launcher;
            Attr = m_launcher.SharedAttr;
            Owner = m_launcher.Owner;

            IsCastAnimationEnd = false;
            // Nodes that finish inside Begin are already queued for removal before the
            // subscription below.
            StartNode.Execute(this);
            

            // Removing first leaves exactly one subscription if Execute runs again before the
            // graph finishes.
            launcher.OnUpdate -= OnUpdate;
            launcher.OnUpdate += OnUpdate;
        }

        public void AddExecuteNode(SkillNode node)
        {
            if(CurrRunNodes.Contains(node) == false)
            {
                CurrRunNodes.Add(node);
            }
        }

        public void RemoveExecuteNode(SkillNode node)
        {
            if(CurrRunNodes.Contains(node))
            {
                NeedRemoveNodes.Add(node);
            }
        }

        public bool IsComplete()
        {
            return CurrRunNodes.Count == 0;
        }

        public bool IsCastAniEnd()
        {
            return IsCastAnimationEnd;
        }

        public void Stop()
        {

        }
    }
}
