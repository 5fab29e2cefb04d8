/*
 * An AI selection step that looks at the skills not on cooldown and keeps those whose raise
 * condition is an HP limit. It tests each one's compare rule against the owner's health as a
 * fraction of max health and adds the heaviest match to the graph's CanUseSkills. It reads the
 * ready-skill dictionary from the shared values under NOT_COOLING_SKILLS_KEY. It calls End, and so
 * runs the next steps, only on a match. With no visible target, no dictionary or no match, it
 * returns and the chain stops here.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Skill
{
    public class HpRaiseWayNode : SkillsAINode
    {
        [System.NonSerialized]
        private float value;
        [System.NonSerialized]
        List<SkillsAIGraph.StRTInfo> raiseSkills;
        /// <summary>
        /// compareType and value are rewritten for each candidate, so after Begin they hold the
        /// rule of the last skill tested.
        /// </summary>
        [System.NonSerialized]
        ECompareType compareType = ECompareType.LESSER;
        protected override void Begin()
        {
            base.Begin();

            if (Owner.BlackBoard.VisibleTarget == null)
            {
                return;
            }
            Dictionary<int, SkillsAIGraph.StRTInfo> dictNotCoolingSkills = Attr[SkillsAIGraph.NOT_COOLING_SKILLS_KEY] as Dictionary<int, SkillsAIGraph.StRTInfo>;
            if (dictNotCoolingSkills == null)
            {
                return;
            }
            // Reused and cleared so candidates from an earlier run do not carry over.
            if (raiseSkills == null)
                raiseSkills = new List<SkillsAIGraph.StRTInfo>();
            else
                raiseSkills.Clear();

            {
                Dictionary<int, SkillsAIGraph.StRTInfo>.Enumerator enm = dictNotCoolingSkills.GetEnumerator();
                while(enm.MoveNext())
                {
                    var item = enm.Current;
                    if (item.Value.item.RCond.eRType == ERaiseCondition.HPLimit)
                    {
                        raiseSkills.Add(item.Value);
                    }
                }
                enm.Dispose();
            }

            if (raiseSkills.Count <= 0)
            {
                return;
            }
            SkillsAIGraph.StRTInfo chosen = null;
            for (int i = 0; i < raiseSkills.Count; i++)
            {
                compareType = raiseSkills[i].item.RCond.eCType;
                value = raiseSkills[i].item.RCond.value;
                bool isInCondition = false;
                switch (compareType)
                {
                    case ECompareType.LESSER:
                        {
                            // Health over MaxHealth is a ratio, so value is a fraction as well.
                            // Value 0.3 matches when health is below 30 percent of max.
                            isInCondition = Owner.BlackBoard.Health / Owner.BlackBoard.BaseSetup.MaxHealth < value;
                        }
                        break;
                    case ECompareType.GREATER:
                        {
                            isInCondition = Owner.BlackBoard.Health / Owner.BlackBoard.BaseSetup.MaxHealth > value;
                        }
                        break;
                    case ECompareType.EQUAL:
                        {
                            // EQUAL matches within 0.05. With value 0.5, any ratio strictly
                            // between 0.45 and 0.55 counts.
                            isInCondition = Mathf.Abs(Owner.BlackBoard.Health / Owner.BlackBoard.BaseSetup.MaxHealth - value) < 0.05f;
                        }
                        break;
                }
                if (isInCondition)
                {
                    if (chosen == null)
                    {
                        chosen = raiseSkills[i];
                    }
                    else if (chosen.weight < raiseSkills[i].weight)
                    {
                        chosen = raiseSkills[i];
                    }
                }
            }

            if (chosen != null)
            {
                skill.CanUseSkills.Add(chosen);
                End();
            }
        }
    }
}
