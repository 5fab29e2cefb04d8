using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pools the projectiles of a battle by type: a finished projectile is taken again for the next
/// shot, and new ones are made from Prefabs/Projectile/&lt;type&gt; (the Projectile component is added
/// when the prefab has none). SceneMgr creates it when a battle scene is loaded, before the level's
/// weapons are made; it goes with the scene.
/// </summary>
public class ProjectileManager : MonoBehaviour
{
    private const string ProjectilePath = "Prefabs/Projectile/";

    public static ProjectileManager Instance { get; private set; }

    private Dictionary<ProjectileType, List<Projectile>> cache = new Dictionary<ProjectileType, List<Projectile>>();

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

    /// <summary>
    /// Makes sure at least count projectiles of the type are pooled.
    /// </summary>
    public void PreCacheProjectile(ProjectileType type, int count)
    {
        List<Projectile> list = GetList(type);
        while (list.Count < count)
        {
            list.Add(Create(type));
        }
    }

    public void SpawnProjectile(ProjectileType type, Vector3 pos, Vector3 dir, Projectile.InitSettings settings)
    {
        Spawn(type, pos, dir, settings);
    }

    /// <summary>
    /// Spawns like SpawnProjectile and hands the projectile back, for weapons that keep steering it.
    /// </summary>
    public void ForceSpawnProjectile(ProjectileType type, Vector3 pos, Vector3 dir, Projectile.InitSettings settings, ref Projectile projector)
    {
        projector = Spawn(type, pos, dir, settings);
    }

    private Projectile Spawn(ProjectileType type, Vector3 pos, Vector3 dir, Projectile.InitSettings settings)
    {
        List<Projectile> list = GetList(type);
        Projectile projectile = null;
        for (int i = 0; i < list.Count && projectile == null; i++)
        {
            if (list[i] != null && list[i].IsFinished())
            {
                projectile = list[i];
            }
        }
        if (projectile == null)
        {
            projectile = Create(type);
            list.Add(projectile);
        }
        projectile.ProjectileInit(pos, dir, settings);
        return projectile;
    }

    private List<Projectile> GetList(ProjectileType type)
    {
        List<Projectile> list;
        if (!cache.TryGetValue(type, out list))
        {
            list = new List<Projectile>();
            cache.Add(type, list);
        }
        return list;
    }

    private Projectile Create(ProjectileType type)
    {
        GameObject go = Instantiate(Resources.Load(ProjectilePath + type)) as GameObject;
        go.transform.parent = transform;
        Projectile projectile = go.GetComponent<Projectile>();
        if (projectile == null)
        {
            projectile = go.AddComponent<Projectile>();
        }
        projectile.ProjType = type;
        go.SetActive(false);
        return projectile;
    }
}
