/*
 * Plays one named animation on layer 5 as an agent state, stopping all other clips, the agent's
 * movement and its weapon trigger, and finishes when the clip is close to its end. Initialize
 * computes the end time and Update polls it; deactivation or reset marks the action successful and
 * clears it.
 */
using System;
using UnityEngine;

public class AnimStatePlayAnim : AnimState
{
    private AgentActionPlayAnim Action;
    private float endOfStateTime;
    private string animName;

    public AnimStatePlayAnim(Animation anims, Agent agent) : base(anims, agent)
    {
    }

    protected override void Initialize(AgentAction action)
    {
        Action = action as AgentActionPlayAnim;

        animName = Action.AnimName;

        animation[animName].layer = 5;
        CrossFade(animName, 0.1f, PlayMode.StopAll);

        if (animation[animName].wrapMode == WrapMode.Loop)
        {
            // A looping clip never ends by itself, so the end time is pushed 100000 seconds ahead
            // and the state in effect ends only on deactivation or reset.
            endOfStateTime = 100000f + Time.timeSinceLevelLoad;
        }
        else
        {
            // The state finishes 0.3 s before the clip does; for example, a 2 s clip started at
            // time 10 finishes the state at 11.7.
            endOfStateTime = animation[animName].length + Time.timeSinceLevelLoad - 0.3f;
        }

        Owner.BlackBoard.Desires.WeaponTriggerOn = false;
        Owner.BlackBoard.Desires.WeaponTriggerUpDisabled = true;
        StopMove();
    }

    public override void OnDeactivate()
    {
        animation[animName].layer = 0;
        Action.SetSuccess();
        Action = null;
        base.OnDeactivate();
    }

    public override void Reset()
    {
        animation.Stop(animName);
        Action.SetSuccess();
        Action = null;
        base.Reset();
    }

    public override void Update()
    {
        if (endOfStateTime < Time.timeSinceLevelLoad)
            SetFinished(true);
    }

    public override bool HandleNewAction(AgentAction action)
    {
        // While an action is held, a new PlayAnim fails; returning false means this state never
        // takes over any incoming action.
        if (action.Type == AgentActionFactory.Type.PlayAnim && Action != null)
        {
            action.SetFailed();
        }

        return false;
    }
}
