/*
 * Drives a stationary or nav-moving shooter AI against the current player agent
 * (LevelSys.GetCurOwner). Activate loads attack timing from the enemy AI table and lets the
 * blackboard update. After that, LateUpdate chooses each frame between three cases: chasing inside
 * guard range, standing still to fire in bursts inside attack range, or holding fire. The burst
 * state sits in FireData and is timed with Time.realtimeSinceStartup. Fire turns the blackboard's
 * current aim desires into an attack action.
 */
using System;
using UnityEngine;

public class ComponentBattery : MonoBehaviour
{
	/// <summary>
	/// Holds burst timing in seconds; the burst length and the gap between bursts are measured from
	/// beginFireTime.
	/// </summary>
	private class FireData
	{
		public float minTime;

		public float maxTime;

		public float minIntervalTime;

		public float maxIntervalTime;

		public float fireTime = 3f;

		public float fireInterval = 0.5f;

		public float lastFireTime;

		public float beginFireTime;

		public float fireIdleTime = 3f;
	}

	private Agent agentTarget;

	private Agent Owner;

	private EnemyAttr enemyAttr;

	private EnemyAi enemyAI;

	private bool bActive;

	private FireData fireData = new FireData();

	private NavMeshAgent navMesh;

	public void Activate()
	{
		bActive = true;
        // Needs Awake to have set Owner; enemyAI stays null until this runs, so the range checks
        // return false before Activate.
        enemyAttr = Owner.BlackBoard.ModelData.EAttr;
		enemyAI = DataCenter.Instance.EnemyAiDB[enemyAttr.aiId];
		// The attackTime string is expected to hold at least two numbers, read as the minimum and
		// maximum burst length.
		System.Collections.Generic.List<float> attackTimes = Utility.Str2FloatList(enemyAI.attackTime);
		fireData.minTime = attackTimes[0];
		fireData.maxTime = attackTimes[1];
		System.Collections.Generic.List<float> attackIntervals = Utility.Str2FloatList(enemyAI.attackInterval);
		fireData.minIntervalTime = attackIntervals[0];
		fireData.maxIntervalTime = attackIntervals[1];
		navMesh = Owner.Transform.GetComponent<NavMeshAgent>();
        Owner.BlackBoard.DontUpdate = false;
	}

	public void Deactivate()
	{
		bActive = false;
        Owner.BlackBoard.DontUpdate = true;
    }

	protected void Awake()
	{
		Owner = GetComponent<Agent>();
	}

	public bool CanFire()
	{
		if (Owner.WeaponComponent.GetCurrentWeapon().ClipAmmo == 0)
		{
			// An empty clip only clears the WeaponLoaded flag; the timing checks below still
			// decide the result.
			Owner.WorldState.SetProperty(PropertyKey.WeaponLoaded, value: false);
		}
		float realtimeSinceStartup = Time.realtimeSinceStartup;
		// Returns true only when fireInterval has passed since the last shot, the current burst
		// window has ended, the weapon is not busy and the owner allows firing.
		if (realtimeSinceStartup - fireData.lastFireTime > fireData.fireInterval && realtimeSinceStartup - fireData.beginFireTime > fireData.fireTime && !Owner.WeaponComponent.GetCurrentWeapon().IsBusy() && Owner.CanFire())
		{
			return true;
		}
		return false;
	}

	public bool IsInFireTime()
	{
		float elapsed = Time.realtimeSinceStartup - fireData.beginFireTime;
		if (elapsed <= fireData.fireTime)
		{
			return true;
		}
		return false;
	}

	public bool IsInGuardDist()
	{
		agentTarget = LevelSys.Instance.GetCurOwner();
		// Re-reads the player each call, so the distance always refers to the current owner.
		float distance = Math.Abs(Vector3.Distance(Owner.Transform.position, agentTarget.Transform.position));
		if (enemyAI != null && distance <= enemyAI.guardRange)
		{
			return true;
		}
		return false;
	}

	public bool IsInShootDist()
	{
		agentTarget = LevelSys.Instance.GetCurOwner();
		float distance = Math.Abs(Vector3.Distance(Owner.Transform.position, agentTarget.Transform.position));
		if (enemyAI != null && distance <= enemyAI.attackRange)
		{
			return true;
		}
		return false;
	}

	private void LookAtPos(Vector3 pos)
	{
		Owner.BlackBoard.Desires.FireShotPos = Owner.WeaponComponent.GetCurrentWeapon().ShotTransform.position;
		Owner.BlackBoard.Desires.FireTargetPlace = pos;
	}

	private void LookAtTarget()
	{
		agentTarget = LevelSys.Instance.GetCurOwner();
		Vector3 vector = agentTarget.Position - Owner.Position;
		Owner.BlackBoard.Desires.FireShotPos = Owner.WeaponComponent.GetCurrentWeapon().ShotTransform.position;
		Owner.BlackBoard.Desires.FireTargetPlace = agentTarget.Position;
		vector.Normalize();
		Owner.BlackBoard.Desires.Rotation = Quaternion.LookRotation(vector);
	}

	private void MoveToPos(Vector3 vecPos, float speed)
	{
		agentTarget = LevelSys.Instance.GetCurOwner();
		// MoveDirection copies the target's facing, while the nav agent itself steers toward
		// vecPos.
		Owner.BlackBoard.Desires.MoveDirection = agentTarget.Forward;
		navMesh.speed = speed;
		navMesh.enabled = true;
		navMesh.destination = vecPos;
	}

	private void StopMove()
	{
		// Does nothing if Activate found no NavMeshAgent.
		if (navMesh != null)
		{
			navMesh.enabled = false;
			Owner.BlackBoard.Desires.MoveDirection = Vector3.zero;
		}
	}

	protected void LateUpdate()
	{
		if (!bActive || !Owner.IsAlive || AgentBlackBoard.BaseSettings.StopAI)
		{
			StopMove();
		}
		else
		{
			agentTarget = LevelSys.Instance.GetCurOwner();
			if (!agentTarget.IsAlive)
			{
				Owner.BlackBoard.Desires.WeaponTriggerOn = false;
			}
			else if (!IsInShootDist())
			{
				if (IsInGuardDist() || LevelSys.Instance.GetEnemysTarget())
				{
					// Only moves a nav agent with a near-zero stopping distance;
					// MoveToPos enables it, so a disabled agent is started again here.
					if (navMesh != null && navMesh.stoppingDistance < 0.1f)
					{
						LookAtTarget();
						Vector3 vecPos = Utility_GameObject.AdjustPosition(agentTarget.Transform.position);
						MoveToPos(vecPos, Owner.BlackBoard.RealMaxRunSpeed);
					}
				}
				Owner.BlackBoard.Desires.WeaponTriggerOn = false;
			}
			else
			{
				StopMove();
				float elapsed = Time.realtimeSinceStartup - fireData.beginFireTime;
				Vector3 position = agentTarget.transform.position;
				// Fires each allowed frame inside the burst window. Once elapsed time passes
				// fireIdleTime plus fireInterval (3.5 s by default), it starts a new random-length
				// burst and fires at once. With bounds 1 to 2 s, a burst might last 1.5 s, then a
				// pause follows until 3.5 s after the burst began.
				if (IsInFireTime())
				{
					if (Owner.CanFire())
					{
						Owner.BlackBoard.Desires.FireShotPos = Owner.WeaponComponent.GetCurrentWeapon().ShotTransform.position;
						Owner.BlackBoard.Desires.FireTargetPlace = position;
						Fire();
					}
				}
				else if (elapsed > fireData.fireIdleTime + fireData.fireInterval)
				{
					fireData.beginFireTime = Time.realtimeSinceStartup;
					fireData.fireTime = UnityEngine.Random.Range(fireData.minTime, fireData.maxTime);
					Owner.BlackBoard.Desires.FireShotPos = Owner.WeaponComponent.GetCurrentWeapon().ShotTransform.position;
					Owner.BlackBoard.Desires.FireTargetPlace = position;
					Fire();
				}
				else
				{
					// Between bursts the aim still tracks the target, so the next burst starts on
					// target.
					Owner.BlackBoard.Desires.FireShotPos = Owner.WeaponComponent.GetCurrentWeapon().ShotTransform.position;
					Owner.BlackBoard.Desires.FireTargetPlace = position;
				}
			}
		}
	}

	private void Fire()
	{
		// Stamps the shot time that CanFire's interval check reads.
		fireData.lastFireTime = Time.realtimeSinceStartup;
		AgentActionAttack attack = AgentActionFactory.Create(AgentActionFactory.Type.Attack) as AgentActionAttack;
		attack.FromPos = Owner.BlackBoard.Desires.FireShotPos;
		attack.TargetPos = Owner.BlackBoard.Desires.FireTargetPlace;
		// Built from the current desires, so FireShotPos and FireTargetPlace must be set before
		// the call.
		attack.AttackDir = attack.TargetPos - attack.FromPos;
		Owner.BlackBoard.ActionAdd(attack);
	}
}
