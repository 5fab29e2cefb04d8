/*
 * Plays a clip and ends once a set fraction of it has passed. Begin resolves the Animation
 * component and the clip state, cross-fades the clip in and works out how long to wait. Update
 * then ends the node on whichever stop condition comes first.
 */
using UnityEngine;
namespace Skill
{
    public class PlayAnimNode : SkillNode
    {
        public AnimationClip clip;
        public float CALL_NEXT_TIME;
        public bool dontInTerrupt;

        public string inputAnimNode = "EMPTY";

        private AnimationState state;
        private Animation animation;
        private float delayTime;
        private float lastTime;

        protected override void Begin()
        {
            base.Begin();
            delayTime = 0f;
            lastTime = Time.timeSinceLevelLoad;
            // The state is looked up again only when the clip name changes. A found Animation
            // component is kept, and the owner's component is used when no node key is set or its
            // Transform is missing.
            if (state == null || !state.clip.name.Equals(clip.name))
            {
                if (!string.IsNullOrEmpty(inputAnimNode) && !inputAnimNode.Equals("EMPTY"))
                {
                    Transform node = Attr[inputAnimNode] as Transform;
                    if (node != null)
                    {
                        animation = node.GetComponent<Animation>();
                    }
                }
                if (animation == null)
                {
                    animation = Owner.GetComponent<Animation>();
                }
                state = animation[clip.name];
            }
            if (state != null)
            {
                if (animation.IsPlaying(state.clip.name))
                {
                    // With dontInTerrupt, a clip that is already playing runs on untouched.
                    // Otherwise the clip restarts on layer 5 with a 0.1 s cross-fade.
                    if (!dontInTerrupt)
                    {
                        animation[state.clip.name].layer = 5;
                        animation.CrossFadeQueued(clip.name, 0.1f, QueueMode.PlayNow);
                    }
                }
                else
                {
                    animation[state.clip.name].layer = 5;
                    animation.CrossFadeQueued(clip.name, 0.1f, QueueMode.PlayNow);
                }
                // Seconds left until the cut point: a 2 s clip with CALL_NEXT_TIME 0.5 and
                // state.time 0.4 gives 1.0 - 0.4 = 0.6 s.
                delayTime = state.length * CALL_NEXT_TIME - state.time % state.length;
            }
        }

        public override void Update()
        {
            if (animation == null || state == null ||
                Time.timeSinceLevelLoad - lastTime >= delayTime ||
                state.normalizedTime % 1f >= CALL_NEXT_TIME ||
                !animation.IsPlaying(clip.name))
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
