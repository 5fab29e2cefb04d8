/*
 * Computes one point per next node and hands the points out one at a time. Begin builds the list
 * from a start position, a reference target and a direction. DoSomethingBeforeCallNext then writes
 * the entry for a next node's index into RuntimeAttr under OutKey before that node is called.
 * Directional ways chain points Range apart, the circle way scatters them on a randomly rotated
 * grid around the target, and the list ways pick from prePoints.
 */
using System.Collections.Generic;
using UnityEngine;
namespace Skill
{
    public class PreMakePointNode : SkillNode
    {
        public enum MakeWay
        {
            Left,
            Right,
            Forward,
            Back,
            Up,
            Down,
            RandomCircleIncludeTarget,
            RandomFromList,
            RandomFromListLocal
        }

        public string intPutStdTargetRTKey;
        public string intPutStdPosRTKey;
        public string OutKey;

        public MakeWay way = MakeWay.RandomCircleIncludeTarget;
        public float MinDistfForCircle;
        public float Range = 100.0f;
        public List<Vector3> prePoints;

        [System.NonSerialized]
        private List<Vector3> points = new List<Vector3>();

        public bool IsSameTargetStand;

        [System.NonSerialized]
        private int outPointNum = 0;
        [System.NonSerialized]
        private Vector3 targetPos;

        protected override void Begin()
        {
            base.Begin();
            points.Clear();
            vecStd.Clear();
            outPointNum = NextNodes.Count;
            var stdPos = Owner.Position;
            var stdTarget = Owner.Position;
            if (!string.IsNullOrEmpty(intPutStdPosRTKey))
            {
                stdPos = (Vector3)RuntimeAttr[intPutStdPosRTKey];
            }
            if (!string.IsNullOrEmpty(intPutStdTargetRTKey))
            {
                stdTarget = (Vector3)RuntimeAttr[intPutStdTargetRTKey];
            }
            // The target is saved before the chained ways move stdTarget, so IsSameTargetStand
            // later uses the original height.
            targetPos = stdTarget;
            Vector3 stdDir = Vector3.zero;
            // When start and target coincide, the owner's facing is used. Otherwise the
            // start-to-target direction is flattened onto the horizontal plane.
            if (stdTarget == stdPos)
            {
                stdDir = Owner.Forward;
            }
            else
            {
                stdDir = (stdTarget - stdPos).normalized;
                stdDir = Vector3.ProjectOnPlane(stdDir, Vector3.up);
            }

            Vector3 tempDir = Vector3.zero;
            // A single random angle is drawn for the whole run, so all circle points rotate
            // together and the grid keeps its shape.
            float rotate = Random.Range(0f, 179f);
            for (int i = 0; i < outPointNum; i++)
            {
                var point = Vector3.zero;
                switch (way)
                {
                    case MakeWay.Forward:
                        // Each directional step starts from the previous point. Forward with Range
                        // 100, three next nodes, the target at the origin and direction +z gives
                        // (0,0,100), (0,0,200) and (0,0,300), so the target itself is never a
                        // point.
                        point = stdTarget + stdDir * Range;
                        stdTarget = point;
                        points.Add(stdTarget);
                        break;

                    case MakeWay.Back:
                        point = stdTarget - stdDir * Range;
                        stdTarget = point;
                        points.Add(stdTarget);
                        break;

                    case MakeWay.Left:
                        // Mapping (x,0,z) to (-z,0,x) turns left about the vertical axis, so +z
                        // becomes -x. Right gives +x.
                        tempDir = new Vector3(-stdDir.z, 0.0f, stdDir.x);
                        point = stdTarget + tempDir.normalized * Range;
                        stdTarget = point;
                        points.Add(stdTarget);
                        break;

                    case MakeWay.Right:
                        tempDir = new Vector3(stdDir.z, 0.0f, -stdDir.x);
                        point = stdTarget + tempDir.normalized * Range;
                        stdTarget = point;
                        points.Add(stdTarget);
                        break;

                    case MakeWay.Up:
                        // Up and Down build a direction from the y and z parts: for +z, Up is
                        // (0,1,0) and Down is (0,-1,0).
                        tempDir = new Vector3(0.0f, stdDir.z, -stdDir.y);
                        point = stdTarget + tempDir.normalized * Range;
                        stdTarget = point;
                        points.Add(stdTarget);
                        break;

                    case MakeWay.Down:
                        tempDir = new Vector3(0.0f, -stdDir.z, stdDir.y);
                        point = stdTarget + tempDir.normalized * Range;
                        stdTarget = point;
                        points.Add(stdTarget);
                        break;

                    case MakeWay.RandomCircleIncludeTarget:
                        // The first circle point is the target itself. Cell (0,0) is marked as
                        // used so that no later point lands on it.
                        if (i == 0)
                        {
                            points.Add(stdTarget);
                            VectorInt2 vecInt = new VectorInt2();
                            vecInt.x = 0;
                            vecInt.y = 0;
                            vecStd.Add(vecInt);
                        }
                        else
                        {
                            // num is the number of grid steps per side. Range 100 and
                            // MinDistfForCircle 25 give 4, so cells run from -4 to 4 and
                            // neighbouring points sit 25 apart.
                            int num = (int)(Range / MinDistfForCircle);
                            VectorInt2 vecInt;
                            // Cells are redrawn until an unused one comes up, so no two points
                            // share a cell. The grid has (2*num+1)^2 cells, and that count must
                            // exceed the number of points.
                            do
                            {
                                vecInt.x = Random.Range(-num, num + 1);
                                vecInt.y = Random.Range(-num, num + 1);
                            }
                            while (vecStd.Contains(vecInt));
                            vecStd.Add(vecInt);

                            float radian = 0f;
                            float tan = 0f;
                            // radian and tan are zero, so the offset is (Range*x/num, 0,
                            // Range*y/num) rotated by the shared angle. Cell (2,-1) with num 4 and
                            // Range 100 gives (50, 0, -25) before rotation.
                            point = stdTarget + Quaternion.AngleAxis(rotate, Vector3.up) * new Vector3(Range * ((float)vecInt.x / (float)num + radian), 0.0f, Range * ((float)vecInt.y / (float)num + tan));
                            points.Add(point);
                        }
                        break;

                    case MakeWay.RandomFromList:
                        {
                            int number = Random.Range(0, prePoints.Count);
                            points.Add(prePoints[number]);
                        }
                        break;

                    case MakeWay.RandomFromListLocal:
                        {
                            int number = Random.Range(0, prePoints.Count);
                            point = Owner.Transform.TransformPoint(prePoints[number]);
                            points.Add(point);
                        }
                        break;
                }
            }
        }

        public override void DoSomethingBeforeCallNext(SkillNode nextNode, int index)
        {
            var temp = points[index];
            if (IsSameTargetStand)
                temp.y = targetPos.y;
            RuntimeAttr[OutKey] = temp;
        }

        public override void Update()
        {
            End();
        }

        protected override void End()
        {
            base.End();
        }

        public struct VectorInt2
        {
            public int x;
            public int y;
        }
        [System.NonSerialized]
        private List<VectorInt2> vecStd = new List<VectorInt2>();
    }
}
