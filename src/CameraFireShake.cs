using UnityEngine;

/// <summary>
/// 开枪时相机的后坐抖动，挂在相机节点上。连射越久上抬越多（有上限），
/// 之后在一个射击间隔内回到原位。切枪时 InitState 清零。
/// </summary>
public class CameraFireShake : MonoBehaviour
{
    public static CameraFireShake Instance { get; private set; }

    /// <summary>
    /// 每发上抬的角度
    /// </summary>
    public float kickAngle = 0.2f;
    public float maxKickAngle = 2f;

    private float kick;
    private float recoverTime = 0.1f;

    void Awake()
    {
        Instance = this;
    }

    void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    public void InitState(GunData gun)
    {
        kick = 0f;
        // The 0.05 floor keeps the recovery rate below finite when a gun's interval is zero.
        recoverTime = Mathf.Max(gun.FireInterval, 0.05f);
        transform.localRotation = Quaternion.identity;
    }

    /// <summary>
    /// shootTimes 为这一轮连射的第几发，上抬角度随它增加
    /// </summary>
    public void shake(int shootTimes)
    {
        // Max keeps a bigger kick that is still settling; with 0.2 a shot, the fifth shot gives
        // 1.0, capped at 2.
        kick = Mathf.Max(kick, Mathf.Min(kickAngle * shootTimes, maxKickAngle));
    }

    void LateUpdate()
    {
        if (kick > 0f)
        {
            transform.localRotation = Quaternion.Euler(-kick, 0f, 0f);
            // The rate comes from the cap; with max 2 and interval 0.1 it drops 20 degrees a
            // second, so a full kick settles in 0.1 s.
            kick = Mathf.MoveTowards(kick, 0f, maxKickAngle / recoverTime * Time.deltaTime);
            if (kick <= 0f)
            {
                transform.localRotation = Quaternion.identity;
            }
        }
    }
}
