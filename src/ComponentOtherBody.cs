/*
 * Aims and animates the turret parts of a nav-driven non-player vehicle each frame. The root yaws
 * toward the desired rotation while the body keeps its world rotation. The upper spine yaws and
 * the gun spine pitches toward the fire target, or toward the visible target when one exists. The
 * muzzle position and direction are written back to the blackboard. Movement comes from the
 * NavMeshAgent velocity and only sets the body sway and the Run motion type.
 */
using UnityEngine;

public class ComponentOtherBody : MonoBehaviour
{
	[SerializeField]
	private Transform darbetteSpine;

	[SerializeField]
	private Transform gunbetteSpine;

	[SerializeField]
	private Transform body;

	private Quaternion finalRotation;

	private Quaternion gunRotation;

	private Quaternion darRotation;

	private Vector3 gunRot;

	private float rotSpeed = 20f;

	protected AgentOther Owner { get; set; }

	private float RotationSpeed
	{
		get
		{
			return rotSpeed;
		}
		set
		{
			rotSpeed = value;
		}
	}

	private void Awake()
	{
		Owner = GetComponent<AgentOther>();
		Owner.BlackBoard.ActionHandler += new AgentBlackBoard.AgentActionHandler(HandleAction);
	}

	private void Update()
	{
		// Also skips agents whose squared weapon range is 0.1 or less.
		if (Owner.IsAlive && !Owner.BlackBoard.DontUpdate && !(Owner.BlackBoard.sqrWeaponRange <= 0.1f))
		{
			HandleRotation();
			HandleMovement();
		}
	}

	public virtual void Activate()
	{
	}

	public virtual void Deactivate()
	{
	}

	protected void HandleRotation()
	{
		finalRotation.eulerAngles = new Vector3(0f, Owner.BlackBoard.Desires.Rotation.eulerAngles.y, 0f);
		if (!(Time.deltaTime > Mathf.Epsilon))
		{
			return;
		}
		if (body != null)
		{
			// Saves the body rotation and restores it after turning the root, so only the parts
			// above the body follow the turn.
			Quaternion rotation = body.rotation;
			transform.rotation = Quaternion.Slerp(transform.rotation, finalRotation, RotationSpeed * Time.deltaTime);
			body.rotation = rotation;
		}
		Vector3 fireTargetPlace = Owner.BlackBoard.Desires.FireTargetPlace;
		if (Owner.BlackBoard.VisibleTarget != null)
		{
			fireTargetPlace = Owner.BlackBoard.VisibleTarget.TransformTarget.position;
		}
		if (darbetteSpine != null)
		{
			Vector3 toTarget = fireTargetPlace - darbetteSpine.position;
			// Projecting onto the spine's up plane gives a yaw-only look rotation.
			Vector3 projected = Vector3.ProjectOnPlane(toTarget, darbetteSpine.up);
			darRotation = Quaternion.LookRotation(projected, darbetteSpine.up);
			darbetteSpine.rotation = Quaternion.Slerp(darbetteSpine.rotation, darRotation, RotationSpeed * Time.deltaTime);
		}
		if (gunbetteSpine != null && darbetteSpine != null)
		{
			Vector3 toTarget = fireTargetPlace - gunbetteSpine.position;
			// The gun pitches on the plane across the upper spine's right axis, at a third of the
			// turn speed.
			Vector3 projected = Vector3.ProjectOnPlane(toTarget, darbetteSpine.right);
			gunRotation = Quaternion.LookRotation(projected, Vector3.up);
			gunbetteSpine.rotation = Quaternion.Slerp(gunbetteSpine.rotation, gunRotation, RotationSpeed * 0.33f * Time.deltaTime);
		}
		if (Owner.WeaponComponent != null && Owner.WeaponComponent.GetCurrentWeapon() != null && Owner.WeaponComponent.GetCurrentWeapon().ShotTransform != null)
		{
			Owner.BlackBoard.Desires.FireShotPos = Owner.WeaponComponent.GetCurrentWeapon().ShotTransform.position;
			Owner.BlackBoard.FireDir = Owner.WeaponComponent.GetCurrentWeapon().ShotTransform.forward;
		}
	}

	protected void HandleMovement()
	{
		if (Owner.NavMeshAgent != null)
		{
			// Scales the nav velocity by nav speed and deltaTime; a zero velocity sets MotionType
			// to None.
			Move(Owner.NavMeshAgent.velocity * Owner.NavMeshAgent.speed * Time.deltaTime);
		}
	}

	public void HandleAction(AgentAction a)
	{
	}

	protected bool Move(Vector3 velocity)
	{
		Owner.BlackBoard.MotionType = MotionEnumType.None;
		if (velocity == Vector3.zero)
		{
			return false;
		}
		Vector3 vector = Vector3.zero;
		if (body != null)
		{
			vector = body.InverseTransformDirection(velocity);
			// The body yaws by 20 times its local sideways velocity and the spine turns back by
			// the same amount, so the turret's heading does not change.
			body.Rotate(0f, vector.x * 20f, 0f);
		}
		if (darbetteSpine != null)
		{
			darbetteSpine.Rotate(0f, -vector.x * 20f, 0f);
		}
		Owner.BlackBoard.MotionType = MotionEnumType.Run;
		return true;
	}
}
