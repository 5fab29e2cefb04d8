/*
 * Turns a sprite into a line between two local points by moving, stretching and rotating it. The
 * scale captured in Awake is the base, so repeated calls do not compound.
 */
using UnityEngine;

public class GuideLine : MonoBehaviour
{
    UISprite line;
    Vector3 scale;
    private void Awake()
    {
        line = GetComponent<UISprite>();
        scale = transform.localScale;
    }

    public void SetDir(Vector3 start, Vector3 end)
    {
        transform.localPosition = start;
        Vector3 dir = (end - start).normalized;
        float distance = Vector3.Distance(start, end);
        // Example: points 300 apart with a 100-wide sprite make the x scale three times the base.
        float w = distance / line.width;
        transform.localScale = new Vector3(scale.x * w, scale.y, 1f);
        transform.right = Quaternion.LookRotation(dir, Vector3.forward) * Vector3.forward;//修改方向
    }
}
