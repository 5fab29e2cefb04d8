using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 受击和死亡特效。特效按资源路径各建一个 CombatEffect 缓存池，挂在本节点下，每帧回收播完的实例。
/// 第一次取 Instance 时创建，切场景随场景销毁，下次再取时重建。
/// </summary>
public class CombatEffectsManager : MonoBehaviour
{
    private const string EffectPath = "Prefabs/Effect/";
    private const string HitEffectPrefix = "Hit_";
    private const int CacheCount = 2;

    private static CombatEffectsManager s_instance;

    public static CombatEffectsManager Instance
    {
        get
        {
            if (s_instance == null)
            {
                // Created without DontDestroyOnLoad, so it goes with the scene and is rebuilt on
                // the next access.
                s_instance = new GameObject("CombatEffectsManager").AddComponent<CombatEffectsManager>();
            }
            return s_instance;
        }
    }

    private Dictionary<string, CombatEffect> effects = new Dictionary<string, CombatEffect>();

    /// <summary>
    /// 按弹道类型播放受击特效（Prefabs/Effect/Hit_类型），朝向 dir
    /// </summary>
    public void PlayHitEffect(GameObject target, Vector3 pos, Vector3 dir, ProjectileType type, Agent agent)
    {
        // The enum member's name forms the path, so each projectile type needs its own Hit_
        // prefab.
        Play(EffectPath + HitEffectPrefix + type, pos, dir);
    }

    /// <summary>
    /// 播放 Prefabs/Effect 下名为 effectName 的死亡特效，名字为空时不播
    /// </summary>
    public void PlayDeathEffect(string effectName, Vector3 pos, Vector3 dir)
    {
        if (!string.IsNullOrEmpty(effectName))
        {
            Play(EffectPath + effectName, pos, dir);
        }
    }

    private void Play(string path, Vector3 pos, Vector3 dir)
    {
        CombatEffect effect;
        if (!effects.TryGetValue(path, out effect))
        {
            effect = new CombatEffect();
            // A missing prefab is still cached, so a bad path is loaded once and then skipped each
            // time.
            effect.prefab = Resources.Load(path) as GameObject;
            effect.Init(transform, CacheCount);
            effects.Add(path, effect);
        }
        if (effect.prefab != null)
        {
            effect.Play(pos, dir, CacheCount);
        }
    }

    void Update()
    {
        foreach (CombatEffect effect in effects.Values)
        {
            effect.Update();
        }
    }
}
