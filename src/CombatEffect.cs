/*
 * Pools instances of a particle prefab under a root transform. Init creates inactive copies in a
 * queue. Play takes one, places and turns it, and starts all its emitters. Update, which the owner
 * must call since the class is not a component, returns instances to the queue once every emitter
 * has stopped and has no live particles. With an empty queue, Play adds cacheSum new copies if
 * none are in use; otherwise it reuses the oldest playing instance.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class CombatEffect
{
    public class CacheData
    {
        public GameObject gameObject;
        public ParticleSystem[] emitters;
        public Transform transform;
        ~CacheData()
        {
            gameObject = null;
            emitters = null;
            transform = null;
        }
    }

    public GameObject prefab;
    private Transform root;
    private Queue<CacheData> cache = new Queue<CacheData>();
    private List<CacheData> inUse = new List<CacheData>();

    ~CombatEffect()
    {
        cache.Clear();
        inUse.Clear();
        prefab = null;
    }

    public void Init(Transform parent ,int count)
    {
        root = parent;
        if(prefab == null)
        {
            return;
        }

        for (int i = 0; i < count; ++i)
        {
            CacheData data = new CacheData();
            data.gameObject = GameObject.Instantiate(prefab) as GameObject;
            data.emitters = data.gameObject.GetComponentsInChildren<ParticleSystem>();
            data.transform = data.gameObject.transform;
            data.transform.parent = root;
            cache.Enqueue(data);
            data.gameObject.SetActive(false);
        }
    }

    public void Update()
    {
        // Walks backwards so RemoveAt does not skip the next entry.
        for (int i = inUse.Count - 1; i >= 0 ; --i)
        {
            CacheData data = inUse[i];
            bool playing = false;
            for (int j = 0; j < data.emitters.Length; ++j)
            {
                // An emitter that has stopped emitting still counts while particles remain, so
                // effects are not cut off early.
                if (data.emitters[j].isPlaying || data.emitters[j].particleCount != 0)
                {
                    playing = true;
                }
            }
            if (!playing)
            {
                cache.Enqueue(inUse[i]);
                inUse.RemoveAt(i);
                data.gameObject.SetActive(false);
            }
        }
    }

    public void Play(Vector3 pos ,Vector3 dir ,int cacheSum = 2)
    {
        if (cache.Count == 0)
        {
            if (inUse.Count == 0)
            {
                Init(root, cacheSum);
            }
            else
            {
                // Add appends, so index 0 is the oldest instance in use; Stop(true) also stops
                // child systems.
                CacheData data = inUse[0];
                for (int i = 0; i < data.emitters.Length; ++i)
                {
                    data.emitters[i].Stop(true);
                }
                cache.Enqueue(inUse[0]);
                inUse.RemoveAt(0);
            }
        }
        // Whichever branch ran, the queue now holds at least one entry when the prefab is set.
        CacheData data1 = cache.Dequeue();
        inUse.Add(data1);
        data1.gameObject.SetActive(true);
        data1.transform.position = pos;
        Quaternion quater = new Quaternion();
        // SetLookRotation is skipped for a zero-length direction, which gives no facing.
        if (dir.magnitude > 0)
            quater.SetLookRotation(dir);
        data1.transform.rotation = quater;
        for (int i = 0; i < data1.emitters.Length; ++i)
        {
            data1.emitters[i].Play();
        }
    }

   

}
