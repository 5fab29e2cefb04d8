/*
 * Waits a fixed or random number of seconds, then ends.
 */
using UnityEngine;
namespace Skill
{
    public class DelayTimeNode : SkillNode
    {
        public float _DELAY_TIME;
        public bool _IsRandomTime;

        private float delayTime;

        protected override void Begin()
        {
            base.Begin();
            if (!_IsRandomTime)
            {
                delayTime = _DELAY_TIME;
            }
            else
            {
                // The random wait is uniform from zero to _DELAY_TIME, so a value of 2 gives
                // anything from 0 to 2 seconds.
                delayTime = Random.Range(0f, _DELAY_TIME);
            }
        }

        public override void Update()
        {
            delayTime -= Time.deltaTime;
            // Anything under 0.001 counts as elapsed, so a zero delay ends on the first Update.
            if (delayTime < 0.001f)
            {
                End();
            }
        }

        protected override void End()
        {
            base.End();
        }
    }
}
