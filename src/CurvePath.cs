/*
 * Moves a GameObject along a three-point curve over a time derived from the path length and speed.
 * One of the static CurveLaunch methods enables the component and picks a middle point. It hands
 * the begin-middle-end list to iTweenPath.PathGeneratorCP and fills the shared Gov record. Update
 * then samples that path each frame with eased progress until the time runs out. Stop, the static
 * Stop and OnDisable all clear Gov.go, and that alone makes Update do nothing.
 */
using UnityEngine;
using System.Collections.Generic;

public class CurvePath : MonoBehaviour,ILaunching
{
    /// <summary>
    /// Per-launch state that the launch methods write and Update reads; last_t is elapsed seconds
    /// and all_t the planned duration, so last_t / all_t is the progress.
    /// </summary>
    public class Gov
    {
        public GameObject go;
        public Vector3 lastPos;
        public List<Vector3> paths;
        public float last_t;
        public float all_t;
        public bool hasEnd;//是否到达目标点
        public float speed;
    }

    Gov gov = new Gov();
    /// <summary>
    /// Starts true, so IsLaunching reports true on a fresh component until Stop runs.
    /// </summary>
    bool isLaunching = true;
    public void Stop()
    {
        enabled = false;
        isLaunching = false;
        // Clearing gov.go is what halts Update, even if the component is enabled again before a
        // new launch.
        gov.go = null;
    }
    void OnDisable()
    {
        // Disabling the component from outside also ends the flight, so enabling it again later
        // does not resume the old path.
        Stop();
    }
    public bool IsLaunching()
    {
        return isLaunching;
    }

    public static void Stop(GameObject go)
    {
        // Same effect as the instance Stop, for callers holding only the GameObject; nothing
        // happens when no CurvePath is attached.
        CurvePath cp = go.GetComponent<CurvePath>();
        if (cp != null)
        {
            cp.enabled = false;
            cp.isLaunching = false;
            cp.gov.go = null;
        }
    }

    public static void CurveLaunchByMiddle(GameObject go,Vector3 targetPos, Vector3 middle,float speed,bool hasEnd=true)
    {
        CurvePath scp = go.Must<CurvePath>();
        scp.enabled = true;
        scp.isLaunching = true;
        scp.gov.go = go;

        Vector3 begin = go.transform.position;
        Vector3 end = targetPos;

        // Duration uses the straight legs begin-middle-end, not the curve's own length: begin
        // (0,0,0), middle (3,4,0), end (6,0,0) give 5+5 = 10, and speed 5 gives 2 seconds; a zero
        // speed divides by zero.
        float all_t = (Vector3.Distance(begin, middle) + Vector3.Distance(end, middle)) / speed;
        List<Vector3> paths = new List<Vector3>();
        paths.Add(begin);
        paths.Add(middle);
        paths.Add(end);

        // The list is passed by ref, so the stored paths are whatever PathGeneratorCP leaves in
        // it, and Update samples that list.
        iTweenPath.PathGeneratorCP(ref paths);

        scp.gov.go = go;
        scp.gov.speed = speed;
        scp.gov.hasEnd = hasEnd;
        scp.gov.paths = paths;
        scp.gov.all_t = all_t;
        scp.gov.last_t = 0;
        // lastPos starts at the launch position, so on the first frame the object faces from there
        // toward the first sampled point.
        scp.gov.lastPos = begin;
    }

    public static void CurveLaunchRandom(GameObject go, Vector3 targetPos, float speed, bool hasEnd = true)
    {
        CurvePath scp = go.Must<CurvePath>();
        scp.enabled = true;
        scp.isLaunching = true;
        scp.gov.go = go;

        Vector3 begin = go.transform.position;
        Vector3 end = targetPos;

        // Middle is the halfway point between begin and end, shifted at random by up to one unit
        // on each axis, so repeated launches between the same points bend differently.
        Vector3 middle = begin - (begin - end) / 2 + new Vector3(Random.Range(-1.0f, 1.0f), Random.Range(-1.0f, 1.0f), Random.Range(-1.0f, 1.0f));
        float all_t = (Vector3.Distance(begin, middle) + Vector3.Distance(end, middle)) / speed;
        List<Vector3> paths = new List<Vector3>();
        paths.Add(begin);
        paths.Add(middle);
        paths.Add(end);
        iTweenPath.PathGeneratorCP(ref paths);

        scp.gov.go = go;
        scp.gov.speed = speed;
        scp.gov.hasEnd = hasEnd;
        scp.gov.paths = paths;
        scp.gov.all_t = all_t;
        scp.gov.last_t = 0;
        scp.gov.lastPos = begin;
    }

    /// <summary>
    /// 估算出一个最佳的撞击点，并算出最佳贝塞尔曲线
    /// </summary>
    /// <param name="go"></param>
    /// <param name="targetPos"></param>
    public static void CurveLaunchByBezier(GameObject go, Vector3 targetPos, float speed, bool hasEnd = true)
    {
        CurvePath scp = go.Must<CurvePath>();
        scp.enabled = true;
        scp.isLaunching = true;
        scp.gov.go = go;

        Vector3 begin = go.transform.position;
        Vector3 end = targetPos;
       
        // Unlike the other launchers, this bend point comes from caculateImpactPoint and depends
        // on the height difference between begin and end.
        Vector3 impactPoint = caculateImpactPoint(begin, end);
        float all_t = (Vector3.Distance(begin,impactPoint) + Vector3.Distance(end, impactPoint)) / speed;
        List<Vector3> paths = new List<Vector3>();
        paths.Add(begin);
        paths.Add(impactPoint);
        paths.Add(end);
        iTweenPath.PathGeneratorCP(ref paths);

        scp.gov.go = go;
        scp.gov.speed = speed;
        scp.gov.hasEnd = hasEnd;
        scp.gov.paths = paths;
        scp.gov.all_t = all_t;
        scp.gov.last_t = 0;
        scp.gov.lastPos = begin;
    }

    /// <summary>
    /// 上抛往下落原理
    /// 1.起点到目标的之间的垂直距离
    /// 2.(起点-目标)向量/垂直距离=比例
    /// 3.比例大，则中间点偏上，比例小，则中间点偏下
    /// </summary>
    /// <param name="beginPos"></param>
    /// <param name="endPos"></param>
    /// <returns></returns>
    static Vector3 caculateImpactPoint(Vector3 beginPos, Vector3 endPos)
    {
        Vector3 point = Vector3.zero;

        // Worked cases for a distance of 10: a level target gives V = 0 and normalized = 1, so the
        // point is 5 units along the line and 1 unit up; a target straight above gives normalized
        // = 0, so the point equals the target; a target straight below gives V = -10 and
        // normalized = 2, so the point is 2 units above the start.
        Vector3 F = (endPos - beginPos).normalized;
        float distance = Vector3.Distance(beginPos, endPos);
        float V = endPos.y - beginPos.y;

        //向上不能超过原本自己的距离
        if (distance < V)
            V = distance;

        // normalized runs from 0 (target straight up) through 1 (level) to 2 (straight down); when
        // begin and end coincide, zero is divided by zero.
        float normalized = (distance - V) / distance;//法线方向=（距离-垂直距离）/距离=计算中间点在y轴的位置垂直距离追求的目标位置

        F = F * (1 - normalized * 0.5f) * distance + Vector3.up * normalized * 0.1f * distance;

        point = beginPos + F;
        return point;
    }

    void Update()
    {
        // Nothing happens until a launch sets gov.go, and Stop clears it again.
        if (gov.go != null)
        {
            // Once the elapsed time reaches the duration, one of two things happens. With hasEnd
            // the object snaps to the path end and stops. Without it, the object keeps moving
            // along its current facing at speed and does not stop by itself.
            if (gov.last_t / gov.all_t >= 1)
            {
                if (gov.hasEnd)
                {
                    Vector3 point = iTweenPath.PathGetPointByCP(ref gov.paths, 1f);
                    Vector3 forward = point - gov.lastPos;
                    // A zero vector is skipped, so the object keeps its previous facing when it
                    // did not move.
                    if (forward != Vector3.zero)
                    {
                        gov.go.transform.forward = forward;
                    }
                    gov.go.transform.position = point;

                    Stop();
                }
                else
                {
                    gov.go.transform.Translate(gov.go.transform.forward * gov.speed * Time.deltaTime,Space.World);
                    gov.last_t += Time.deltaTime;
                }
                return;
            }

            //按指定的速度滚动，而不是匀速滚动
            float k = GEaseType.easeInOutQuad(0, 1, gov.last_t / gov.all_t);
            // Clamped so the sampling parameter stays within 0..1 whatever the easing returns.
            k = Mathf.Clamp01(k);

            Vector3 point2 = iTweenPath.PathGetPointByCP(ref gov.paths, k);
            Vector3 forward2 = point2 - gov.lastPos;
            if (forward2 != Vector3.zero)
            {
                gov.go.transform.forward = forward2;
            }
            gov.go.transform.position = point2;
            // Remembering this frame's point lets the next frame face along the step just taken.
            gov.lastPos = point2;
            gov.last_t += Time.deltaTime;
        }
    }
}
