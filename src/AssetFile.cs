/*
 * Wraps one loaded AssetBundle with a reference count and the list of files it depends on. Adding
 * or releasing a reference on a file passes down through every dependency. When a file's count
 * reaches zero, its bundle is unloaded and its destroy listener is called, which the manager uses
 * to drop the file from its table. A file counts as ready only when its own flag is set and every
 * dependency is ready. The loader assigns the bundle before setting the flag, so the asset
 * accessors need that load to have finished.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Runtime.CompilerServices;
using UnityEngine;
using LuaInterface;

public class AssetFile
{
    public int id = -1;
    public string name;
    public AssetBundle bundle;
    public List<AssetFile> dpList = new List<AssetFile>();
    public float progress;
    public float loadProgress;
    public bool ready;

    /// <summary>
    /// Starts at 1 for the reference held by the creator; AddRef and SubRef move it by one.
    /// </summary>
    private int count = 1;
    /// <summary>
    /// Starts as a no-op lambda so it can be invoked without a null check; the synchronized
    /// accessors serialize subscribe and unsubscribe.
    /// </summary>
    private Action<AssetFile> mOnDestroyListener = (a) => { };

    private object _mainAsset;

    public AssetFile(int id, string name)
    {
        this.id = id;
        this.name = name;
    }

    public event Action<AssetFile> OnDestroy
    {
        [MethodImpl(MethodImplOptions.Synchronized)]
        add { mOnDestroyListener += value; }
        [MethodImpl(MethodImplOptions.Synchronized)]
        remove { mOnDestroyListener -= value; }
    }

    /// <summary>
    /// Recurses depth-first, so a dependency reachable along several paths is checked once per
    /// path.
    /// </summary>
    public bool IsReady()
    {
        if (!ready)
        {
            return false;
        }
        for (int i = 0; i < dpList.Count; i++)
        {
            if (!dpList[i].IsReady())
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// On first access loads the asset at index 0 of GetAllAssetNames and caches it; later reads
    /// return the cached object even after the bundle is unloaded.
    /// </summary>
    public object mainAsset
    {
        get
        {
            if (_mainAsset != null)
                return _mainAsset;

            var names = bundle.GetAllAssetNames();
            _mainAsset = bundle.LoadAsset(names[0]);
            return _mainAsset;
        }
    }

    public T Load<T>(string name) where T : UnityEngine.Object
    {
        UnityEngine.Object  asset = bundle.LoadAsset<T>(name);
        if (asset == null)
            Debugger.LogError("Read : Bundle {0} does not have asset {1}", this.name, name);
        return bundle.LoadAsset<T>(name);
    }

    /// <summary>
    /// Yields null each frame while copying the request progress into loadProgress, then yields the
    /// loaded asset as the final Current.
    /// </summary>
    public IEnumerator LoadAsync<T>(string name) where T : UnityEngine.Object
    {
        AssetBundleRequest req = bundle.LoadAssetAsync<T>(name);
        while (!req.isDone)
        {
            loadProgress = req.progress;
            yield return null;
        }
        loadProgress = 1.0f;
        yield return req.asset;
    }

    /// <summary>
    /// Releases one reference; does nothing once the bundle is gone.
    /// </summary>
    public void Dispose()
    {
        if (bundle == null)
        {
            return;
        }
        this.SubRef(true);
    }

    [NoToLua]
    public void LoadAll()
    {
        bundle.LoadAllAssets();
    }

    [NoToLua]
    public void UnLoad(bool flag = true)
    {
        if (bundle != null)
        {
            bundle.Unload(flag);
            bundle = null;
        }
    }

    /// <summary>
    /// Releases every dependency once per remaining reference. For example, with count 3 the loop
    /// runs three times, so each dependency gets three SubRef calls, matching the AddRef it
    /// received for each reference. The count ends at -1.
    /// </summary>
    public void Destroy(bool flag)
    {
        if (bundle != null)
        {
            bundle.Unload(flag);
            bundle = null;
        }

        while (count-- > 0)
        {
            for (int i = 0; i < dpList.Count; i++)
            {
                AssetFile file = dpList[i];
                file.SubRef(flag);
            }
        }
        dpList.Clear();
        mOnDestroyListener(this);
    }

    /// <summary>
    /// Because each dependency is also incremented, a dependency's count equals the sum of the
    /// references held on it directly and through its dependents.
    /// </summary>
    public void AddRef()
    {
        count++;
        for (int i = 0; i < dpList.Count; i++)
        {
            AssetFile file = dpList[i];
            file.AddRef();
        }
    }

    /// <summary>
    /// Dependencies are released before this file checks its own count. Example: B is opened
    /// directly and then A depends on it, so B is at 2 and A is at 1; A.SubRef drops B to 1 and A
    /// to 0, and only A unloads.
    /// </summary>
    void SubRef(bool flag)
    {
        count--;
        for (int i = 0; i < dpList.Count; i++)
        {
            AssetFile file = dpList[i];
            file.SubRef(flag);
        }
        if (count <= 0)
        {
            if (bundle != null)
            {
                bundle.Unload(flag);
                bundle = null;
            }
            dpList.Clear();

            if (mOnDestroyListener != null)
                mOnDestroyListener(this);

        }
    }
}
