/*
 * Turns a human agent toward its desired yaw each frame and keeps its fire direction current. The
 * yaw difference between the current and desired rotation is summed over frames, and when the sum
 * passes a limit a Rotate action is queued on the blackboard, unless an action point is on. No
 * further Rotate action is queued until the queued one stops being active. Separately, the
 * transform is lerped to the desired yaw whenever the difference is non-zero, or snapped to it in
 * first-person.
 */
using System;
using UnityEngine;

public class ComponentBody : MonoBehaviour
{
    private AgentActionRotate actionRotate;
    private float rotattionDiff;
    private Quaternion finalRotation = new Quaternion();

    private float rotSpeed = 15.0f;

    protected AgentHuman Owner { get; set; }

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

    private void Start()
    {
        Owner = GetComponent<AgentHuman>();
    }

    /// <summary>
    /// Degrees of yaw that must build up before a turn is queued: 5 at an action point, 10 for
    /// agents whose IsOwner is true, 60 for all others.
    /// </summary>
    private float GetRotationDiffLimit()
    {
        if (Owner.BlackBoard.ActionPointOn)
            return 5;

        if (Owner.IsOwner)
            return 10;

        return 60;
    }

    private void Update()
    {
        if (!Owner.IsAlive)
        {
            rotattionDiff = 0;
            return;
        }

        var ownerRot = Owner.Transform.rotation;
        float diffY = ownerRot.eulerAngles.y - Owner.BlackBoard.Desires.Rotation.eulerAngles.y;

        if (actionRotate == null)
        {
            float Limit = GetRotationDiffLimit();

            // Tiny differences are treated as zero, so the sum resets instead of slowly growing.
            if (diffY < 0.001f && diffY > -0.001f) diffY = 0;

            diffY = UnGfx.ClampEulerAngle(diffY);
            if (diffY == 0)
                rotattionDiff = 0;
            else
                rotattionDiff += Mathf.Abs(diffY);

            if ((rotattionDiff > Limit) && !Owner.BlackBoard.ActionPointOn)
            {
                actionRotate = AgentActionFactory.Create(AgentActionFactory.Type.Rotate) as AgentActionRotate;
                // Agents whose IsOwner is false and that are steered by a NavMeshAgent with
                // updateRotation on use the opposite mapping from sign to turn direction.
                if (!Owner.IsOwner && Owner.NavMeshAgent && Owner.NavMeshAgent.updateRotation)
                {
                    actionRotate.Rotation = (diffY >= 0) ? RotationType.Left : RotationType.Right;
                }
                else
                {
                    actionRotate.Rotation = (diffY <= 0) ? RotationType.Left : RotationType.Right;
                }

                Owner.BlackBoard.ActionAdd(actionRotate);
                rotattionDiff = 0;
            }
        }

        // Frames with no elapsed time are skipped. The lerp fraction is RotationSpeed times
        // deltaTime, for example 15 × 1/60 = 0.25 at 60 fps.
        if (diffY != 0 && Time.deltaTime > Mathf.Epsilon)
        {
            finalRotation.eulerAngles = new Vector3(0, Owner.BlackBoard.Desires.Rotation.eulerAngles.y, 0);
            if (Owner.BlackBoard.isFirstFps)
            {
                Owner.Transform.rotation = finalRotation;
            }
            else
            {
                Owner.Transform.rotation = Quaternion.Lerp(Owner.Transform.rotation, finalRotation, RotationSpeed * Time.deltaTime);
            }
        }

        if (Owner.IsOwner)
        {
            Owner.BlackBoard.FireDir = Owner.BlackBoard.Desires.FireTargetPlace - Owner.BlackBoard.Desires.FireShotPos;
        }
        else
        {
            Owner.BlackBoard.FireDir = Owner.BlackBoard.Desires.Rotation * Vector3.forward;
        }


        // Once the queued Rotate action is no longer active, it is dropped and the sum is reset so
        // a new turn can be queued.
        if (actionRotate != null && !actionRotate.IsActive())
        {
            rotattionDiff = 0;
            actionRotate = null;
        }
    }
}
