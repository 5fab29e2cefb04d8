using SkillSystem;
using UnityEngine;

/// <summary>
/// Faces the target and fires at it for a burst of GoapSetup.AttackTime seconds, then holds fire
/// for GoapSetup.AttackInterval seconds. An agent with skills first asks its launcher for one; the
/// gun waits until the cast animation is over.
/// </summary>
public class GOAPActionAttack : GOAPAction
{
    private float burstEndTime;
    private float endTime;
    private AgentActionReleaseSkill skill;

    public GOAPActionAttack(Agent owner) : base(GOAPActionType.Attack, owner, 1)
    {
        WorldPreconditions.SetProperty(PropertyKey.InWeaponRange, true);
        WorldPreconditions.SetProperty(PropertyKey.WeaponLoaded, true);
        WorldEffects.SetProperty(PropertyKey.KillTarget, true);
    }

    public override bool ValidateContextPreconditions()
    {
        return GetTarget() != null && Owner.WeaponComponent != null && Owner.WeaponComponent.GetCurrentWeapon() != null;
    }

    public override void Activate()
    {
        Vector2 attackTime = Owner.BlackBoard.GoapSetup.AttackTime;
        Vector2 attackInterval = Owner.BlackBoard.GoapSetup.AttackInterval;
        burstEndTime = Time.timeSinceLevelLoad + Random.Range(attackTime.x, attackTime.y);
        endTime = burstEndTime + Random.Range(attackInterval.x, attackInterval.y);

        skill = null;
        RoleAttr model = Owner.BlackBoard.ModelData;
        if (model != null && model.defaultSkills.Count > 0 && Owner.GetComponent<SkillLauncher>() != null)
        {
            skill = AgentActionFactory.Create(AgentActionFactory.Type.ReleaseSkill) as AgentActionReleaseSkill;
            Owner.BlackBoard.ActionAdd(skill);
            // With nothing to cast the launcher ends the cast at once and keeps no hold of the action.
            if (skill.IsActive() && skill.IsCastAnimationEnd)
            {
                skill.SetFailed();
                skill = null;
            }
        }
    }

    public override void Update()
    {
        Agent target = GetTarget();
        WeaponBase weapon = Owner.WeaponComponent.GetCurrentWeapon();
        if (target == null || weapon == null)
        {
            return;
        }

        Vector3 dir = target.Position - Owner.Position;
        dir.y = 0;
        if (dir != Vector3.zero)
        {
            Owner.BlackBoard.Desires.Rotation = Quaternion.LookRotation(dir);
        }
        Owner.BlackBoard.Desires.FireShotPos = weapon.ShotTransform != null ? weapon.ShotTransform.position : Owner.EyePosition;
        Owner.BlackBoard.Desires.FireTargetPlace = target.ChestPosition;

        if (skill != null)
        {
            if (skill.IsActive() && !skill.IsCastAnimationEnd)
            {
                return;
            }
            skill = null;
        }

        if (Time.timeSinceLevelLoad < burstEndTime && Owner.CanFire() && !weapon.IsBusy())
        {
            AgentActionAttack attack = AgentActionFactory.Create(AgentActionFactory.Type.Attack) as AgentActionAttack;
            attack.FromPos = Owner.BlackBoard.Desires.FireShotPos;
            attack.TargetPos = Owner.BlackBoard.Desires.FireTargetPlace;
            attack.AttackDir = attack.TargetPos - attack.FromPos;
            Owner.BlackBoard.ActionAdd(attack);
        }
    }

    public override void Deactivate()
    {
        skill = null;
    }

    /// <summary>
    /// An empty clip or a target that has left the range ends the attack.
    /// </summary>
    public override bool ValidateAction()
    {
        return GetTarget() != null && PreconditionsHold(Owner.WorldState);
    }

    public override bool IsActionComplete()
    {
        return skill == null && Time.timeSinceLevelLoad >= endTime;
    }
}
