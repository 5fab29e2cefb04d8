/*
 * Aims and moves the locally controlled vehicle body. It reads the blackboard's desired rotation,
 * fire target and move direction, and moves through a CharacterController. HandleRotation assumes
 * that a current weapon with a shot transform exists. It writes the fire direction, flipped to
 * agree with the muzzle, and can clamp gun pitch to limitUDRot. Move converts input through
 * TankEyes, smooths it, scales it by heading and pushes the controller.
 */
using UnityEngine;

public class ComponentOtherOwnerBody : MonoBehaviour
{
	[SerializeField]
	private Transform darbetteSpine;

	[SerializeField]
	private Transform gunbetteSpine;

	[SerializeField]
	private Transform body;

	private TankEyes eyes;

	private CharacterController controller;

	[SerializeField]
	private Vector2 limitUDRot;

	private Quaternion finalRotation;

	private Quaternion gunRotation;

	private Quaternion darRotation;

	private Vector3 gunRot;

	private float rotSpeed = 20f;

	private Vector3 _Velocity = Vector3.zero;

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
		eyes = GetComponent<TankEyes>();
		controller = GetComponent<CharacterController>();
	}

	private void Update()
	{
		if (Owner.IsAlive && !Owner.BlackBoard.DontUpdate)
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
			Quaternion rotation = body.rotation;
			transform.rotation = Quaternion.Slerp(transform.rotation, finalRotation, RotationSpeed * Time.deltaTime);
			body.rotation = rotation;
		}
		// Uses the weapon and its shot transform without a null check, so both must exist while
		// the agent updates.
		Owner.BlackBoard.Desires.FireShotPos = Owner.WeaponComponent.GetCurrentWeapon().ShotTransform.position;
		Vector3 forward = Owner.BlackBoard.Desires.FireTargetPlace - Owner.BlackBoard.Desires.FireShotPos;
		Owner.BlackBoard.FireDir = forward;
		// If the aim vector points behind the muzzle, it is negated so FireDir faces forward.
		if (Vector3.Dot(forward, Owner.WeaponComponent.GetCurrentWeapon().ShotTransform.forward) < 0f)
		{
			Owner.BlackBoard.FireDir = -forward;
		}
		Vector3 fireTargetPlace = Owner.BlackBoard.Desires.FireTargetPlace;
		if (darbetteSpine != null)
		{
			Vector3 toTarget = fireTargetPlace - darbetteSpine.position;
			Vector3 projected = Vector3.ProjectOnPlane(toTarget, darbetteSpine.up);
			darRotation = Quaternion.LookRotation(projected, darbetteSpine.up);
			darbetteSpine.rotation = Quaternion.Slerp(darbetteSpine.rotation, darRotation, RotationSpeed * Time.deltaTime);
		}
		if (gunbetteSpine != null)
		{
			Vector3 toTarget = fireTargetPlace - gunbetteSpine.position;
			Vector3 projected = Vector3.ProjectOnPlane(toTarget, gunbetteSpine.right);
			gunRotation = Quaternion.LookRotation(projected, gunbetteSpine.up);
			gunbetteSpine.rotation = Quaternion.Slerp(gunbetteSpine.rotation, gunRotation, RotationSpeed * 0.33f * Time.deltaTime);
			if (limitUDRot.magnitude > 0f)
			{
				gunRot = gunbetteSpine.localEulerAngles;
				// Converts the pitch to a signed angle: 350 degrees gives DeltaAngle 10, negated
				// to -10, while 10 degrees stays 10. This lets the clamp work in plus or minus
				// degrees.
				gunRot.x = -Mathf.DeltaAngle(gunRot.x, 360f);
				gunRot.x = Mathf.Clamp(gunRot.x, limitUDRot.x, limitUDRot.y);
				gunRot.y = 0f;
				gunRot.z = 0f;
				gunbetteSpine.localEulerAngles = gunRot;
			}
		}
	}

	protected void HandleMovement()
	{
		Owner.BlackBoard.MoveDir = Owner.BlackBoard.Desires.MoveDirection;
		Move(Owner.BlackBoard.MoveDir);
	}

	public void HandleAction(AgentAction a)
	{
	}

	protected bool Move(Vector3 velocity)
	{
		Owner.BlackBoard.MotionType = MotionEnumType.None;
		// Only an owner with zero input stops here; other agents carry on, so their smoothed
		// velocity decays toward zero.
		if (velocity == Vector3.zero && Owner.IsOwner)
		{
			return false;
		}
		velocity = eyes.ToMove(velocity) * Time.deltaTime * Owner.BlackBoard.RealMaxRunSpeed;
		// Blends toward the new velocity by deltaTime times 5, which is about 0.083 per frame at
		// 60 fps.
		_Velocity = Vector3.Lerp(_Velocity, velocity, Time.deltaTime * 5f);
		velocity = _Velocity;
		Vector3 localVelocity = Vector3.zero;
		localVelocity = body.InverseTransformDirection(velocity);
		Vector3 normalized = localVelocity.normalized;
		float forwardFactor = Vector3.Dot(normalized, Vector3.forward);
		// Forward motion is scaled by the cosine of its angle from the body's forward, so pure
		// sideways input moves nothing, and any backward input runs at 0.4.
		if (forwardFactor < 0f)
		{
			forwardFactor = 0.4f;
		}
		velocity = forwardFactor * velocity;
		// The extra downward unit each move keeps the controller pressed to the ground.
		controller.Move(velocity + Vector3.down);
		// The body turns by 10 times the sideways speed and the spine turns back by the same
		// amount, keeping the turret's heading.
		body.Rotate(0f, localVelocity.x * 10f, 0f);
		darbetteSpine.Rotate(0f, -localVelocity.x * 10f, 0f);
		Owner.BlackBoard.MotionType = MotionEnumType.Run;
		return true;
	}
}
