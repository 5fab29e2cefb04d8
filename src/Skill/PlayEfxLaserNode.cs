/*
 * Grows a laser beam from an emitter toward a target point over launchTotalTime. Begin creates the
 * beam and hit effects once and reuses them, then reads the emitter Transform from Attr and the
 * start and target points from RuntimeAttr. Each Update keeps the beam on the emitter and moves
 * its end point along the line. If SynergyNode is set, Update also hands it that end point and
 * executes it every frame. End hides both effects and parks them far below the scene.
 */
using UnityEngine;
namespace Skill
{
    public class PlayEfxLaserNode : SkillNode
    {
        public string inputInitTransSDKey;
        public string inputInitPosRTKey;
        public string inputTargetPosRTKey;
        public string outKey;
        public float launchTotalTime;
        public GameObject runEfx;
        public GameObject hitEfx;
        [System.NonSerialized]
        private LaserBeam Laser;

        [SkillNodeInspector.OneWay]
        public SkillNode SynergyNode;

        private Transform initTrans;
        private Vector3 initPos;
        private Vector3 targetPos;

        private Vector3 currEndPos;

        private float delayTime;

        private GameObject runEfxInstance;
        private GameObject hitEfxInstance;

        protected override void Begin()
        {
            base.Begin();
            // Both instances are created again when either the beam component or the run effect is
            // missing.
            if (Laser == null || runEfxInstance == null)
            {
                runEfxInstance = GameObject.Instantiate(runEfx);
                Laser = runEfxInstance.GetComponentInChildren<LaserBeam>();
                hitEfxInstance = GameObject.Instantiate(hitEfx);
            }
            initTrans = Attr[inputInitTransSDKey] as Transform;
            initPos = (Vector3)RuntimeAttr[inputInitPosRTKey];
            targetPos = (Vector3)RuntimeAttr[inputTargetPosRTKey];
            runEfxInstance.transform.position = initTrans.position;
            currEndPos = initPos;
            delayTime = launchTotalTime;
            runEfxInstance.SetActive(true);
            hitEfxInstance.SetActive(true);
        }

        public override void Update()
        {
            runEfxInstance.transform.position = initTrans.position;
            // Progress uses the time left before this frame's decrement, so the first frame sits
            // at initPos. With launchTotalTime 2 and 1.5 s left, the end point is a quarter of the
            // way to the target.
            currEndPos = Vector3.Lerp(initPos, targetPos, (launchTotalTime - delayTime) / launchTotalTime);
            hitEfxInstance.transform.forward = (currEndPos - initPos).normalized;
            runEfxInstance.transform.LookAt(currEndPos);
            // Beam length is measured from the emitter's current position, which can move, not
            // from initPos.
            Laser.MaxBeamLength = (currEndPos - initTrans.position).magnitude;
            hitEfxInstance.transform.position = currEndPos;
            if (SynergyNode != null)
            {
                SynergyNode.UKEY = UKEY;
                RuntimeAttr[outKey] = currEndPos;
                RuntimeAttr.CopyTo(SynergyNode.RuntimeAttr);
                SynergyNode.Execute(skill);
            }
            delayTime -= Time.deltaTime;
            if (delayTime <= 0.0f)
            {
                End();
            }
        }

        protected override void End()
        {
            base.End();
            runEfxInstance.SetActive(false);
            runEfxInstance.transform.position = Vector3.down * 1000f;
            hitEfxInstance.SetActive(false);
            hitEfxInstance.transform.position = Vector3.down * 1000f;
        }
    }
}
