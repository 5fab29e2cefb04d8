/*
 * Sends an effect from a start point toward a target and keeps a hit effect on its tip for
 * launchTotalTime. Begin creates both effects once, places the run effect at the start and aims it
 * at the target. This node never moves the run effect afterwards, so Update only reads where it
 * is. Each frame the hit effect follows that position. When SynergyNode is set, the position is
 * written to outKey and SynergyNode runs with a copy of RuntimeAttr.
 */
using UnityEngine;
namespace Skill
{
    public class PlayEfxLightNode : SkillNode
    {
        public string inputInitPosRTKey;
        public string inputTargetPosRTKey;
        public string outKey;
        public float launchTotalTime;
        public GameObject runEfx;
        public GameObject hitEfx;
        [System.NonSerialized]
        private Vector3 initPos;
        private Vector3 targetPos;
        private Vector3 currEndPos;
        private float delayTime;

        private GameObject runEfxInstance;
        private GameObject hitEfxInstance;
        [SkillNodeInspector.OneWay]
        public SkillNode SynergyNode;

        protected override void Begin()
        {
            base.Begin();
            if (runEfxInstance == null)
            {
                runEfxInstance = GameObject.Instantiate(runEfx);
                hitEfxInstance = GameObject.Instantiate(hitEfx);
            }
            initPos = (Vector3)RuntimeAttr[inputInitPosRTKey];
            targetPos = (Vector3)RuntimeAttr[inputTargetPosRTKey];
            runEfxInstance.transform.position = initPos;
            currEndPos = initPos;
            delayTime = launchTotalTime;
            runEfxInstance.transform.LookAt(targetPos);
            runEfxInstance.SetActive(true);
            hitEfxInstance.SetActive(true);
        }

        public override void Update()
        {
            currEndPos = runEfxInstance.transform.position;
            // The hit effect faces along the line of travel from the start point.
            hitEfxInstance.transform.forward = (currEndPos - initPos).normalized;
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
            // Hidden effects are also moved to y = -1000 until the next Begin positions them
            // again.
            runEfxInstance.SetActive(false);
            runEfxInstance.transform.position = Vector3.down * 1000f;
            hitEfxInstance.SetActive(false);
            hitEfxInstance.transform.position = Vector3.down * 1000f;
        }
    }
}
