using UnityEngine;

/// <summary>
/// 新敌人出场特写：每种敌人第一次出现时给一个特写镜头（CameraMomeFov），镜头推近后通知
/// toFinishCall（战斗界面弹出敌人介绍），介绍结束后 FinishLens 收起镜头。是否已经特写过存在本地。
/// </summary>
public class AppearLensMgr
{
    public delegate void LensCall();

    /// <summary>
    /// 特写镜头推近后调用
    /// </summary>
    public static event LensCall toFinishCall;

    /// <summary>
    /// Built lazily together with Init; after Dispose the next access builds a new manager and
    /// reads storage again.
    /// </summary>
    private static AppearLensMgr m_Instance;

    private StorageAppearLensModel lensModel;

    private GameObject lensCamera;

    public static AppearLensMgr Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new AppearLensMgr();
                m_Instance.Init();
            }
            return m_Instance;
        }
    }

    public void Init()
    {
        lensModel = LocalStorageMgr.Instance.GetLocalData<StorageAppearLensModel>(GoodsFactory.Types.TFire_AppearLens);
    }

    /// <summary>
    /// 0 表示这种敌人还没有特写过
    /// </summary>
    public int GetEeneyLensState(int enemyID)
    {
        StorageGuideData data = lensModel.GetLocalData(enemyID);
        // No stored record counts as 0; the stored value is cast to int.
        return data == null ? 0 : (int)data.Value;
    }

    public void SetEeneyLensState(int enemyID, int state)
    {
        lensModel.AddLocalData(enemyID, state);
    }

    /// <summary>
    /// 在敌人面前架起特写镜头，主镜头在特写期间隐藏
    /// </summary>
    public void ShowLens(GameObject enemy, EnemyCloseup config)
    {
        // Only one lens camera exists at a time; any earlier one is destroyed first.
        FinishLens();
        lensCamera = new GameObject("AppearLensCamera");
        lensCamera.AddComponent<Camera>();
        CameraMomeFov fov = lensCamera.AddComponent<CameraMomeFov>();
        fov.obj = enemy;
        fov.lookConfig = config;
        // Tofinish is static, so only the latest ShowLens callback is kept.
        CameraMomeFov.Tofinish = OnLensFinish;
    }

    public void FinishLens()
    {
        if (lensCamera != null)
        {
            GameObject.Destroy(lensCamera);
            lensCamera = null;
        }
    }

    private static void OnLensFinish()
    {
        if (toFinishCall != null)
        {
            // toFinishCall is static and outlives Dispose; subscribers must remove themselves.
            toFinishCall();
        }
    }

    public void Dispose()
    {
        FinishLens();
        m_Instance = null;
    }
}
