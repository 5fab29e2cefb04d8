/// <summary>
/// 缓动函数，t 从 0 到 1
/// </summary>
public class GEaseType
{
    public static float easeInOutQuad(float start, float end, float t)
    {
        t *= 2f;
        // From here on, end holds the span. Easing from 0 to 10 gives 1.25 at t 0.25, 5 at 0.5 and
        // 8.75 at 0.75.
        end -= start;
        if (t < 1f)
        {
            return end * 0.5f * t * t + start;
        }
        t -= 1f;
        return -end * 0.5f * (t * (t - 2f) - 1f) + start;
    }
}
