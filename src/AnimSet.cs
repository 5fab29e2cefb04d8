using UnityEngine;

/// <summary>
/// The names of a character's animation clips.
/// </summary>
public class AnimSet : MonoBehaviour
{
    public string RollForward = "RollForward";
    public string RollBackward = "RollBackward";
    public string RollLeft = "RollLeft";
    public string RollRight = "RollRight";

    public string GetRollAnim(DirectionType direction)
    {
        switch (direction)
        {
            case DirectionType.Backward: return RollBackward;
            case DirectionType.Left: return RollLeft;
            case DirectionType.Right: return RollRight;
        }
        // Forward and any other direction fall back to the forward roll.
        return RollForward;
    }
}
