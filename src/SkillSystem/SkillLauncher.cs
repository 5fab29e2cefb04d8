/*
 * Runs an agent's skills as node graphs in response to ReleaseSkill actions raised on the agent's
 * blackboard. ReleaseSkill takes a graph from a per-id cache, or clones a preloaded default graph,
 * or loads the asset named by the skill data, then records it in skills under its action. Update
 * polls each active graph, marks its action successful when the graph completes, flags the end of
 * the cast animation, and returns finished graphs to the cache for reuse. Default graphs load
 * asynchronously from Start, so a default skill released before loading finishes falls through to
 * the data lookup.
 */
using LuaInterface;
using Skill;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace SkillSystem
{
    public class SkillLauncher : MonoBehaviour
    {
        public Agent Owner { get; private set; }

        public delegate void OnUpdateCall();
        public OnUpdateCall OnUpdate;

        [SerializeField, HideInInspector]
        public SkillShareAttr SharedAttr;

        Dictionary<int, SkillNodeGraph> defaultSkillGraphs;
        Dictionary<AgentActionReleaseSkill, SkillNodeGraph> skills;
        List<AgentActionReleaseSkill> needRemoveSkillList;
        Dictionary<int, List<SkillNodeGraph>> skillCache;

        [SerializeField]
        SkillsAIGraph skillAIGraph;

        void Awake()
        {
            Owner = GetComponent<Agent>();           
            Owner.BlackBoard.ActionHandler += HandleAction;
            // InitDefault dereferences the serialized SharedAttr, so it must be assigned on the
            // component.
            InitDefault();
            skills = new Dictionary<AgentActionReleaseSkill, SkillNodeGraph>();
            skillCache = new Dictionary<int, List<SkillNodeGraph>>();
            needRemoveSkillList = new List<AgentActionReleaseSkill>();
            defaultSkillGraphs = new Dictionary<int, SkillNodeGraph>();
        }

        void Start()
        {
            Client.StartMonoCoroutine(LoadSkillRes());
        }

        /// <summary>
        /// Loads default graphs one at a time, polling each frame. The same instance goes into the
        /// reuse cache and into defaultSkillGraphs as the template for later clones.
        /// </summary>
        IEnumerator LoadSkillRes()
        {
            if (Owner.BlackBoard.ModelData == null)
                yield break;
            foreach (var kv in Owner.BlackBoard.ModelData.defaultSkills)
            {
                var skillId = kv.Key;
                var skillData = kv.Value;
                var req = Resources.LoadAsync<SkillNodeGraph>("ConfigSkill/" + skillData.graphData);
                while(!req.isDone)
                {
                    yield return 0;
                }
                var graph = (SkillNodeGraph)Instantiate(req.asset);
                Resources.UnloadAsset(req.asset);
                List<SkillNodeGraph> graphs;
                if (!skillCache.TryGetValue(skillId, out graphs))
                {
                    graphs = new List<SkillNodeGraph>();
                    skillCache[skillId] = graphs;
                }
                graph.SkillConfig = skillData;
                graphs.Add(graph);
                defaultSkillGraphs[skillId] = graph;
                yield return 0;
            }
        }

        void InitDefault()
        {
            SharedAttr.InitDefault();
        }

        void HandleAction(AgentAction action)
        {
            if (action.Type == AgentActionFactory.Type.ReleaseSkill)
            {
                var action2 = action as AgentActionReleaseSkill;
                ReleaseSkill(action2);
            }
        }

        void Update()
        {
            // OnUpdate is skipped when its Target is null, which excludes a delegate bound to a
            // static method.
            if (OnUpdate != null && OnUpdate.Target != null)
                OnUpdate();

            if(skills.Count > 0)
            {
                // Finished actions are collected here and removed after the loop, because removing
                // from skills during enumeration would invalidate the enumerator.
                var itor = skills.GetEnumerator();
                while(itor.MoveNext())
                {
                    var kv = itor.Current;
                    if(kv.Value.IsComplete())
                    {
                        kv.Key.SetSuccess();
                        needRemoveSkillList.Add(kv.Key);
                    }
                    if(kv.Value.IsCastAniEnd())
                    {
                        kv.Key.IsCastAnimationEnd = true;
                    }
                }
            }

            for(int i = 0; i < needRemoveSkillList.Count;i++)
            {
                int skillId = needRemoveSkillList[i].SkillId;
                List<SkillNodeGraph> graphCache;
                if (!skillCache.TryGetValue(skillId, out graphCache))
                {
                    graphCache = new List<SkillNodeGraph>();
                    skillCache[skillId] = graphCache;
                }
                // Ids of 10000 and above keep their graph in the cache while it runs, so without
                // this check it would be added a second time.
                if (!graphCache.Contains(skills[needRemoveSkillList[i]]))
                    graphCache.Add(skills[needRemoveSkillList[i]]);

                skills.Remove(needRemoveSkillList[i]);
            }
            needRemoveSkillList.Clear();
        }

        void ReleaseSkill(AgentActionReleaseSkill action)
        {
            int skillId = action.SkillId;
            // With AutoRelease and id 0, the AI graph chooses the skill. A result of 0 casts
            // nothing and marks the cast animation ended at once.
            if(action.AutoRelease && skillAIGraph != null && skillId == 0)
            {
                int outSkillId = skillAIGraph.Execute(this);
                skillId = outSkillId;
            }
            if(skillId == 0)
            {
                action.IsCastAnimationEnd = true;
                return;
            }


            List<SkillNodeGraph> graphCache = null;
            if (skillCache.TryGetValue(skillId, out graphCache) && graphCache != null && graphCache.Count > 0)
            {
                skills[action] = graphCache[0];
                skills[action].Execute(this);
                // Ids below 10000 take the graph out of the cache while it runs. Ids of 10000 and
                // above leave it there, so one shared instance is executed again on each release.
                if(skillId < 10000) graphCache.RemoveAt(0);
                return;
            }

            SkillNodeGraph defaultSkill=null;
            if(defaultSkillGraphs.TryGetValue(skillId,out defaultSkill)) //default skill
            {
                var newGraph = Instantiate<SkillNodeGraph>(defaultSkill);
                newGraph.SkillConfig = Owner.BlackBoard.ModelData.defaultSkills[skillId];
                skills[action] = newGraph;
                skills[action].Execute(this);
                return;
            }

            // This is the last fallback: a null entry or a missing asset leaves the action
            // unregistered, so Update never completes it.
            var sd = DataCenter.Instance.SkillDataDB[skillId];
            if (sd != null)
            {
                var graph = Resources.Load<SkillNodeGraph>("ConfigSkill/" + sd.graphData);
                if(graph != null)
                {
                    var newGraph = Instantiate<SkillNodeGraph>(graph);
                    Resources.UnloadAsset(graph);
                    newGraph.SkillConfig = sd;
                    skills[action] = newGraph;
                    skills[action].Execute(this);
                    // Only ids of 10000 and above start a cache here. Lower ids are cached when
                    // Update returns their finished graph.
                    if (skillId >= 10000)
                    {
                        graphCache = new List<SkillNodeGraph>();
                        graphCache.Add(newGraph);
                        skillCache[skillId] = graphCache;
                    }                    
                }               
            }
        }

        void OnDestroy()
        {
            if(skillAIGraph != null)
            {
                Resources.UnloadAsset(skillAIGraph);
            }
        }
    }
}
