using System;
using UnityEngine;
using UnityEngine.Rendering;

/// <summary>
/// 常用的节点、层、时间和数学工具
/// </summary>
public static class UnGfx
{
    /// <summary>
    /// 射线检测共用的结果缓存（RaycastNonAlloc / SphereCastNonAlloc）
    /// </summary>
    public static RaycastHit[] rayHits = new RaycastHit[32];

    /// <summary>
    /// UTC Unix epoch; timestamps are whole seconds from it.
    /// </summary>
    private static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

    #region 节点
    /// <summary>
    /// 按名字深度优先查找节点，包括自身，找不到返回 null
    /// </summary>
    public static Transform FindNode(this Transform root, string name)
    {
        // Self is checked before children, and children in order depth first, so with repeated
        // names the first one met wins.
        if (root.name == name)
        {
            return root;
        }
        for (int i = 0; i < root.childCount; i++)
        {
            Transform node = FindNode(root.GetChild(i), name);
            if (node != null)
            {
                return node;
            }
        }
        return null;
    }

    /// <summary>
    /// 已有 T 时直接返回，否则添加
    /// </summary>
    public static T GetSafeComponent<T>(this GameObject go) where T : Component
    {
        T comp = go.GetComponent<T>();
        return comp != null ? comp : go.AddComponent<T>();
    }

    public static T Must<T>(this GameObject go) where T : Component
    {
        return go.GetSafeComponent<T>();
    }

    public static T GetComponentInChildren<T>(GameObject go, string name) where T : Component
    {
        Transform node = FindNode(go.transform, name);
        return node != null ? node.GetComponent<T>() : null;
    }

    /// <summary>
    /// 从自身开始向父节点查找第一个 T
    /// </summary>
    public static T GetFirstComponentUpward<T>(GameObject go) where T : Component
    {
        // Starts at go itself, so a T on go wins over any parent's.
        Transform t = go.transform;
        while (t != null)
        {
            T comp = t.GetComponent<T>();
            if (comp != null)
            {
                return comp;
            }
            t = t.parent;
        }
        return null;
    }

    public static void Identity(Transform t)
    {
        t.localPosition = Vector3.zero;
        t.localRotation = Quaternion.identity;
        t.localScale = Vector3.one;
    }

    /// <summary>
    /// 挂到 parent 下并清零本地变换
    /// </summary>
    public static void Attach(Transform parent, Transform child)
    {
        // Setting parent keeps the world pose, so the local values are reset only after
        // reparenting.
        child.parent = parent;
        Identity(child);
    }

    public static void SetLayerRecursively(Transform root, int layer)
    {
        root.gameObject.layer = layer;
        for (int i = 0; i < root.childCount; i++)
        {
            SetLayerRecursively(root.GetChild(i), layer);
        }
    }

    public static void SetShadowRecursively(Transform root, ShadowCastingMode castMode, bool receiveShadows)
    {
        // true includes inactive children.
        Renderer[] renderers = root.GetComponentsInChildren<Renderer>(true);
        for (int i = 0; i < renderers.Length; i++)
        {
            renderers[i].shadowCastingMode = castMode;
            renderers[i].receiveShadows = receiveShadows;
        }
    }

    public static UnityEngine.Object Load(string path)
    {
        return Resources.Load(path);
    }

    public static T Load<T>(string path) where T : UnityEngine.Object
    {
        return Resources.Load<T>(path);
    }
    #endregion

    #region 时间
    /// <summary>
    /// 服务器时间戳（秒）转本地时间
    /// </summary>
    public static DateTime ConvertIntDateTime(double timeStamp)
    {
        // The result is in the device's time zone, so date checks built on it follow local
        // midnight.
        return Epoch.AddSeconds(timeStamp).ToLocalTime();
    }

    /// <summary>
    /// 时间转时间戳（秒）
    /// </summary>
    public static long GenerateTimeStamp(DateTime time)
    {
        // Local times are converted to UTC first, and fractional seconds are truncated: 90.9
        // seconds past the epoch gives 90.
        return (long)(time.ToUniversalTime() - Epoch).TotalSeconds;
    }

    /// <summary>
    /// 秒数中的整天数
    /// </summary>
    public static int ConvertToDay(long seconds)
    {
        // Example: 90000 seconds gives 1 day.
        return (int)(seconds / 86400);
    }

    /// <summary>
    /// 秒数去掉整天后剩下的小时数
    /// </summary>
    public static int ConvertToHours(long seconds)
    {
        // Example: 90000 seconds gives 1 hour, since 3600 seconds remain after the whole day.
        return (int)(seconds % 86400 / 3600);
    }

    /// <summary>
    /// 两个时间相差的日历天数，from 晚于 to 时为正
    /// </summary>
    public static int DateDiffDay(DateTime from, DateTime to)
    {
        // Only the date parts count, so 23:59 and 00:01 the next day differ by 1.
        return (from.Date - to.Date).Days;
    }

    /// <summary>
    /// 两个 yyyyMMdd 日期数相差的日历天数，from 晚于 to 时为正
    /// </summary>
    public static int DateDiffDay(int from, int to)
    {
        // Both values must be 8-digit yyyyMMdd numbers, or ParseExact throws.
        return DateDiffDay(DateTime.ParseExact(from.ToString(), "yyyyMMdd", null), DateTime.ParseExact(to.ToString(), "yyyyMMdd", null));
    }
    #endregion

    #region 数学
    /// <summary>
    /// 角度转到 -180 到 180
    /// </summary>
    public static float ClampEulerAngle(float angle)
    {
        // % keeps the sign: 370 becomes 10, 200 becomes -160, and -540 becomes -180 and stays
        // there.
        angle %= 360f;
        if (angle > 180f)
        {
            angle -= 360f;
        }
        else if (angle < -180f)
        {
            angle += 360f;
        }
        return angle;
    }

    /// <summary>
    /// 正弦缓出的插值，开始快结束慢
    /// </summary>
    public static Vector3 Sinerp(Vector3 start, Vector3 end, float value)
    {
        // value runs from 0 to 1: 0 gives start, 1 gives end, and 0.5 lands about 71% of the way
        // since sin(π/4) ≈ 0.707.
        return Vector3.Lerp(start, end, Mathf.Sin(value * Mathf.PI * 0.5f));
    }

    /// <summary>
    /// 以 direction 为轴、半角为 angle 度的圆锥内随机取一个方向
    /// </summary>
    public static Vector3 RandomVectorInsideCone(Vector3 direction, float angle)
    {
        // The cross product with up is near zero when direction is vertical, so right is used as
        // the tilt axis instead.
        Vector3 side = Vector3.Cross(direction, Vector3.up);
        if (side.sqrMagnitude < 0.0001f)
        {
            side = Vector3.Cross(direction, Vector3.right);
        }
        // The tilt is uniform in angle, so results bunch toward the axis rather than spreading
        // evenly over the cone.
        Quaternion tilt = Quaternion.AngleAxis(UnityEngine.Random.Range(0f, angle), side);
        Quaternion spin = Quaternion.AngleAxis(UnityEngine.Random.Range(0f, 360f), direction);
        return spin * (tilt * direction);
    }
    #endregion
}
