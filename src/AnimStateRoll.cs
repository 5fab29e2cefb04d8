/*
 * Moves an agent a fixed roll distance forward, backward, left or right along an eased path while
 * its roll animation plays, and marks the agent busy and not reacting to hits for that time.
 * Initialize picks the target point and the timings. Update then moves the agent each frame until
 * the move time runs out or movement is blocked, and the state finishes at 85% of the clip length,
 * before the 95% move time. Agents whose IsOwner is false move through their NavMeshAgent, and
 * their target is snapped to the end of a nav-mesh path. A roll that arrives during a roll
 * restarts the motion from the current position.
 */
using System;
using UnityEngine;

public class AnimStateRoll : AnimState
{
    private AgentActionRoll Action;
    private Vector3 startPosition;
    private Vector3 finalPosition;
    private float currentMoveTime;
    private float moveTime;
    /// <summary>
    /// Set once the eased movement has completed or cannot continue; after that, Update only waits
    /// for endOfStateTime.
    /// </summary>
    private bool positionOK;
    private float endOfStateTime;
    /// <summary>
    /// Allocated on the first path query and reused by later rolls.
    /// </summary>
    private NavMeshPath navMeshPath;

    public AnimStateRoll(Animation anims, Agent owner) : base(anims, owner)
    {
    }

    public override void OnActivate(AgentAction action)
    {
        base.OnActivate(action);
        Owner.BlackBoard.MotionType = MotionEnumType.Roll;
        Owner.BlackBoard.BusyAction = true;
        Owner.BlackBoard.ReactOnHits = false;
    }

    public override void OnDeactivate()
    {
        Owner.BlackBoard.BusyAction = false;
        Owner.BlackBoard.ReactOnHits = true;
        Owner.BlackBoard.MotionType = MotionEnumType.None;
        Action.SetSuccess();
        Action = null;
        base.OnDeactivate();

        // Undoes the nav-mesh setup that Initialize applies to agents whose IsOwner is false,
        // turning the agent back into an obstacle.
        if (!Owner.IsOwner)
        {
            Owner.NavMeshAgent.Stop();
            Owner.NavMeshAgent.enabled = false;
            Owner.NavMeshObstacle.enabled = true;
            Owner.NavMeshAgent.updateRotation = false;
        }
    }

    public override void Reset()
    {
        Owner.BlackBoard.MotionType = MotionEnumType.None;
        Owner.BlackBoard.BusyAction = false;
        Owner.BlackBoard.ReactOnHits = true;
        Action.SetSuccess();
        Action = null;
        base.Reset();
    }

    public override void Update()
    {
        if (!positionOK)
        {
            currentMoveTime += Time.deltaTime;
            if (currentMoveTime >= moveTime)
            {
                currentMoveTime = moveTime;
                positionOK = true;
            }

            // Fraction of the move that is done, from 0 to 1. For example, with moveTime 0.95 and
            // 0.475 s elapsed it is 0.5, and it is passed to UnGfx.Sinerp together with the start
            // and final points.
            float perc = currentMoveTime / moveTime;
            Vector3 Pos = UnGfx.Sinerp(startPosition, finalPosition, perc);
            Vector3 moveVec = Pos - transform.position;
            // The vertical difference is dropped so that this step moves the agent only
            // horizontally.
            moveVec.y = 0;

            if (Owner.IsOwner)
            {
                // A failed Move ends the movement phase early, but the state still runs until
                // endOfStateTime.
                if (!Move(moveVec, true))
                    positionOK = true;
            }
            else
            {
                Owner.NavMeshAgent.Move(moveVec);
            }

            // Stores the gap left between this frame's target point and the actual position after
            // moving.
            Owner.BlackBoard.Speed = (Pos - transform.position).magnitude;
        }

        if (endOfStateTime <= Time.timeSinceLevelLoad)
            isFinished = true;
    }

    public override bool HandleNewAction(AgentAction action)
    {
        // A roll during a roll completes the old action and starts again from the current position
        // in the new direction.
        if (action.Type == AgentActionFactory.Type.Roll)
        {
            if (Action != null)
            {
                Action.SetSuccess();
            }

            Initialize(action);
            return true;
        }

        return false;
    }

    protected override void Initialize(AgentAction action)
    {
        Action = action as AgentActionRoll;
        startPosition = transform.position;

        // Left and backward subtract the right and forward vectors; any other direction leaves
        // finalPosition at its value from the previous roll.
        switch (Action.Direction)
        {
            case DirectionType.Forward:
                finalPosition = startPosition + (Owner.Forward * Owner.BlackBoard.BaseSetup.RollDistance);
                break;

            case DirectionType.Right:
                finalPosition = startPosition + (Owner.Right * Owner.BlackBoard.BaseSetup.RollDistance);
                break;

            case DirectionType.Left:
                finalPosition = startPosition - (Owner.Right * Owner.BlackBoard.BaseSetup.RollDistance);
                break;

            case DirectionType.Backward:
                finalPosition = startPosition - (Owner.Forward * Owner.BlackBoard.BaseSetup.RollDistance);
                break;
        }

        string animName = Owner.AnimSet.GetRollAnim(Action.Direction);
        CrossFade(animName, 0.1f, PlayMode.StopSameLayer);
        Owner.SetDominantAnimName(animName);

        currentMoveTime = 0;
        // For a 1 s clip, movement runs for 0.95 s, but the state is marked finished at 0.85 s.
        moveTime = animation[animName].length * 0.95f;
        endOfStateTime = animation[animName].length * 0.85f + Time.timeSinceLevelLoad;
        positionOK = false;

        if (!Owner.IsOwner)
        {
            Owner.NavMeshObstacle.enabled = false;
            Owner.NavMeshAgent.enabled = true;
            Owner.NavMeshAgent.Resume();
            Owner.NavMeshAgent.updateRotation = true;
            // If no usable path is found, positionOK is set so the roll plays in place.
            if (!CalculatePath(ref finalPosition))
                positionOK = true;
        }
    }

    private bool CalculatePath(ref Vector3 finalPos)
    {
        if (navMeshPath == null)
        {
            navMeshPath = new NavMeshPath();
        }

        // Fills navMeshPath in place; only its last corner is used as the new destination.
        NavMesh.CalculatePath(Owner.Position, finalPos, Owner.NavMeshAgent.areaMask, navMeshPath);

        int numberCorners = navMeshPath.corners.Length;
        // A path with fewer than two corners counts as unusable, and finalPos is left unchanged.
        if (numberCorners > 1)
        {
            finalPos = navMeshPath.corners[numberCorners - 1];
            return true;
        }

        return false;
    }
}
