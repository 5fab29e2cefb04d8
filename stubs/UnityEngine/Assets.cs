// Stand-in for UnityEngine's asset side: ScriptableObject, TextAsset, Resources (read from the
// output's Resources/ folder), AssetBundle and AssetBundleManifest (bundle files are text, see
// AssetText.cs for their form), the load requests, WWW over file paths and URLs, and Caching.
// Loads finish at once; a request or a WWW reads as done from the start.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;

namespace UnityEngine
{
    public class ScriptableObject : Object { }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; private set; }
    }

    public class ResourceRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        static string Root { get { return Path.Combine(Application.dataPath, "Resources"); } }

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
        public static Object Load(string path, Type systemTypeInstance)
        {
            Object asset;
            if (!loaded.TryGetValue(path, out asset) || asset == null)
            {
                string file = null, dir = Path.GetDirectoryName(Path.Combine(Root, path)), name = Path.GetFileName(path);
                if (Directory.Exists(dir))
                {
                    var files = new List<string>(Directory.GetFiles(dir));
                    files.Sort(StringComparer.Ordinal);
                    file = files.Find(f => Path.GetFileNameWithoutExtension(f) == name);
                }
                if (file == null) return AssetText.Placeholder(name, systemTypeInstance);
                asset = AssetText.Build(file, File.ReadAllText(file, Encoding.UTF8));
                loaded[path] = asset;
            }
            return AssetText.Cast(asset, systemTypeInstance);
        }
        public static ResourceRequest LoadAsync<T>(string path) where T : Object
        {
            return new ResourceRequest { asset = Load<T>(path), isDone = true };
        }
        internal static void Forget() { loaded.Clear(); }

        /// <summary>Forgets a loaded asset: the next Load reads its file again.</summary>
        public static void UnloadAsset(Object assetToUnload)
        {
            foreach (KeyValuePair<string, Object> pair in new List<KeyValuePair<string, Object>>(loaded))
                if (ReferenceEquals(pair.Value, assetToUnload)) loaded.Remove(pair.Key);
        }
    }

    public class AssetBundleRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
    }

    public class AssetBundle : Object
    {
        readonly string text;
        List<KeyValuePair<string, string>> sections;
        readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        internal AssetBundle(string bundleName, string text)
        {
            name = AssetText.BaseName(bundleName);
            this.text = text;
            sections = AssetText.Sections(bundleName, text);
        }

        public string[] GetAllAssetNames() { return sections.ConvertAll(s => s.Key).ToArray(); }

        public T LoadAsset<T>(string name) where T : Object { return (T)LoadAsset(name, typeof(T)); }
        public Object LoadAsset(string name) { return LoadAsset(name, typeof(Object)); }
        public Object LoadAsset(string name, Type type)
        {
            // Any bundle gives a manifest built from its own text, whatever the name asked for. In
            // Unity, only the manifest bundle holds one.
            if (type == typeof(AssetBundleManifest)) return new AssetBundleManifest(text) { name = name };
            string key = AssetText.BaseName(name).ToLowerInvariant();
            Object asset;
            if (!assets.TryGetValue(key, out asset))
            {
                int i = sections.FindIndex(s => AssetText.BaseName(s.Key).ToLowerInvariant() == key);
                asset = i < 0 ? AssetText.Placeholder(AssetText.BaseName(name), type) : AssetText.Build(sections[i].Key, sections[i].Value);
                if (asset != null) assets[key] = asset;
            }
            return AssetText.Cast(asset, type);
        }
        public AssetBundleRequest LoadAssetAsync<T>(string name) where T : Object
        {
            return new AssetBundleRequest { asset = LoadAsset<T>(name), isDone = true };
        }
        public Object[] LoadAllAssets()
        {
            var list = new List<Object>();
            foreach (KeyValuePair<string, string> s in sections) list.Add(LoadAsset(s.Key));
            return list.ToArray();
        }
        /// <summary>Frees the bundle; with true, the assets loaded from it are destroyed too.</summary>
        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects) foreach (Object o in assets.Values) DestroyImmediate(o);
            assets.Clear();
            sections = new List<KeyValuePair<string, string>>();
        }
    }

    public class AssetBundleManifest : Object
    {
        readonly Dictionary<string, string[]> deps = new Dictionary<string, string[]>();

        internal AssetBundleManifest(string text)
        {
            foreach (List<string> line in AssetText.Lines(text.Replace("\r", "")))
                deps[Norm(line[0])] = line.GetRange(1, line.Count - 1).ConvertAll(Norm).ToArray();
        }
        static string Norm(string bundle)
        {
            bundle = bundle.ToLowerInvariant();
            return bundle.EndsWith(".unity3d") ? bundle : bundle + ".unity3d";
        }

        /// <summary>Every bundle the named one needs, directly or through others, nearest first.</summary>
        public string[] GetAllDependencies(string assetBundleName)
        {
            var result = new List<string>();
            var queue = new Queue<string>();
            queue.Enqueue(Norm(assetBundleName));
            while (queue.Count > 0)
            {
                string[] direct;
                if (!deps.TryGetValue(queue.Dequeue(), out direct)) continue;
                foreach (string d in direct)
                    if (d != Norm(assetBundleName) && !result.Contains(d)) { result.Add(d); queue.Enqueue(d); }
            }
            return result.ToArray();
        }
    }

    public static class Caching
    {
        public static bool ready { get { return true; } }
    }

    /// <summary>Reads a local file (a path or a file:// URL). A missing bundle file (.unity3d) reads
    /// as an empty bundle, as missing art does; any other missing file is an error.</summary>
    public class WWW : CustomYieldInstruction, IDisposable
    {
        readonly string path;
        AssetBundle bundle;

        public WWW(string url)
        {
            // An http or https address is taken as a file path here, so it ends with the error
            // below. Unity would download it.
            path = url.StartsWith("file://") ? url.Substring(7) : url;
            if (File.Exists(path)) bytes = File.ReadAllBytes(path);
            else if (path.EndsWith(".unity3d")) bytes = new byte[0];
            else error = "Couldn't open file " + path;
        }

        public override bool keepWaiting { get { return false; } }
        public bool isDone { get { return true; } }
        public float progress { get { return 1f; } }
        public string error { get; private set; }
        public byte[] bytes { get; private set; }
        public string text { get { return bytes == null ? "" : Encoding.UTF8.GetString(bytes); } }
        public AssetBundle assetBundle
        {
            get
            {
                if (bundle == null && bytes != null) bundle = new AssetBundle(Path.GetFileName(path), text.TrimStart('\uFEFF'));
                return bundle;
            }
        }
        /// <summary>
        /// This does nothing here. Unity's Dispose frees the request's resources.
        /// </summary>
        public void Dispose() { }

        public static string EscapeURL(string s) { return WebUtility.UrlEncode(s); }
        public static string UnEscapeURL(string s) { return WebUtility.UrlDecode(s); }
    }
}
