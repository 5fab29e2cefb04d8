/*
 * Implements the non-player agent (the one with collider, sound and effect handling) on top of the
 * Agent base class. Awake registers HandleAction on the blackboard and resets the world-state
 * flags, which leaves the blackboard with DontUpdate set. Activate must run before the agent acts,
 * and Deactivate or Reset stops it again. Death, suicide and injury actions arrive through
 * HandleAction and trigger effects and sounds. All sounds pass through SoundPlay, which skips
 * clips when the main camera is out of range or the EnableSound cvar is off. LateUpdate plays step
 * sounds while the agent runs and then calls UpdateAgent.
 */
using UnityEngine;

public class AgentOther : Agent
{
	/// <summary>
	/// Time, measured by Time.timeSinceLevelLoad, after which the next step sound may play;
	/// LateUpdate pushes it forward after each step.
	/// </summary>
	private float stepTime;

	[SerializeField]
	private float DisappearTime = 1f;

	public ComponentVehicler VehiclerLocal { get; private set; }

	public override bool IsFriend(Agent agent)
	{
        if (agent == null)
        {
            return false;
        }

        return Team == agent.Team;
	}

	public override Transform GetTransformTarget()
	{
		return null;
	}

	public override void TransMoveDirection(ref Vector3 dir)
	{
		// Keeps only the yaw, so a tilted agent still turns input on the horizontal plane; with a
		// yaw of 90 degrees, forward (0,0,1) becomes (1,0,0).
		Quaternion quaternion = Quaternion.Euler(new Vector3(0f, base.transform.rotation.eulerAngles.y, 0f));
		dir = quaternion * dir;
	}

	public override bool IsAlive
	{
		get
		{
			// Positive health alone is not enough; a deactivated object counts as dead.
			return BlackBoard.Health > 0f && GameObject.activeSelf;
		}
	}

	public override bool IsVisible
	{
		get
		{
			return GameObject && GameObject.activeSelf;
		}
	}

	public override void SoundPlay(AudioClip clip)
	{
		if (Audio != null)
		{
			// Compares squared distances to avoid a square root; with maxDistance 20, any camera
			// more than 400 squared units away silences the clip.
			if (Audio.maxDistance * Audio.maxDistance < Vector3.SqrMagnitude(Position - Camera.main.transform.position))
			{
				return;
			}
			if (!CVar.GetSafeCvar("EnableSound", false).Boolean)
			{
				return;
			}
			if ((bool)clip)
			{
				Audio.PlayOneShot(clip);
			}
		}
	}

	public override Vector3 ChestPosition
	{
		get
		{
			return Transform.position + base.transform.up * 1.5f;
		}
	}

	protected virtual void Awake()
	{
		Initialize();
        WeaponComponent = GetComponent<ComponentWeapons>();
		AnimSet = GetComponent<AnimSet>();
		VehiclerLocal = GetComponent<ComponentVehicler>();
		// This subscription routes the blackboard's death, suicide and injury actions to
		// HandleAction.
		BlackBoard.ActionHandler += new AgentBlackBoard.AgentActionHandler(HandleAction);
		BlackBoard.Desires.Rotation = Transform.rotation;
		ResetAgent();
	}

	public override void Reset()
	{
		ResetAgent();
		EnableCollisions(isActive: true);
	}

	private void ResetAgent()
	{
		if (NavMeshAgent != null)
		{
			NavMeshAgent.enabled = false;
		}
		StopAllCoroutines();
		// Clears the blackboard before the world-state flags are rebuilt, so no earlier goal or
		// event carries over.
		BlackBoard.Reset();
		WorldState.Reset();
		WorldState.SetProperty(PropertyKey.Start, value: true);
		WorldState.SetProperty(PropertyKey.AtTargetPos, value: true);
		WorldState.SetProperty(PropertyKey.WeaponLoaded, value: false);
		WorldState.SetProperty(PropertyKey.Start, value: true);
		WorldState.SetProperty(PropertyKey.AtTargetPos, value: true);
		// The current position becomes the target node, which matches AtTargetPos being true.
		WorldState.SetProperty(PropertyKey.TargetNode, Position);
		WorldState.SetProperty(PropertyKey.KillTarget, value: false);
		WorldState.SetProperty(PropertyKey.LookingAtTarget, value: false);
		WorldState.SetProperty(PropertyKey.UseWorldObject, value: false);
		WorldState.SetProperty(PropertyKey.PlayAnim, value: false);
		WorldState.SetProperty(PropertyKey.InDodge, value: false);
		WorldState.SetProperty(PropertyKey.WeaponLoaded, value: false);
		WorldState.SetProperty(PropertyKey.SeeEnemy, value: false);
		WorldState.SetProperty(PropertyKey.Event, EventTypes.None);
		WorldState.SetProperty(PropertyKey.AheadOfEnemy, value: false);
		WorldState.SetProperty(PropertyKey.EnemyLookingAtMe, value: false);
		WorldState.SetProperty(PropertyKey.InWeaponRange, value: false);
		WorldState.SetProperty(PropertyKey.InMeleeRange, value: false);
		// Set last so that a freshly reset agent stays idle until Activate clears it.
		BlackBoard.DontUpdate = true;
	}

	public override void Activate()
	{
		if (!IsOwner && Animation != null)
		{
			Animation.cullingType = AnimationCullingType.BasedOnRenderers;
		}
		BlackBoard.Desires.Rotation = Transform.rotation;
		// Points the aim 1000 units straight ahead of the current facing, so aiming starts level
		// with the body.
		BlackBoard.Desires.FireTargetPlace = Transform.position + Transform.rotation * Vector3.forward * 1000f;
		BlackBoard.DontUpdate = false;
		EnableCollisions(isActive: true);
	}

	public virtual void Deactivate()
	{
		BlackBoard.DontUpdate = true;
	}

	public override void Injure(Agent humanAttacker, float damage, DamageType dType, DamageWayType od, Vector3 pos, Vector3 impulse, BodyPart bodyPart)
	{
		base.Injure(humanAttacker, damage, dType, od, pos, impulse, bodyPart);
		if (BlackBoard.ReactOnHits)
		{
			// The hit effect faces back along the incoming impulse.
			Vector3 hitDir = (impulse * -1f).normalized;
			CombatEffectsManager.Instance.PlayHitEffect(GameObject, pos, hitDir, ProjectileType.Bullet, this);
		}
	}

	public override void Die(Agent attacker, Vector3 pos, Vector3 impuls, float damage, DamageType dType, BodyPart bodyPart, DamageWayType wayType, int weaponID, float disappearTime = -1f)
	{
		if (IsOwner)
		{
			Messenger.Broadcast("MSG_DRIVE_VEHICLER", false);
		}
		// The disappearTime argument is replaced by the DisappearTime field.
		base.Die(attacker, pos, impuls, damage, dType, bodyPart, wayType, weaponID, DisappearTime);
	}

	public void HandleAction(AgentAction a)
	{
		if (a.Type == AgentActionFactory.Type.Death)
		{
			AgentActionDeath agentActionDeath = a as AgentActionDeath;
			CombatEffectsManager.Instance.PlayDeathEffect(DeathFX, Position, (agentActionDeath.Impulse * -1f).normalized);
			SoundPlay(DeathSound);
		}
		else if (a.Type == AgentActionFactory.Type.Suicide)
		{
			KillOneSelf();
			a.SetSuccess();
		}
		else if (a.Type == AgentActionFactory.Type.Injury)
		{
			SoundPlay(InjuriesSound);
		}
	}

	protected virtual void KillOneSelf()
	{
		// Uses the agent itself as the attacker, with 10000 damage and a zero impulse.
		Die(this, base.transform.position, Vector3.zero, 10000f, DamageType.Normal, BodyPart.Body, DamageWayType.Collision, 0, DisappearTime);
	}

	public override void EnableCollisions(bool isActive)
	{
		Collider[] componentsInChildren = GameObject.GetComponentsInChildren<Collider>();
		for (int i = 0; i < componentsInChildren.Length; i++)
		{
			componentsInChildren[i].enabled = isActive;
		}
		// Handles the root collider apart from the children's colliders.
		Collider component = GetComponent<Collider>();
		if (component != null)
		{
			component.enabled = isActive;
		}
	}

	public override void EnableRagdoll(bool enable)
	{
	}

	protected virtual void LateUpdate()
	{
		// The delay is 80% of the run step range; with run delays of 0.5 to 1.0 s, steps come 0.4
		// to 0.8 s apart.
		if (stepTime < Time.timeSinceLevelLoad && BlackBoard.MotionType == MotionEnumType.Run)
		{
			SoundPlay(StepSound);
			stepTime = Time.timeSinceLevelLoad + Random.Range(BlackBoard.StepsSetup.RunMinDelay * 0.8f, BlackBoard.StepsSetup.RunMaxDelay * 0.8f);
		}
		UpdateAgent();
	}
}
