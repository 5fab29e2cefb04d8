/*
 * An AI selection step that looks at the skills not on cooldown and keeps those whose raise
 * condition is distance. It tests each one's compare rule against the distance from the owner to
 * its visible target and adds the heaviest match to the graph's CanUseSkills. The ready-skill
 * dictionary is read from the shared values under NOT_COOLING_SKILLS_KEY, where an earlier step
 * must have stored it. End, which runs the next steps, is called only when a skill matches. With
 * no target, no dictionary or no match, the node returns and the chain stops here.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Skill
{
    public class DistanceRaiseWayNode : SkillsAINode
    {
        [System.NonSerialized]
        private float value;
        [System.NonSerialized]
        List<SkillsAIGraph.StRTInfo> raiseSkills;
        /// <summary>
        /// compareType and value are overwritten for each candidate in the loop, so after Begin
        /// they hold the rule of the last skill tested.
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
            // The list is kept on the node and cleared, so candidates from an earlier run do not
            // carry over.
            if (raiseSkills == null)
                raiseSkills = new List<SkillsAIGraph.StRTInfo>();
            else
                raiseSkills.Clear();

            {
                Dictionary<int, SkillsAIGraph.StRTInfo>.Enumerator enm = dictNotCoolingSkills.GetEnumerator();
                while(enm.MoveNext())
                {
                    var item = enm.Current;
                    if (item.Value.item.RCond.eRType == ERaiseCondition.Distance)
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
                Vector3 targetPos = Owner.BlackBoard.VisibleTarget.Position;
                switch (compareType)
                {
                    case ECompareType.LESSER:
                        {
                            Vector3 distance = targetPos - Owner.Position;
                            // Comparing squared lengths avoids a square root. With value 5, the
                            // test passes when the squared distance is under 25, that is, when the
                            // target is nearer than 5.
                            isInCondition = distance.sqrMagnitude < value * value;
                        }
                        break;
                    case ECompareType.GREATER:
                        {
                            // GREATER works the same way. With value 5, it needs a squared
                            // distance over 25.
                            isInCondition = (targetPos - Owner.Position).sqrMagnitude > value * value;
                        }
                        break;
                    case ECompareType.EQUAL:
                        {
                            // EQUAL is a tolerance test on the real distance. With value 5, any
                            // distance strictly between 4.8 and 5.2 matches.
                            isInCondition = Mathf.Abs(Vector3.Distance(targetPos, Owner.Position) - value) < 0.2f;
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
                // Only one candidate is added, so this step gives CanUseSkills at most one entry
                // per run.
                skill.CanUseSkills.Add(chosen);
                End();
            }
        }
    }
}
