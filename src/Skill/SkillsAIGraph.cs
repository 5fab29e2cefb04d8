/*
 * Chooses which skill an agent uses next. Execute runs the step chain from StartNode, and those
 * steps fill CanUseSkills. It then returns the id of the heaviest candidate and stamps that
 * candidate's lastExecTime, so the cooldown step treats it as cooling. It returns 0 when no
 * sequence is set up or no candidate was found.
 */
using SkillNodeInspector;
using SkillSystem;
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Skill
{
    [CreateAssetMenu]
    public class SkillsAIGraph : ScriptableObject
    {
        public static readonly string NOT_COOLING_SKILLS_KEY = "NOT_COOLING_SKILLS_KEY";
        public static readonly string CD_SKILLCDS_KEY = "SKILLS_CD_KEY";
        public static readonly string SKILL_SEQ_INDEX = "SKILL_SEQ_INDEX";
        [Graph("StartNode")]
        public List<SkillsAINode> OneWayNodes;
        public SkillsAINode StartNode;
        [NonSerialized]
        private SkillLauncher launcher;
        [NonSerialized]
        public SkillShareAttr Attr;

        /// <summary>
        /// Filled by the steps during StartNode.Execute. The cooldown step empties it at the start
        /// of each pass.
        /// </summary>
        [NonSerialized]
        public List<StRTInfo> CanUseSkills = new List<StRTInfo>();
        
        public Agent Owner { get; private set; }
        public SkillLauncher Launcher { get { return launcher; } }

        public int Execute(SkillLauncher m_launcher)
        {
            launcher = m_launcher;

            Attr = m_launcher.SharedAttr;
            Owner = m_launcher.Owner;
            // Without a sequence, nothing runs, which also keeps SkillSeqWayNode from dividing by
            // zero.
            if(Owner.BlackBoard.ModelData.skillSeqs.Count == 0)
            {
                return 0;
            }
            
            StartNode.Execute(this);

            if(CanUseSkills.Count == 0)
                return 0;

            int skillID = 0;
            StRTInfo chosen = null;
            for(int i = 0; i < CanUseSkills.Count; i++)
            {
                if (chosen == null)
                {
                    chosen = CanUseSkills[i];
                }
                else if(chosen.weight < CanUseSkills[i].weight)
                {
                    chosen = CanUseSkills[i];
                }
            }
            skillID = chosen.item.id;
            // Stamped on the shared table entry itself, so FirstCDAINode sees it on the next pass.
            chosen.lastExecTime = Time.timeSinceLevelLoad;
            return skillID;
        }

        public class StRTInfo
        {
            public float weight;
            public SkillData item;
            public float lastExecTime = -10;
            public float cd = 10;
        }
    }
}
