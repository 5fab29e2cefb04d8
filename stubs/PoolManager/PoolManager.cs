// Stand-in for PathologicalGames' PoolManager, SpawnPool and PrefabPool: pools of instances of a
// prefab, made with Instantiate, handed out with SetActive(true) and taken back with
// SetActive(false). A SpawnPool registers itself under its poolName (its object's name when
// empty) and builds the PrefabPools listed in _perPrefabPoolOptions.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public static class PoolManager
    {
        public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
    }

    public class SpawnPoolsDict
    {
        readonly Dictionary<string, SpawnPool> pools = new Dictionary<string, SpawnPool>();

        public SpawnPool this[string poolName] { get { return pools[poolName]; } }

        /// <summary>A new pool on a new object named poolName.</summary>
        public SpawnPool Create(string poolName)
        {
            return new GameObject(poolName).AddComponent<SpawnPool>();
        }

        public bool Destroy(string poolName)
        {
            SpawnPool pool;
            if (!pools.TryGetValue(poolName, out pool)) return false;
            pools.Remove(poolName);
            Object.Destroy(pool.gameObject);
            return true;
        }

        internal void Add(SpawnPool pool) { pools[pool.poolName] = pool; }
        internal void Remove(SpawnPool pool)
        {
            SpawnPool known;
            if (pools.TryGetValue(pool.poolName, out known) && ReferenceEquals(known, pool)) pools.Remove(pool.poolName);
        }
    }

    public class SpawnPool : MonoBehaviour
    {
        public string poolName = "";
        public bool logMessages;
        public List<PrefabPool> _perPrefabPoolOptions = new List<PrefabPool>();
        /// <summary>The prefabs this pool can spawn, by name.</summary>
        public readonly Dictionary<string, Transform> prefabs = new Dictionary<string, Transform>();
        readonly List<PrefabPool> prefabPools = new List<PrefabPool>();

        void Awake()
        {
            if (poolName.Length == 0) poolName = gameObject.name;
            PoolManager.Pools.Add(this);
            foreach (PrefabPool options in _perPrefabPoolOptions) CreatePrefabPool(options);
        }

        void OnDestroy() { PoolManager.Pools.Remove(this); }

        /// <summary>Adds the pool for its prefab, or tops an added one up to its preloadAmount.</summary>
        public void CreatePrefabPool(PrefabPool prefabPool)
        {
            if (!prefabPools.Contains(prefabPool))
            {
                prefabPool.spawnPool = this;
                prefabPools.Add(prefabPool);
                prefabs[prefabPool.prefab.name] = prefabPool.prefab;
            }
            while (prefabPool.totalCount < prefabPool.preloadAmount) prefabPool.despawned.Add(prefabPool.NewInstance());
            if (logMessages) Debug.Log(string.Format("SpawnPool {0}: {1} holds {2}", poolName, prefabPool.prefab.name, prefabPool.totalCount));
        }

        public PrefabPool GetPrefabPool(string prefabName)
        {
            foreach (PrefabPool p in prefabPools) if (p.prefab.name == prefabName) return p;
            return null;
        }

        public Transform Spawn(string prefabName) { return Spawn(prefabName, null, null, null); }
        public Transform Spawn(string prefabName, Vector3 pos, Quaternion rot, Transform parent) { return Spawn(prefabName, (Vector3?)pos, rot, parent); }

        Transform Spawn(string prefabName, Vector3? pos, Quaternion? rot, Transform parent)
        {
            PrefabPool pool = GetPrefabPool(prefabName);
            if (pool == null)
            {
                Debug.LogError(string.Format("SpawnPool {0}: no prefab named {1}", poolName, prefabName));
                return null;
            }
            Transform inst;
            if (pool.despawned.Count > 0)
            {
                inst = pool.despawned[0];
                pool.despawned.RemoveAt(0);
            }
            else if (pool.limitInstances && pool.totalCount >= pool.limitAmount)
            {
                return null;
            }
            else
            {
                inst = pool.NewInstance();
            }
            pool.spawned.Add(inst);
            inst.SetParent(parent != null ? parent : transform, false);
            if (pos.HasValue) inst.position = pos.Value;
            if (rot.HasValue) inst.rotation = rot.Value;
            // The instance is only activated here. PoolManager also broadcasts OnSpawned to the
            // instance, and OnDespawned on despawn, which no script receives with this stub.
            inst.gameObject.SetActive(true);
            return inst;
        }

        public bool IsSpawned(Transform instance)
        {
            foreach (PrefabPool p in prefabPools) if (p.spawned.Contains(instance)) return true;
            return false;
        }

        public void Despawn(Transform instance, Transform parent)
        {
            foreach (PrefabPool p in prefabPools)
            {
                if (!p.spawned.Remove(instance)) continue;
                instance.gameObject.SetActive(false);
                instance.SetParent(parent, false);
                p.despawned.Add(instance);
                // Extra despawned instances are destroyed at once, oldest first. PoolManager culls
                // them later, in passes, after a delay.
                while (p.cullDespawned && p.totalCount > p.cullAbove && p.despawned.Count > 0)
                {
                    Object.Destroy(p.despawned[0].gameObject);
                    p.despawned.RemoveAt(0);
                }
                return;
            }
            Debug.LogError(string.Format("SpawnPool {0}: {1} was not spawned by this pool", poolName, instance.name));
        }

        public void DespawnAll()
        {
            foreach (PrefabPool p in prefabPools)
                foreach (Transform inst in p.spawned.ToArray()) Despawn(inst, transform);
        }
    }

    public class PrefabPool
    {
        public Transform prefab;
        public int preloadAmount = 1;
        public bool cullDespawned;
        public int cullAbove = 50;
        public bool limitInstances;
        public int limitAmount = 100;
        internal SpawnPool spawnPool;
        internal readonly List<Transform> spawned = new List<Transform>();
        internal readonly List<Transform> despawned = new List<Transform>();
        int made;

        public PrefabPool() { }
        public PrefabPool(Transform prefab) { this.prefab = prefab; }

        internal int totalCount { get { return spawned.Count + despawned.Count; } }

        /// <summary>A new inactive instance under the pool, named after the prefab and a number.</summary>
        internal Transform NewInstance()
        {
            Transform inst = Object.Instantiate(prefab, spawnPool.transform, false);
            inst.gameObject.SetActive(false);
            inst.name = prefab.name + (++made).ToString("000");
            return inst;
        }
    }
}
