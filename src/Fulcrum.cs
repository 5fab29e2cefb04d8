/*
 * Estimates a ground-aligned rotation for a rectangular footprint. DeepTest places four corners of
 * a size.x by size.z rectangle around the transform along its right and forward axes, then casts
 * each corner straight down by testH to find ground. OutQuaterntion then takes the highest corner,
 * a neighbouring corner and the opposite corner. It builds a plane normal from them and writes the
 * resulting rotation to OutQuaternion. OnUpdate runs both steps in that order and must be called
 * from outside. It skips them while a child marker object's pose is unchanged and ground was
 * found.
 */
using UnityEngine;
using System.Collections.Generic;

public class Fulcrum : MonoBehaviour
{
    /// <summary>
    /// 
    ///    v1  v2
    ///    
    ///    v4  v3
    /// </summary>

    //调整大小
    [SerializeField]
    Vector3 size;

    /// <summary>
    /// Corners at the height of the transform: v1 front-left, v2 front-right, v3 back-right, v4
    /// back-left, matching the diagram above.
    /// </summary>
    Vector3 v1, v2, v3, v4;//4个顶点

    Vector3 v1_end, v2_end, v3_end, v4_end;//4个顶点垂直竖直向上的目标位置

    /// <summary>
    /// A corner that hits ground gets the hit point raised by 0.01; a corner that misses gets the
    /// bottom end of its ray.
    /// </summary>
    Vector3 v_1, v_2, v_3, v_4;//4个顶点垂直于地面的坐标点

    [SerializeField]
    int layerMask = 1;

    [SerializeField]
    float testH;//调整垂直地面检测的高度

    Vector3 lastPos = Vector3.zero;
    Vector3 lastRot = Vector3.zero;

    /// <summary>
    /// True when at least one of the four downward casts hit; while it is false, OnUpdate
    /// recomputes on every call.
    /// </summary>
    bool IsGround = true;

    VPoint vp1, vp2, vp3, vp4;
    List<VPoint> vps = new List<VPoint>();
    /// <summary>
    /// Corner record whose links name its two adjacent corners and its diagonal corner, wired in
    /// Init.
    /// </summary>
    private class VPoint
    {
        public Vector3 point;
        public VPoint sideLeft;
        public VPoint sideRight;
        public VPoint outSide;
        public int index = 1;
    }

    

    /// <summary>
    /// Child of this transform, so it moves with it; OnUpdate compares its pose to detect change,
    /// and its rotation is overwritten with the result.
    /// </summary>
    GameObject test;//坐标节点

    void Awake()
    {
        Init();
        test = new GameObject("__test");
        test.transform.SetParent(transform);
        lastPos = test.transform.position;
        lastRot = test.transform.eulerAngles;
        layerMask = ObjectLayerMask.PhysicsScene;
    }
    void Init()
    {
        vp1 = new VPoint();
        vp2 = new VPoint();
        vp3 = new VPoint();
        vp4 = new VPoint();
        vp1.index = 1;
        vp2.index = 2;
        vp3.index = 3;
        vp4.index = 4;
        vp1.sideRight = vp2; vp1.sideLeft = vp4; vp1.outSide = vp3;
        vp2.sideRight = vp3; vp2.sideLeft = vp1; vp2.outSide = vp4;
        vp3.sideRight = vp2; vp3.sideLeft = vp4; vp3.outSide = vp1;
        vp4.sideRight = vp3; vp4.sideLeft = vp1; vp4.outSide = vp2;
        vps.Clear();
        vps.Add(vp1);
        vps.Add(vp2);
        vps.Add(vp3);
        vps.Add(vp4);
    }

    /// <summary>
    /// 获取垂直地面的四个坐标点
    /// 1：三角直角边开更号求出
    /// 如果三角形各个边都清楚，可用余弦定理求角度
    /// 2：3点求面，解最少3个点能确定一个面
    /// </summary>
    void DeepTest()
    {
        //处理顶部坐标
        v1 = transform.position - size.x * transform.right * 0.5f + size.z * transform.forward * 0.5f;
        v2 = transform.position + size.x * transform.right * 0.5f + size.z * transform.forward * 0.5f;
        v3 = transform.position + size.x * transform.right * 0.5f - size.z * transform.forward * 0.5f;
        v4 = transform.position - size.x * transform.right * 0.5f - size.z * transform.forward * 0.5f;

        //处理底部坐标
        v1_end = v1 + Vector3.down * testH;
        v2_end = v2 + Vector3.down * testH;
        v3_end = v3 + Vector3.down * testH;
        v4_end = v4 + Vector3.down * testH;

        //判断是否着陆地面
        IsGround = false;
        RaycastHit target;

        if (Physics.Linecast(v1, v1_end, out target, layerMask, QueryTriggerInteraction.Ignore))
        {
            v_1 = target.point + Vector3.up * 0.01f;
            IsGround = true;
        }
        else
        {
            v_1 = v1_end;
        }

        if (Physics.Linecast(v2, v2_end, out target, layerMask,QueryTriggerInteraction.Ignore))
        {
            v_2 = target.point + Vector3.up * 0.01f;
            IsGround = true;
        }
        else
        {
            v_2 = v2_end;
        }

        if (Physics.Linecast(v3, v3_end, out target, layerMask, QueryTriggerInteraction.Ignore))
        {
            v_3 = target.point + Vector3.up * 0.01f;
            IsGround = true;
        }
        else
        {
            v_3 = v3_end;
        }

        if (Physics.Linecast(v4, v4_end, out target, layerMask, QueryTriggerInteraction.Ignore))
        {
            v_4 = target.point + Vector3.up * 0.01f;
            IsGround = true;
        }
        else
        {
            v_4 = v4_end;
        }
    }

    public void OnUpdate()
    {
        // Skips the work only when the marker's pose matches the last pass and that pass found
        // ground.
        if (test.transform.position == lastPos &&
            test.transform.eulerAngles == lastRot && IsGround)
            return;

        lastPos = test.transform.position;
        lastRot = test.transform.eulerAngles;

        // DeepTest must run first, because OutQuaterntion reads the ground points it writes.
        DeepTest();
        OutQuaterntion();
    }

    /// <summary>
    /// v1:近    v2:中心左    v3:中心右    v4:远
    /// 最终要通过
    /// 计算得到的目标朝向
    /// </summary>
    void OutQuaterntion()
    {
        vp1.point = v_1;
        vp2.point = v_2;
        vp3.point = v_3;
        vp4.point = v_4;

        // Sorting by height, highest first, makes vps[0] the highest corner; the list is sorted in
        // place and keeps that order into the next call.
        vps.Sort(Sort);
        VPoint obj = vps[0];

        RaycastHit tg;
        bool lIsGrund = false;
        bool rIsGrund = false;
        // A cast from a neighbour to the highest corner that hits something means ground lies
        // along that edge between them.
        if (Physics.Linecast(obj.sideLeft.point, obj.point, out tg, layerMask, QueryTriggerInteraction.Ignore))
        {
            lIsGrund = true;
        }
        if (Physics.Linecast(obj.sideRight.point, obj.point, out tg, layerMask, QueryTriggerInteraction.Ignore))
        {
            rIsGrund = true;
        }
        // If both edges are blocked, the farther neighbour is used. If only the left edge is
        // blocked, the right neighbour is used. Otherwise the left neighbour is used.
        if (lIsGrund && rIsGrund)
        {
            if (Vector3.Distance(obj.point, obj.sideLeft.point) > Vector3.Distance(obj.point, obj.sideRight.point))
            {
                vc2 = obj.sideLeft.point;
            }
            else
            {
                vc2 = obj.sideRight.point;
            }
        }
        else if (lIsGrund)
        {
            vc2 = obj.sideRight.point;
        }
        else
        {
            vc2 = obj.sideLeft.point;
        }

        vc1 = obj.point;
        // The plane is fixed by the highest corner, the chosen neighbour and the diagonal corner.
        vc3 = obj.outSide.point;

        Vector3 test1 = vc2 - vc1;
        Vector3 test2 = vc2 - vc3;

        Vector3 T = Vector3.Cross(test1, test2);
        // The cross product's sign depends on operand order, so the normal is flipped to point
        // upward before use.
        T = T.y < 0 ? -T : T;
        //C* = A × B(向量叉积，求面的法向量) A x B不等于 B x A符合左手定则,叉积右乘左左乘右
        test.transform.up = T;
        // Assigning up only tilts the marker, so the transform's own yaw is applied afterwards
        // around the marker's local up axis.
        test.transform.rotation *= Quaternion.AngleAxis(transform.eulerAngles.y, Vector3.up);

        OutQuaternion = test.transform.rotation;
    }

    static int Sort(VPoint v1, VPoint v2)
    {
        // Compares v2 against v1, so the sort order is descending by y.
        return v2.point.y.CompareTo(v1.point.y);
    }

    //输出的最终四元数
    [HideInInspector]
    public Quaternion OutQuaternion;
    Vector3 vc1,vc2,vc3;
}
