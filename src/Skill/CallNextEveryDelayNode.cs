/*
 * Fires its next nodes again and again at a fixed interval for a set total time, then finishes.
 * Begin resets the countdown and the reference time, and can fire once straight away. Each Update
 * counts restTime down by frame time and compares level time against lastTime.
 */
using UnityEngine;

namespace Skill
{
    public class CallNextEveryDelayNode : SkillNode
    {
        public float totalTime;
        public float delayTime;
        public bool IsExecImmediately;
        private float restTime;
        private float lastTime;

        protected override void Begin()
        {
            base.Begin();

            if(IsExecImmediately)
            {
                CallNext();
            }
            restTime = totalTime;
            lastTime = Time.timeSinceLevelLoad;
        }

        public override void Update()
        {
            restTime -= Time.deltaTime;
            if (restTime < 0.0f)
            {
                End();
            }
            else if(Time.timeSinceLevelLoad - lastTime >= delayTime)
            {
                CallNext();
                // Moving lastTime forward by delayTime, instead of setting it to now, keeps a long
                // frame from pushing every later call back.
                lastTime += delayTime;
            }
        }
        protected override void End()
        {
            base.End();
        }
    }
}
