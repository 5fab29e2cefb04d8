using UnityEngine;

/// <summary>
/// 战斗主相机，挂在关卡的相机预制（Prefabs/Camera/cameraplayer）上，相机在它的子节点里。
/// SetFov 设置目标视野，Update 按给定速度（度/秒）靠近，速度为 0 时立即生效。
/// </summary>
public class GameCamera : MonoBehaviour
{
    public static GameCamera Instance { get; private set; }

    public float DefaultFOV = 60f;

    public Camera MainCamera { get; private set; }

    public float DesiredCameraFov { get; private set; }

    private float fovSpeed;

    void Awake()
    {
        // The camera that wakes last becomes Instance. OnDestroy clears it only if it still points
        // here, so a newer camera is kept.
        Instance = this;
        MainCamera = GetComponentInChildren<Camera>();
        DesiredCameraFov = DefaultFOV;
        MainCamera.fieldOfView = DefaultFOV;
    }

    void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    public void SetFov(float fov, float speed = 0f)
    {
        DesiredCameraFov = fov;
        fovSpeed = speed;
        // A speed of 0 or less applies the fov at once, and Update then finds nothing to do.
        if (speed <= 0f)
        {
            MainCamera.fieldOfView = fov;
        }
    }

    /// <summary>
    /// 过场相机出现时隐藏主相机，结束后再显示
    /// </summary>
    public void ShowMainCamera(bool show)
    {
        MainCamera.enabled = show;
    }

    void Update()
    {
        if (MainCamera.fieldOfView != DesiredCameraFov)
        {
            // MoveTowards never overshoots. Going from 60 to 40 at 10 per second, a 0.5 s frame
            // gives 55.
            MainCamera.fieldOfView = Mathf.MoveTowards(MainCamera.fieldOfView, DesiredCameraFov, fovSpeed * Time.deltaTime);
        }
    }
}
