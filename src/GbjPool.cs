using UnityEngine;
using PathologicalGames;

/// <summary>
/// 从预加载池（PoolManager 的 "PreLoad"）取模型实例，用完由调用方放回同一个池。
/// </summary>
public class GbjPool
{
    private static GbjPool s_instance;

    public static GbjPool Instance
    {
        get
        {
            if (s_instance == null)
            {
                s_instance = new GbjPool();
            }
            return s_instance;
        }
    }

    public Transform Spawn(string prefabName)
    {
        // The pool name is fixed, so the prefab must be set up in the PreLoad pool.
        return PoolManager.Pools["PreLoad"].Spawn(prefabName);
    }
}
