using UnityEngine;

/// <summary>
/// 按真实时间等待，不受 Time.timeScale 影响（慢动作时也等足秒数）
/// </summary>
public class WaitForRealSeconds : CustomYieldInstruction
{
    private float waitUntil;

    public WaitForRealSeconds(float seconds)
    {
        // The deadline is fixed when constructed; zero or negative seconds end the wait at once.
        waitUntil = Time.realtimeSinceStartup + seconds;
    }

    public override bool keepWaiting
    {
        get { return Time.realtimeSinceStartup < waitUntil; }
    }
}
