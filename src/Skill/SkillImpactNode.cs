/*
 * Applies a one-time health change to an agent taken from RuntimeAttr and ends on the first
 * Update. When the skill has a config, its impact type and value replace the inspector fields.
 * CheckAffect filters the target by team or by identity. A full-screen UI effect message is sent
 * when target.IsOwner is true.
 */
using UnityEngine;
namespace Skill
{
    public class SkillImpactNode : SkillNode
    {
        public enum EAffectType
        {
            Bad,

            Good,

            Self,

            All
        }

        public string targetAgentSTKey;

        public ESkillImpactType skillImpact;

        public EAffectType affectType;

        public UIEfxType uiEfxType = UIEfxType.None;

        public float uiEfxShowTime;

        private Agent target;

        public float impactValue;

        protected override void Begin()
        {
            base.Begin();
            target = null;
            if (!string.IsNullOrEmpty(targetAgentSTKey))
            {
                target = RuntimeAttr[targetAgentSTKey] as Agent;
            }
            // The config values are written into the public fields, so they remain there after
            // this run.
            if (skill.SkillConfig != null)
            {
                var skillItem = skill.SkillConfig;
                skillImpact = (ESkillImpactType)skillItem.impactType;
                impactValue = skillItem.impactValue;
            }
            if (skillImpact == ESkillImpactType.HP)
            {
                if (target != null)
                {
                    if (CheckAffect())
                    {
                        // Negative values deal damage equal to their magnitude and positive values
                        // heal. -20 deals 20 damage, while +30 on 90 health with a maximum of 100
                        // ends at 100. Healing skips targets that are not alive.
                        if (impactValue < 0f)
                        {
                            target.TakeDamage(Owner, -impactValue, DamageType.Normal, DamageWayType.Normal, target.Position, Vector3.zero, 0, 0, BodyPart.Body, false);
                        }
                        else
                        {
                            if (target.IsAlive)
                            {
                                target.BlackBoard.Health += impactValue;
                                target.BlackBoard.Health = Mathf.Min(target.BlackBoard.Health, target.BlackBoard.BaseSetup.MaxHealth);
                            }
                        }
                    }
                }
            }

            // This check ignores CheckAffect and the impact type, so the UI effect is shown even
            // when no health change was made.
            if (uiEfxType != UIEfxType.None && target && target.IsOwner)
            {
                Messenger.Broadcast<UIEfxType, float>("MSG_PLAY_UI_FULLSCREEN_EFX", uiEfxType, uiEfxShowTime);
            }
        }

        private bool CheckAffect()
        {
            // Bad requires a different team, Good the same team, and Self the owner itself. All,
            // and any other value, accepts the target.
            if (affectType == EAffectType.Bad)
            {
                if (Owner.Team == target.Team)
                {
                    return false;
                }
                return true;
            }
            else if (affectType == EAffectType.Good)
            {
                if (Owner.Team == target.Team)
                {
                    return true;
                }
                return false;
            }
            else if (affectType == EAffectType.Self)
            {
                if (Owner == target)
                {
                    return true;
                }
                return false;
            }
            return true;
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
