/*
 * Shakes the main camera's rotation with DOTween and ends on the first Update.
 */
using DG.Tweening;
using UnityEngine;
namespace Skill
{
    public class ShakeCameraNode : SkillNode
    {
        public Vector3 amount;
        public float time;
        public int vibrato;
        public float randomness;
        private Tweener tweener;

        protected override void Begin()
        {
            base.Begin();
            if (tweener == null)
            {
                // The tween is built once with auto-kill off, so it survives completion and can be
                // restarted on each Begin. time, vibrato and randomness are fixed at that first
                // build, while amount is passed again before every restart.
                tweener = Camera.main.transform.DOShakeRotation(time, amount, vibrato, randomness).SetAutoKill(false) as Tweener;
            }
            if (tweener != null)
            {
                tweener.ChangeEndValue(amount, true).Restart();
            }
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
