/*
 * Drives a temporary camera zoom. Awake hides the main game camera, and Start places this camera
 * relative to obj and sets the field of view to 70. Half a second later a coroutine switches the
 * state to RotTo. LateUpdate then eases the field of view toward 20 and holds it in Wait; if the
 * state is set to RotFrom, it eases back to 70. The static Tofinish and Backfinish delegates fire
 * when each leg ends, and OnDestroy shows the main camera again.
 */
using UnityEngine;
using System.Collections;

public class CameraMomeFov : MonoBehaviour
{

    public delegate void CameraFovCall();

    /// <summary>
    /// Static, so every instance shares these callbacks; assigning another method replaces the
    /// empty default handler.
    /// </summary>
    public static CameraFovCall Tofinish = TofinishiCall;

	// 缩小镜头结束
    public static CameraFovCall Backfinish = BackFinishCall;

    enum RoteType
    {
        None,
		RotTo,
        Wait,
        RotFrom,
    }

    public GameObject obj;

    /// <summary>
    /// x_, height and distance form a local-space offset from the target; with the defaults the
    /// camera sits 2 units up and 10 units along the target's forward axis.
    /// </summary>
    public float x_ = 0f;

    bool smppthRotation = false;

    public float distance = 10f;

    public float height = 2f;

    public float damping = 5f;

    public float rotationDamping = 10.0f;

    public float bumperDistanceCheck = 2.5f;

    public float bumperCameraHeight = 1.0f;

    /// <summary>
    /// Grows by m_Aspeed per second while zooming in and shrinks by it while zooming out, so the
    /// per-frame lerp fraction changes over time; nothing resets it between legs.
    /// </summary>
    public float m_fovSpeed = 1f;

    public float m_Aspeed = 1f;

    float m_fovTo = 20f;

    float m_fovFrom = 70f;

    Vector3 targetLookAtOffset;

    Vector3 bumperRayOffset;

    int rotate;

    Camera mcamera;

    public EnemyCloseup lookConfig;

    private Coroutine Routine;

    void Awake()
    {
        if (GameCamera.Instance != null)
        { 
            GameCamera.Instance.ShowMainCamera(false);
        }
    }

   

	void Start ()
    {
        mcamera = transform.GetComponent<Camera>();
        lookatobj(obj.transform);
        mcamera.fieldOfView = m_fovFrom;
        Routine = Client.StartMonoCoroutine(OnStartFil());

    }

    void OnDestroy()
    {
        if (GameCamera.Instance != null)
        {
            GameCamera.Instance.ShowMainCamera(true);
        }
    }

    /// <summary>
    /// Routine is assigned as soon as StartMonoCoroutine returns, so by the time the half-second
    /// wait ends it refers to this coroutine.
    /// </summary>
    IEnumerator OnStartFil()
    {
        yield return new WaitForSeconds(0.5f);
        rotate = (int)RoteType.RotTo;
        if (Routine != null)
        {
            Client.StopMonoCoroutine(Routine);
        }
    }
	
    void LateUpdate()
    {
        obj = null;
        if (obj)
            return;
        
        if (rotate == (int)RoteType.RotTo)
        {
            // Lerp approaches the target without landing exactly on it, so a 0.1-degree tolerance
            // ends the leg and snaps to the exact value. Example with a 0.02 s frame: the speed
            // becomes 1.02, the fraction is about 0.0204, and the 50-degree gap from 70 to 20
            // shrinks by about 1 degree on the first frame.
            float fj = Mathf.Abs(mcamera.fieldOfView - m_fovTo);
            if (fj > 0.1f)
            {
                m_fovSpeed += m_Aspeed * Time.deltaTime;
                mcamera.fieldOfView = Mathf.Lerp(mcamera.fieldOfView, m_fovTo, m_fovSpeed * Time.deltaTime);
            }
            else
            {
                mcamera.fieldOfView = m_fovTo;
                rotate = (int)RoteType.Wait;
                if (Tofinish != null)
                {
                    Tofinish();
                }
            }
        }
		else if (rotate == (int)RoteType.Wait)
        {
            mcamera.fieldOfView = m_fovTo;
        }
		else if (rotate == (int)RoteType.RotFrom)
        {
            // Mirrors the RotTo leg toward 70 degrees, except that the speed value is reduced each
            // frame instead of increased.
            float fj = Mathf.Abs(mcamera.fieldOfView - m_fovFrom);
            if (fj > 0.1f)
            {
                m_fovSpeed -= m_Aspeed * Time.deltaTime;
                mcamera.fieldOfView = Mathf.Lerp(mcamera.fieldOfView, m_fovFrom, m_fovSpeed * Time.deltaTime);
            }
            else
            {
                mcamera.fieldOfView = m_fovFrom;
                rotate = (int)RoteType.None;
                if (Backfinish != null)
                {
                    Backfinish();
                }
            }
        }
    }

    void lookatobj(Transform target)
    {
        // TransformPoint converts the offset from the target's local space to world space, so the
        // camera's placement follows the target's rotation.
        Vector3 camPosition = target.TransformPoint(x_, height, distance);
        transform.position = camPosition;

		var camOrientation = target.position;
		Quaternion camRotation =  Quaternion.LookRotation(camOrientation - transform.position, target.up);

        if (smppthRotation)
        {
            transform.rotation = Quaternion.Slerp(transform.rotation, camRotation, Time.deltaTime * rotationDamping);
        }
        else
        {
            transform.rotation = camRotation;
        }

        // For the three listed lookConfig types, the position is raised by one unit after the
        // rotation has been computed, so the camera keeps its earlier look direction rather than
        // re-aiming. Any other type, or no lookConfig, leaves the position unchanged.
        if (lookConfig != null && lookConfig.type.Equals("human"))
        {
            camPosition = camPosition + new Vector3(0, 1, 0);
        }
        else if (lookConfig != null && lookConfig.type.Equals("tanke"))
        {
            camPosition = camPosition + new Vector3(0, 1, 0);
        }
        else if (lookConfig != null && lookConfig.type.Equals("turret"))
        {
            camPosition = camPosition + new Vector3(0, 1, 0);
        }
        transform.position = camPosition;
    }

    //事件处理
    public static void TofinishiCall()
    {

    }
    public static void BackFinishCall()
    {

    }
}
