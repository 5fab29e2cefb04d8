/*
 * Plays clip through the owner's SoundPlay when the node begins, and ends on the first Update.
 */
using UnityEngine;
namespace Skill
{
    public class PlaySoundNode : SkillNode
    {
        public string inputPosRTkey;
        public AudioClip clip;
        private Vector3 position;

        protected override void Begin()
        {
            base.Begin();
            Owner.SoundPlay(clip);
        }

        public override void Update()
        {
            End();
        }

        protected override void End()
        {
            base.End();
        }
    }
}
