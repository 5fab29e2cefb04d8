using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A walking, shooting character: the hero, human enemies and the bots of the versus modes.
/// Besides what its components do with the actions put on it, it walks its Goto actions on the nav
/// mesh, switches weapons, turns to melee targets, plays hit and death sounds, and hands rolls and
/// played animations to its animation states. Like AgentOther it waits for Activate before its AI
/// runs.
/// </summary>
public class AgentHuman : Agent
{
    /// <summary>
    /// Only Roll and PlayAnim get states; any other type sent to StartAnimState fails.
    /// </summary>
    private readonly Dictionary<AgentActionFactory.Type, AnimState> animStates = new Dictionary<AgentActionFactory.Type, AnimState>();
    private AnimState curAnimState;
    private AgentActionGoTo gotoAction;
    private AgentAction reloadAction;
    private float stepTime;

    public CharacterController CharacterController { get; private set; }
    public Renderer Renderer { get; private set; }

    public override bool IsAlive
    {
        // A deactivated object counts as dead even with health left.
        get { return BlackBoard.Health > 0 && GameObject.activeSelf; }
    }

    public override bool IsVisible
    {
        get { return GameObject && GameObject.activeSelf; }
    }

    public override Vector3 ChestPosition
    {
        // Without a target transform, the chest is taken as 1.3 units along the agent's own up
        // axis.
        get { return TransformTarget != null ? TransformTarget.position : Transform.position + Transform.up * 1.3f; }
    }

    /// <summary>
    /// Agents of one team are friends, except in the free-for-all modes where the team is None.
    /// </summary>
    public override bool IsFriend(Agent target)
    {
        if (target == null)
        {
            return false;
        }
        return target == this || (Team != TeamType.None && Team == target.Team);
    }

    public override Transform GetTransformTarget()
    {
        return TransformTarget;
    }

    public override void TransMoveDirection(ref Vector3 dir)
    {
        // Only the yaw is applied, so a tilted body never tilts the move; at yaw 90, (0,0,1)
        // becomes (1,0,0).
        dir = Quaternion.Euler(0f, Transform.rotation.eulerAngles.y, 0f) * dir;
    }

    public override void SoundPlay(AudioClip clip)
    {
        // Sound stays off unless the EnableSound setting is on; the first caller of this setting
        // fixes its default.
        if (Audio != null && clip != null && CVar.GetSafeCvar("EnableSound", false).Boolean)
        {
            Audio.PlayOneShot(clip);
        }
    }

    public override void EnableCollisions(bool isActive)
    {
        for (int i = 0; Colliders != null && i < Colliders.Length; i++)
        {
            if (Colliders[i] != null)
            {
                Colliders[i].enabled = isActive;
            }
        }
        if (CharacterController != null)
        {
            CharacterController.enabled = isActive;
        }
    }

    public override void EnableRagdoll(bool enable)
    {
        if (RagdollRoot != null)
        {
            RagdollRoot.SetActive(enable);
        }
    }

    protected virtual void Awake()
    {
        Initialize();
        AnimSet = GetComponent<AnimSet>();
        CharacterController = GetComponent<CharacterController>();
        // The first body skinned mesh is preferred; otherwise any child renderer is used.
        Renderer = (BodySkinnerMeshs != null && BodySkinnerMeshs.Length > 0) ? BodySkinnerMeshs[0] : GetComponentInChildren<Renderer>();
        if (Animation != null)
        {
            animStates[AgentActionFactory.Type.Roll] = new AnimStateRoll(Animation, this);
            animStates[AgentActionFactory.Type.PlayAnim] = new AnimStatePlayAnim(Animation, this);
        }
        // The handler is only added here, so Reset and Activate can run many times without
        // subscribing twice.
        BlackBoard.ActionHandler += HandleAction;
        ResetAgent();
    }

    public override void Reset()
    {
        ResetAgent();
        // Turns collisions back on after a Death switched them off.
        EnableCollisions(true);
    }

    /// <summary>
    /// Sets every property the planner and the eyes read to its idle value and freezes the agent
    /// until Activate.
    /// </summary>
    private void ResetAgent()
    {
        StopAnimState();
        StopGoto();
        reloadAction = null;
        BlackBoard.Reset();
        Memory.Reset();
        WorldState.Reset();
        // Start marks a fresh agent; TargetNode is its own spot, so AtTargetPos is already true
        // and it has nowhere to walk.
        WorldState.SetProperty(PropertyKey.Start, true);
        WorldState.SetProperty(PropertyKey.Event, EventTypes.None);
        WorldState.SetProperty(PropertyKey.Wait, false);
        WorldState.SetProperty(PropertyKey.AtTargetPos, true);
        WorldState.SetProperty(PropertyKey.TargetNode, Position);
        WorldState.SetProperty(PropertyKey.KillTarget, false);
        WorldState.SetProperty(PropertyKey.WeaponLoaded, true);
        WorldState.SetProperty(PropertyKey.SeeEnemy, false);
        WorldState.SetProperty(PropertyKey.LookingAtTarget, false);
        WorldState.SetProperty(PropertyKey.AheadOfEnemy, false);
        WorldState.SetProperty(PropertyKey.EnemyLookingAtMe, false);
        WorldState.SetProperty(PropertyKey.InWeaponRange, false);
        WorldState.SetProperty(PropertyKey.InMeleeRange, false);
        WorldState.SetProperty(PropertyKey.InPatrolRange, false);
        WorldState.SetProperty(PropertyKey.LossTarget, false);
        WorldState.SetProperty(PropertyKey.RotateShoot, false);
        WorldState.SetProperty(PropertyKey.FightBack, false);
        WorldState.SetProperty(PropertyKey.UseGadget, false);
        WorldState.SetProperty(PropertyKey.UseWorldObject, false);
        WorldState.SetProperty(PropertyKey.PlayAnim, false);
        WorldState.SetProperty(PropertyKey.InDodge, false);
        BlackBoard.Desires.Rotation = Transform.rotation;
        // Keeps the AI still until Activate clears this.
        BlackBoard.DontUpdate = true;
    }

    public override void Activate()
    {
        // Other players' agents stop animating while no renderer shows them; the owner's keeps
        // animating.
        if (!IsOwner && Animation != null)
        {
            Animation.cullingType = AnimationCullingType.BasedOnRenderers;
        }
        BlackBoard.Desires.Rotation = Transform.rotation;
        // Aims 1000 units straight ahead of the eyes, so the first shot before any target goes
        // forward.
        BlackBoard.Desires.FireTargetPlace = EyePosition + Transform.forward * 1000f;
        BlackBoard.DontUpdate = false;
        EnableCollisions(true);
    }

    public override void UnInitialize()
    {
        StopAnimState();
        StopGoto();
    }

    public void HandleAction(AgentAction a)
    {
        // Actions already ended by an earlier handler are ignored.
        if (!a.IsActive())
        {
            return;
        }
        switch (a.Type)
        {
            case AgentActionFactory.Type.Death:
                StopAnimState();
                StopGoto();
                // Releases the trigger so a dead agent stops firing.
                BlackBoard.Desires.WeaponTriggerOn = false;
                EnableCollisions(false);
                SoundPlay(IsOwner ? DeathPlayerSound : DeathSound);
                break;
            case AgentActionFactory.Type.Injury:
                SoundPlay(IsOwner ? InjuriesPlayer : InjuriesSound);
                AgentActionInjury injury = a as AgentActionInjury;
                // Whoever hurts the agent is remembered, so that it can turn on them.
                if (injury.Attacker != null && injury.Attacker != this)
                {
                    AddFactToMemory(EventTypes.EnemyInjuredMe, injury.Attacker, 10, 0);
                }
                break;
            case AgentActionFactory.Type.WeaponChange:
                if (WeaponComponent != null)
                {
                    WeaponComponent.SwitchWeapons((a as AgentActionWeaponChange).weaponID);
                }
                break;
            case AgentActionFactory.Type.Reload:
                // Only remembered here; Update ends it once the weapon is no longer busy.
                reloadAction = a;
                break;
            case AgentActionFactory.Type.Melee:
                AgentActionMelee melee = a as AgentActionMelee;
                if (melee.Target != null)
                {
                    LookAt(melee.Target.Position);
                }
                // Melee must not be null; an empty list plays no sound.
                if (SoundSetup.Melee.Length > 0)
                {
                    SoundPlay(SoundSetup.Melee[Random.Range(0, SoundSetup.Melee.Length)]);
                }
                break;
            case AgentActionFactory.Type.Goto:
                StartGoto(a as AgentActionGoTo);
                break;
            case AgentActionFactory.Type.ReleaseSkill:
                // Nobody can cast without a launcher.
                if (GetComponent<SkillSystem.SkillLauncher>() == null)
                {
                    // With a launcher the action is left active for another handler to end.
                    a.SetFailed();
                }
                break;
            case AgentActionFactory.Type.Roll:
            case AgentActionFactory.Type.PlayAnim:
                StartAnimState(a);
                break;
        }
    }

    protected virtual void Update()
    {
        if (curAnimState != null)
        {
            curAnimState.Update();
            if (curAnimState.isFinished)
            {
                AnimState state = curAnimState;
                // Cleared before OnDeactivate, so a state started from inside it is not wiped out
                // afterwards.
                curAnimState = null;
                state.OnDeactivate();
            }
        }
        UpdateGoto();
        // A reload is over once the weapon is ready again.
        if (reloadAction != null && (!reloadAction.IsActive() || WeaponComponent == null || WeaponComponent.GetCurrentWeapon() == null || !WeaponComponent.GetCurrentWeapon().IsBusy()))
        {
            // A reload ended from outside is only forgotten; otherwise it succeeds here, and at
            // once if there is no weapon.
            if (reloadAction.IsActive())
            {
                reloadAction.SetSuccess();
            }
            reloadAction = null;
        }
    }

    protected virtual void LateUpdate()
    {
        // Step sounds play only while running, spaced by a random delay between RunMinDelay and
        // RunMaxDelay.
        if (stepTime < Time.timeSinceLevelLoad && BlackBoard.MotionType == MotionEnumType.Run)
        {
            SoundPlay(StepSound);
            stepTime = Time.timeSinceLevelLoad + Random.Range(BlackBoard.StepsSetup.RunMinDelay, BlackBoard.StepsSetup.RunMaxDelay);
        }
        UpdateAgent();
    }

    /// <summary>
    /// A running state may take the action over; otherwise the state for the action replaces it.
    /// An animation state moves the agent itself, so a walk under way is called off.
    /// </summary>
    private void StartAnimState(AgentAction action)
    {
        if (curAnimState != null && curAnimState.HandleNewAction(action))
        {
            return;
        }
        AnimState state;
        // An inactive action, or a type with no state, fails at once.
        if (!action.IsActive() || !animStates.TryGetValue(action.Type, out state))
        {
            action.SetFailed();
            return;
        }
        // The old state and any walk are stopped before the new state takes over.
        StopAnimState();
        StopGoto();
        curAnimState = state;
        state.OnActivate(action);
    }

    private void StopAnimState()
    {
        if (curAnimState != null)
        {
            AnimState state = curAnimState;
            curAnimState = null;
            state.Reset();
        }
    }

    private void StartGoto(AgentActionGoTo action)
    {
        // The owner's agent never walks on the nav mesh; its Goto fails at once.
        if (NavMeshAgent == null || IsOwner)
        {
            action.SetFailed();
            return;
        }
        StopGoto();
        gotoAction = action;
        // The obstacle is off while walking and goes back on in StopGoto.
        if (NavMeshObstacle != null)
        {
            NavMeshObstacle.enabled = false;
        }
        NavMeshAgent.enabled = true;
        NavMeshAgent.Resume();
        if (!action.DontChangeParameters)
        {
            // With DontChangeParameters the agent keeps whatever speed it already has.
            NavMeshAgent.speed = action.Motion == MotionEnumType.Walk ? BlackBoard.BaseSetup.MaxWalkSpeed : BlackBoard.RealMaxRunSpeed;
        }
        NavMeshAgent.updateRotation = action.UseNavMeshAgentRotation;
        NavMeshAgent.SetDestination(action.FinalPosition);
        // MotionType also drives the run step sounds in LateUpdate.
        BlackBoard.MotionType = action.Motion;
    }

    /// <summary>
    /// Ends the walk once the agent is within MinDistance of its end; a walk that someone else has
    /// ended stops the agent.
    /// </summary>
    private void UpdateGoto()
    {
        if (gotoAction == null)
        {
            return;
        }
        if (!gotoAction.IsActive() || !IsAlive)
        {
            StopGoto();
            return;
        }
        // While Stop is set, the walk stays active but is neither checked nor steered.
        if (BlackBoard.Stop)
        {
            return;
        }
        Vector3 left = gotoAction.FinalPosition - Position;
        // Height is ignored, so a point 0.5 away on the flat and 2 up counts as 0.5 away.
        left.y = 0;
        // The path's remaining distance is only trusted once the path has been computed.
        if (left.magnitude <= gotoAction.MinDistance || (!NavMeshAgent.pathPending && RemainingDistance <= gotoAction.MinDistance))
        {
            gotoAction.SetSuccess();
            StopGoto();
            return;
        }
        if (!gotoAction.UseNavMeshAgentRotation)
        {
            // Faces the way it moves; when standing still it faces the end point.
            LookAt(NavMeshAgent.velocity != Vector3.zero ? Position + NavMeshAgent.velocity : gotoAction.FinalPosition);
        }
        BlackBoard.Speed = NavMeshAgent.velocity.magnitude;
    }

    private void StopGoto()
    {
        if (gotoAction == null)
        {
            return;
        }
        if (gotoAction.IsActive())
        {
            // A walk cut short fails, so whoever waits on it sees it end.
            gotoAction.SetFailed();
        }
        gotoAction = null;
        if (NavMeshAgent != null && NavMeshAgent.enabled)
        {
            NavMeshAgent.Stop();
            NavMeshAgent.enabled = false;
        }
        if (NavMeshObstacle != null)
        {
            NavMeshObstacle.enabled = true;
        }
        BlackBoard.MotionType = MotionEnumType.None;
        BlackBoard.Speed = 0;
    }

    private void LookAt(Vector3 pos)
    {
        Vector3 dir = pos - Position;
        dir.y = 0;
        // A zero flat direction keeps the current rotation, since LookRotation needs a non-zero
        // vector.
        if (dir != Vector3.zero)
        {
            BlackBoard.Desires.Rotation = Quaternion.LookRotation(dir);
        }
    }
}
