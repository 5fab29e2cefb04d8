/*
 * Launches an effect from one RuntimeAttr point toward another and ends it either by timer or by
 * collision. Begin reuses a single effect instance, places it, starts the chosen flight through
 * LaunchingStation and can parent it to a followed Transform. Update either counts down delayTime
 * or sweeps the path covered since the last frame against mask and snaps the effect to the nearest
 * hit. An eight-second cap ends the node in either mode. End writes the final position to
 * outHitPosRTKey, then hides, parks and unparents the instance.
 */
using UnityEngine;
namespace Skill
{
    public class PlayEfxNode : SkillNode
    {
        public enum LaunchType
        {
            Fixed,

            Line,

            Curve,

            Parabola
        }

        public string initPosKey;
        public string targetPosKey;
        public string followTargetTransSDKey;
        public string outHitPosRTKey;
        public LaunchType launchType;
        public GameObject efx;
        public float speed;
        public LayerMask mask;
        public float raduis;
        private Vector3 initPos;
        private Vector3 targetPos;
        private GameObject efxInstance;

        /// <summary>
        /// A positive value makes the node end by time alone, with no collision sweep. The default
        /// of -1 selects collision mode.
        /// </summary>
        public float delayTime = -1;

        //curve
        public float middleH = 30;

        private readonly float FORCE_END_TIME = 8.0f;
        private float forceEndTime = 8.0f;

        protected override void Begin()
        {
            base.Begin();
            forceEndTime = FORCE_END_TIME;
            if (efxInstance == null)
            {
                efxInstance = GameObject.Instantiate(efx);
            }
            efxInstance.SetActive(true);
            initPos = (Vector3)RuntimeAttr[initPosKey];
            targetPos = (Vector3)RuntimeAttr[targetPosKey];
            efxInstance.transform.position = initPos;
            _lastPos = initPos;
            _isRecvByTime = delayTime > 0;
            if (launchType == LaunchType.Line)
            {
                LaunchingStation.LineLaunch(efxInstance, speed, targetPos - initPos);
            }
            else if (launchType == LaunchType.Fixed)
            {
                // Fixed only aims the effect; nothing here moves it.
                efxInstance.transform.LookAt(targetPos);
            }
            else if (launchType == LaunchType.Parabola)
            {
                LaunchingStation.ParabolaLaunchByTarget(efxInstance, targetPos, speed, 9.81f, true);
            }
            else if (launchType == LaunchType.Curve)
            {
                // The curve's control point is the midpoint raised by middleH: from (0,0,0) to
                // (10,0,0) with middleH 30, it is (5,30,0).
                var middle = (initPos + targetPos) * 0.5f + Vector3.up * middleH;
                LaunchingStation.CurveLaunchByMiddle(efxInstance, targetPos, middle, speed, false);
            }
            _delayTime = delayTime;

            // Parenting happens after the launch. Zeroing the local position and angles pins the
            // effect onto the followed Transform.
            if (!string.IsNullOrEmpty(followTargetTransSDKey))
            {
                var followTrans = Attr[followTargetTransSDKey] as Transform;
                efxInstance.transform.SetParent(followTrans);
                efxInstance.transform.localEulerAngles = Vector3.zero;
                efxInstance.transform.localPosition = Vector3.zero;
            }
        }

        private Vector3 _lastPos;
        private Vector3 _launchDir;
        private bool _isRecvByTime;
        private float _delayTime;

        public override void Update()
        {
            // In time mode, a delay longer than eight seconds is cut short, because the cap below
            // is still counted down.
            if (_isRecvByTime)
            {
                _delayTime -= Time.deltaTime;
                if (_delayTime <= 0.0f)
                {
                    End();
                    return;
                }
            }
            else
            {
                _launchDir = efxInstance.transform.position - _lastPos;
                float launchDistance = _launchDir.magnitude;
                if (launchDistance > 0)
                {
                    int count = 0;
                    if (raduis > 0.0f)
                    {
                        // The sweep covers the whole segment moved this frame, so hits between the
                        // two frame positions are found even when the effect moves far in one
                        // frame. A radius of zero uses a plain ray.
                        count = Physics.SphereCastNonAlloc(_lastPos, raduis, _launchDir.normalized, UnGfx.rayHits, launchDistance, mask, QueryTriggerInteraction.Ignore);
                    }
                    else
                    {
                        count = Physics.RaycastNonAlloc(_lastPos, _launchDir.normalized, UnGfx.rayHits, launchDistance, mask, QueryTriggerInteraction.Ignore);
                    }
                    if (count > 0)
                    {
                        // Snaps to the nearest entry in the hits buffer.
                        int nearest = 0;
                        // Non-alloc casts return hits in no set order, hence the linear search by
                        // distance.
                        for (int i = 1; i < count; i++)
                        {
                            if (UnGfx.rayHits[i].distance < UnGfx.rayHits[nearest].distance)
                            {
                                nearest = i;
                            }
                        }
                        efxInstance.transform.position = UnGfx.rayHits[nearest].point;
                        End();
                        return;
                    }
                }
                // _lastPos advances only when nothing was hit, and it becomes the start of the
                // next frame's sweep.
                _lastPos = efxInstance.transform.position;
            }
            forceEndTime -= Time.deltaTime;
            if (forceEndTime <= 0.0f)
            {
                End();
            }
        }

        protected override void End()
        {
            // The position is read before the instance is parked at y = -1000, so outHitPosRTKey
            // holds the hit point or the last flight point.
            if (!string.IsNullOrEmpty(outHitPosRTKey) && efxInstance != null)
            {
                RuntimeAttr[outHitPosRTKey] = efxInstance.transform.position;
            }
            if (efxInstance != null)
            {
                efxInstance.SetActive(false);
                efxInstance.transform.position = Vector3.down * 1000f;
                efxInstance.transform.SetParent(null);
            }
            base.End();
        }
    }
}
