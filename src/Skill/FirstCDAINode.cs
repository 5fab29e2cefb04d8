/*
 * Builds a cooldown table for the model's default skills and filters it down to the skills that
 * are ready now. It publishes both the ready set and the full table to the shared values for the
 * later AI steps. It then empties the graph's usable-skill list and runs the next steps. The table
 * lives on the node between runs. SkillsAIGraph.Execute stamps lastExecTime on the chosen entry,
 * which is what makes that skill show as cooling here on the next run.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Skill
{
    /// <summary>
    /// Keeps cooldown data for the model's default skills and publishes the ready ones to the
    /// shared values.
    /// </summary>
    public class FirstCDAINode : SkillsAINode
    {
        [System.NonSerialized]
        private Dictionary<int, SkillsAIGraph.StRTInfo> skillCDs;
        [System.NonSerialized]
        private Dictionary<int, SkillsAIGraph.StRTInfo> legals;
        protected override void Begin()
        {
            base.Begin();

            Dictionary<int, SkillData> defaultSkills = Owner.BlackBoard.ModelData.defaultSkills;
            // Kept between runs, so the time set on chosen skills holds their cooldown; only new
            // skills get fresh entries.
            if (skillCDs == null)
                skillCDs = new Dictionary<int, SkillsAIGraph.StRTInfo>();

            Dictionary<int, SkillData>.Enumerator enm = defaultSkills.GetEnumerator();
            while(enm.MoveNext())
            {
                var item = enm.Current;
                SkillData config = item.Value;
                SkillsAIGraph.StRTInfo info = null;
                // Existing entries are left as they are, so their lastExecTime carries over.
                // Skills that leave defaultSkills are never removed from the table and stay in it.
                if (!skillCDs.TryGetValue(config.id, out info))
                {
                    info = new SkillsAIGraph.StRTInfo();
                    info.item = config;
                    info.weight = config.weight;
                    info.cd = config.cd;
                    // Starting at -cd makes a new skill ready at once. With cd 4 at level time 0,
                    // the elapsed time is 0 - (-4) = 4, which is at least 4.
                    info.lastExecTime = -config.cd;
                    skillCDs[config.id] = info;
                }
            }
            enm.Dispose();

            if (legals == null)
                legals = new Dictionary<int, SkillsAIGraph.StRTInfo>();
            else
                legals.Clear();

            {
                var enm2 = skillCDs.GetEnumerator();
                while(enm2.MoveNext())
                {
                    var item = enm2.Current;
                    SkillsAIGraph.StRTInfo info = item.Value;
                    // A negative elapsed time, where lastExecTime is ahead of the current level
                    // time, also counts as ready.
                    if (Time.timeSinceLevelLoad - info.lastExecTime >= info.cd
                        || Time.timeSinceLevelLoad - info.lastExecTime < 0)
                    {
                        legals[item.Key] = item.Value;
                    }
                }
                enm2.Dispose();
            }

            // The same dictionary objects are stored each run, so steps that read them see this
            // run's contents.
            Attr[SkillsAIGraph.NOT_COOLING_SKILLS_KEY] = legals;
            Attr[SkillsAIGraph.CD_SKILLCDS_KEY] = skillCDs;
            // Emptied here so the steps that follow start from an empty candidate list.
            skill.CanUseSkills.Clear();

            End();
        }
    }
}
