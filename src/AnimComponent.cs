using UnityEngine;

/// <summary>
/// Plays the clips of a hero model's Animation, e.g. the menu idle and salute of the role screen.
/// </summary>
public class AnimComponent : MonoBehaviour
{
    /// <summary>
    /// Returns the clip's length in seconds, so the caller can wait for its end; 0 when the model
    /// has no such clip and nothing plays.
    /// </summary>
    public float PlayAnimation(string clip)
    {
        Animation anim = GetComponent<Animation>();
        AnimationState state = anim[clip];
        if (state == null)
        {
            return 0;
        }
        anim.Play(clip);
        return state.length;
    }
}
