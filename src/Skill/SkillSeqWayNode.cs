/*
 * Steps through the model's fixed skill sequence. It offers the current entry once the delay since
 * this node's last pick has passed and the skill is off cooldown. The sequence position is stored
 * in the shared values under SKILL_SEQ_INDEX, so it carries over between runs and only moves on
 * after a pick.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Skill
{
    public class SkillSeqWayNode : SkillsAINode
    {
        private Dictionary<int, SkillsAIGraph.StRTInfo> notCoolingSkills;

        [System.NonSerialized]
        private float lastExecTime;
        protected override void Begin()
        {
            base.Begin();

            notCoolingSkills = Attr[SkillsAIGraph.NOT_COOLING_SKILLS_KEY] as Dictionary<int, SkillsAIGraph.StRTInfo>;

            int skillIndex = 0;
            if (Attr.ContainsKey(SkillsAIGraph.SKILL_SEQ_INDEX))
                skillIndex = (int)Attr[SkillsAIGraph.SKILL_SEQ_INDEX];

            // Modulo wraps the position. With 3 entries and index 4, entry 1 is used. skillSeqs
            // must not be empty; SkillsAIGraph.Execute checks this.
            int curSeq = skillIndex % Owner.BlackBoard.ModelData.skillSeqs.Count;
            int localSkillID = Owner.BlackBoard.ModelData.skillSeqs[curSeq];

            float seqDelay = 0.0f;
            if (curSeq > 0)
            {
                int seqDelaySize = Owner.BlackBoard.ModelData.delaySeqs.Count;
                // Delay number curSeq - 1 applies before entry curSeq, wrapping over delaySeqs.
                // The first entry has no delay.
                if (seqDelaySize > 0)
                    seqDelay = Owner.BlackBoard.ModelData.delaySeqs[(curSeq - 1) % seqDelaySize];
            }

            if(Time.timeSinceLevelLoad - lastExecTime >= seqDelay 
                || Time.timeSinceLevelLoad - lastExecTime < 0)
            {
                if (notCoolingSkills != null)
                {
                    SkillsAIGraph.StRTInfo value = null;
                    if (notCoolingSkills.TryGetValue(localSkillID, out value))
                    {
                        // The weight is written onto the shared cooldown entry, so it stays 10 in
                        // later runs as well.
                        value.weight = 10f;
                        skill.CanUseSkills.Add(value);
                        skillIndex++;
                        //修改SeqIndex
                        Attr[SkillsAIGraph.SKILL_SEQ_INDEX] = skillIndex;
                        lastExecTime = Time.timeSinceLevelLoad;
                        End();
                    }
                }
            }
        }

        protected override void End()
        {
            base.End();
        }
    }
}
