/*
 * Finishes on its first update, handing control straight to its next nodes.
 */
using UnityEngine;

namespace Skill
{
    public class CallNext : SkillNode
    {
        public override void Update()
        {
            End();
        }
    }
}
