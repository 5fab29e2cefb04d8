/*
 * Counts down _DELAY_TIME and then sets skill.IsCastAnimationEnd. End resets the countdown to -1,
 * and that is what makes the next Begin reload it.
 */
using UnityEngine;
namespace Skill
{
    public class CastAnimationEndNode : SkillNode
    {
        public float _DELAY_TIME;

        private float delayTime = -1f;

        protected override void Begin()
        {
            base.Begin();
            if (delayTime < 0.0f)
            {
                delayTime = _DELAY_TIME;
            }
            // A delay of 0.001 or less ends the node during Begin, before any countdown runs.
            if (_DELAY_TIME <= 0.001f)
            {
                End();
            }
        }

        public override void Update()
        {
            delayTime -= Time.deltaTime;
            if (delayTime <= 0f)
            {
                End();
                skill.IsCastAnimationEnd = true;
            }
        }

        protected override void End()
        {
            base.End();
            delayTime = -1f;
        }
    }
}
