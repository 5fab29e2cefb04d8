using UnityEngine;

/// <summary>
/// A state of an agent's animation that carries out one kind of action (a roll, a played clip).
/// OnActivate starts it with the action; Update runs it until it sets isFinished, then
/// OnDeactivate ends it. Reset ends it early. HandleNewAction may take over a new action while
/// the state runs.
/// </summary>
public abstract class AnimState
{
    protected Animation animation;

    public Agent Owner { get; private set; }

    public bool isFinished { get; protected set; }

    protected Transform transform
    {
        get { return Owner.Transform; }
    }

    protected AnimState(Animation anims, Agent owner)
    {
        animation = anims;
        Owner = owner;
    }

    public virtual void OnActivate(AgentAction action)
    {
        isFinished = false;
        Initialize(action);
    }

    public virtual void OnDeactivate()
    {
        isFinished = false;
    }

    public virtual void Reset()
    {
        isFinished = false;
    }

    public virtual void Update()
    {
    }

    /// <summary>
    /// True when the state has taken the action over.
    /// </summary>
    public virtual bool HandleNewAction(AgentAction action)
    {
        return false;
    }

    protected abstract void Initialize(AgentAction action);

    public void SetFinished(bool finished)
    {
        isFinished = finished;
    }

    protected void CrossFade(string anim, float fadeInTime, PlayMode mode)
    {
        animation.CrossFade(anim, fadeInTime, mode);
    }

    /// <summary>
    /// Moves the owner by velocity through its character controller, or its transform without one.
    /// With verifyMove a move that made less than half its horizontal way, such as one against a
    /// wall, reports false.
    /// </summary>
    protected bool Move(Vector3 velocity, bool verifyMove)
    {
        AgentHuman human = Owner as AgentHuman;
        Vector3 start = transform.position;
        if (human != null && human.CharacterController != null)
        {
            human.CharacterController.Move(velocity);
        }
        else
        {
            transform.position += velocity;
        }
        if (!verifyMove)
        {
            return true;
        }
        Vector3 wanted = new Vector3(velocity.x, 0, velocity.z);
        Vector3 moved = transform.position - start;
        moved.y = 0;
        return moved.sqrMagnitude >= wanted.sqrMagnitude * 0.25f;
    }

    /// <summary>
    /// Halts the owner where it stands.
    /// </summary>
    protected void StopMove()
    {
        if (Owner.NavMeshAgent != null && Owner.NavMeshAgent.enabled)
        {
            Owner.NavMeshAgent.Stop();
        }
        Owner.BlackBoard.Desires.MoveDirection = Vector3.zero;
        Owner.BlackBoard.MotionType = MotionEnumType.None;
        Owner.BlackBoard.Speed = 0;
    }
}
