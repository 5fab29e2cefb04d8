/*
 * Watches a clip in the owner's Animation component and ends when the clip's loop position reaches
 * CALL_NEXT_TIME, or at once when the clip is not playing.
 */
using UnityEngine;
namespace Skill
{
    public class CheckAnimNode : SkillNode
    {
        public AnimationClip clip;

        public float CALL_NEXT_TIME;

        private AnimationState state;

        private Animation animation;

        protected override void Begin()
        {
            base.Begin();
            if (state == null)
            {
                animation = Owner.GetComponent<Animation>();
                state = animation[clip.name];
            }
        }

        public override void Update()
        {
            if ((bool)animation && animation.IsPlaying(clip.name))
            {
                // Only the fractional part of normalizedTime counts, so looping clips work:
                // CALL_NEXT_TIME 0.6 and normalizedTime 2.63 give 0.63, which is inside the
                // 0.1-wide window.
                if (state.normalizedTime % 1f >= CALL_NEXT_TIME && state.normalizedTime % 1f < CALL_NEXT_TIME + 0.1f)
                {
                    End();
                }
            }
            else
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
