/*
 * Loads AssetBundles by name using the platform manifest, with all coroutines running on the
 * MonoBehaviour passed to the constructor. The constructor starts reading the manifest; once it
 * has arrived, the shader library bundle is opened and its shaders are warmed. Open normalizes the
 * name and then either returns the cached file with one more reference, or creates a new file.
 * Creating a file also creates or references its dependencies and starts their downloads. Files
 * are keyed in the table by name and remove themselves through their OnDestroy event. Load
 * callbacks run only after a file and all its dependencies are ready, and only while Instance is
 * set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LuaInterface;
using Object = UnityEngine.Object;

public class AssetFileMgr
{
    /// <summary>
    /// Set by the constructor and cleared by Dispose; callbacks check it, so none fire after
    /// Dispose.
    /// </summary>
    public static AssetFileMgr Instance { get; private set; }
    public bool IsReady { get; private set; }
    private Dictionary<string, AssetFile> table;
    private AssetBundleManifest manifest;
    /// <summary>
    /// Source of AssetFile ids; it rises once for each created file, including dependencies.
    /// </summary>
    private int count = 0;
    private MonoBehaviour mb;

    public AssetFileMgr(MonoBehaviour behaviour)
    {
        Instance = this;
        IsReady = false;
        table = new Dictionary<String, AssetFile>();
        mb = behaviour;
        mb.StartCoroutine(InitManifest());
    }

    /// <summary>
    /// The manifest bundle is named after osDir itself, for example
    /// &lt;root&gt;/&lt;osDir&gt;/&lt;osDir&gt;. The bundle is unloaded with false so the loaded
    /// manifest object stays usable. If the exception is thrown, the coroutine stops with IsReady
    /// false and manifest null, so opens deferred for the manifest keep waiting.
    /// </summary>
    IEnumerator InitManifest()
    {
        string url = GetURL(LuaConst.osDir);
        using (WWW www = new WWW(url))
        {
            yield return www;

            if (www.error != null)
                throw new Exception(string.Format("Couldn't open file {0}/{0}.manifest", LuaConst.osDir));

            AssetBundle bundle = www.assetBundle;
            manifest = bundle.LoadAsset<AssetBundleManifest>("AssetBundleManifest");

            bundle.Unload(false);
            www.Dispose();

            IsReady = true;
            //normal.Warnmup shader
            Open("shaderlibs.unity3d", OnWarmupShader);
            Debugger.Log("AssetFileMgr start");
        }
    }

    void OnWarmupShader(AssetFile file)
    {
        // Loads every asset in the bundle first, so the warm-up covers the shaders it holds.
        file.LoadAll();
        Shader.WarmupAllShaders();
        Debugger.Log("Warnmup all shaders");
    }

    public AssetFile Open(string name, Action<AssetFile> OnLoad)
    {
        AssetFile file = null;
        // Example: "UI/Main" becomes "ui_main.unity3d"; "fx.unity3d" stays unchanged.
        name = name.Replace('/', '_').ToLower();
        if (!name.EndsWith(".unity3d"))
        {
            name += ".unity3d";
        }
        if (table.TryGetValue(name, out file))
        {
            // Each Open adds a reference, so each call needs its own matching Dispose on the file.
            file.AddRef();

            // The file may still be downloading, so the callback waits in GoReady.
            if (OnLoad != null)
                mb.StartCoroutine(GoReady(file, OnLoad));
            return file;
        }
        // A new file needs the manifest for its dependencies, so until it has arrived the open
        // waits and nothing is returned yet.
        if (manifest == null)
        {
            // The deferred Open normalizes the name again, which leaves it unchanged. It may find
            // the file already in the table if another request created it meanwhile.
            mb.StartCoroutine(CoOpenAfterManifest(name, OnLoad));
            return null;
        }
        file = CreateAssetFile(name);
        mb.StartCoroutine(CoOpenFile(file, OnLoad));
        return file;
    }

    public AssetFile Open(string name)
    {
        return Open(name, null);
    }

    IEnumerator CoOpenAfterManifest(string name, Action<AssetFile> OnLoad)
    {
        while (manifest == null)
        {
            yield return null;
        }
        Open(name, OnLoad);
    }

    IEnumerator GoReady(AssetFile asset, Action<AssetFile> OnReady)
    {
        while (!asset.IsReady())
        {
            yield return null;
        }
        if (OnReady != null && Instance != null)
        {
            OnReady(asset);
        }
    }

    string GetURL(string path)
    {
        // Prefers a copy in persistent data when one exists on disk, and otherwise uses the
        // streaming assets path.
        string persistentPath = AssetPath.GetLocalPath(path);
        string url = null;
        if (System.IO.File.Exists(persistentPath))
        {
            url = AssetPath.GetLocalURL(path);
        }
        else
        {
            url = AssetPath.GetStreamingDir(path);
        }
        return url;
    }

    /// <summary>
    /// On a download error the coroutine logs and stops without setting ready. This file, and every
    /// file that depends on it, then never report ready, and their waiting callbacks do not run.
    /// </summary>
    IEnumerator CoOpenFile(AssetFile asset, Action<AssetFile> OnLoad)
    {
        while (!Caching.ready || manifest == null)
        {
            Debugger.Log("Caching no ready");
            yield return null;
        }

        string url = GetURL(asset.name);

        using (WWW www = new WWW(url))
        {
            if (www == null)
            {
                Debugger.LogError(string.Format("Read file {0} failed", asset.name));
            }
            while (!www.isDone)
            {
                asset.progress = www.progress;
                yield return null;
            }
            asset.progress = 1;
            if (www.error != null)
            {
                Debugger.LogError(String.Format("Read {0} failed: {1}", asset.name, www.error));
                yield break;
            }
            if (www.assetBundle == null)
            {
                Debugger.LogWarning("Asset bundle {0} does not have assetbundle", asset.name);
            }
            // A missing bundle only logs a warning; ready is still set afterwards.
            asset.bundle = www.assetBundle;
        }
        asset.ready = true;
        if (OnLoad != null && Instance != null)
        {
            // The file's own bundle is loaded, but the callback still waits for every dependency.
            while (!asset.IsReady())
            {
                yield return null;
            }
            OnLoad(asset);
        }
    }

    void OnAssetFileClose(AssetFile file)
    {
        table.Remove(file.name);
    }

    /// <summary>
    /// The file is put in the table before its dependencies are resolved. Dependency names are used
    /// exactly as the manifest returns them, and the dependencies' downloads start here, while Open
    /// starts the top file's download. Example: A depends on {B, C} and B on {C}. Creating B
    /// creates C at count 1; A then finds C and AddRefs it to 2.
    /// </summary>
    AssetFile CreateAssetFile(string name)
    {
        int id = count++;
        AssetFile file = new AssetFile(id, name);
        file.OnDestroy += OnAssetFileClose;
        file.progress = 0;
        file.loadProgress = 0;
        file.ready = false;
        table[name] = file;
        string[] deps = manifest.GetAllDependencies(name);
        for (int i = 0; i < deps.Length; i++)
        {
            AssetFile tempFile = null;
            if (table.TryGetValue(deps[i], out tempFile))
            {
                tempFile.AddRef();
                file.dpList.Add(tempFile);
            }
            else
            {
                tempFile = CreateAssetFile(deps[i]);
                file.dpList.Add(tempFile);
                mb.StartCoroutine(CoOpenFile(tempFile, null));
            }
        }
        return file;
    }

    /// <summary>
    /// Unloads every bundle with true, which also destroys objects loaded from them. No OnDestroy
    /// listeners are called.
    /// </summary>
    public void Dispose()
    {
        Dictionary<string, AssetFile>.ValueCollection.Enumerator e = table.Values.GetEnumerator();
        while (e.MoveNext())
        {
            e.Current.UnLoad(true);
        }
        table.Clear();
        mb = null;
        Instance = null;
        Debugger.Log("AssetFileMgr destroy");
    }
}
