// Stand-in for the iTweenPath helper of iTween: a Catmull-Rom curve through a list of points.
using System.Collections.Generic;
using UnityEngine;

public class iTweenPath : MonoBehaviour
{
    /// <summary>Adds a control point before the first point and after the last, mirrored, so the
    /// curve runs through every given point.</summary>
    public static void PathGeneratorCP(ref List<Vector3> path)
    {
        int n = path.Count;
        var cp = new List<Vector3>(n + 2);
        cp.Add(path[0] + (path[0] - path[1]));
        cp.AddRange(path);
        cp.Add(path[n - 1] + (path[n - 1] - path[n - 2]));
        path = cp;
    }

    /// <summary>The point at t (0 to 1) along a curve built by PathGeneratorCP.</summary>
    public static Vector3 PathGetPointByCP(ref List<Vector3> cp, float t)
    {
        int sections = cp.Count - 3;
        int i = Mathf.Min(Mathf.FloorToInt(t * sections), sections - 1);
        float u = t * sections - i;
        Vector3 a = cp[i], b = cp[i + 1], c = cp[i + 2], d = cp[i + 3];
        return 0.5f * ((-a + 3f * b - 3f * c + d) * (u * u * u) + (2f * a - 5f * b + 4f * c - d) * (u * u) + (-a + c) * u + 2f * b);
    }
}
