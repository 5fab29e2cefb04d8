// The stand-in's asset files: how Resources and AssetBundle turn the plain text files under src/
// (copied to the output's Resources/ and StreamingAssets/) into engine objects. Not a Unity type.
//
// Resources/<path>.<ext> is one asset; its extension says what it is:
//   .prefab  a view (a prefab with scripts) -> GameObject
//   .asset   data objects (ScriptableObjects) -> the main object
//   other    (.txt, .bytes, .json, .lua ...) -> TextAsset with the file's text
// A bundle file StreamingAssets/Android/<name>.unity3d holds several assets, each starting at a
// header line "== <asset name>.<ext>" and running to the next header. A bundle file without any
// header is one view named after the last '_' part of the bundle's name (ui_bag.unity3d -> bag).
// Asset names match without case, directory or extension. The manifest bundle
// StreamingAssets/Android/Android lists one bundle a line with its direct dependencies:
//   ui_bag.unity3d ui_common.unity3d ui_atlas.unity3d
//
// View lines (and .asset lines) are "name Type... key=value..."; '#' starts a comment line; a
// token with spaces is written in double quotes ("Label (1)"). In a view the name is a path:
// "." is the root, "a/b" a child (created on first mention); each Type is a component added to
// that object (found by name or full name in the loaded assemblies, with what it requires);
// "key=value" sets a field (or property) of the line's components (the first that has it), or
// the object's own "tag", "layer" (number or layer name, for the object and all under it) and
// "active" (false: starts inactive). A field of type GameObject, Transform or a component takes
// a path in the view (the object, its transform, or its component of the field's type); another
// asset field (Texture, AudioClip, Material ...) takes a Resources path (missing art is a
// placeholder, see below); a list or array takes comma-separated values; numbers, strings, bools
// and enums are written plainly; a struct takes its fields comma-separated (Vector3: x,y,z) or
// the one value it converts from (ObscuredInt: 5). Fields are set in line order, after every
// line's objects exist.
// In a .asset file each line is one ScriptableObject: its name, its one Type and its fields; a
// reference field names another line's object, or else a Resources path. The line named "." (or
// else the first) is the main object.
// Objects of a loaded view are marked fromView: a Find of an unlisted path yields a blank child
// and GetComponent of an unlisted art or widget type adds it, standing in for the prefab's art;
// under an object whose children the code itself put there (a grid's rows), Find answers null.
// Missing art (any asset but data) is a blank placeholder: an empty view for a GameObject, an
// empty object of the asked type otherwise. Missing data (TextAsset, ScriptableObject) is null.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    internal static class AssetText
    {
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        internal static bool IsData(Type t)
        {
            return typeof(TextAsset).IsAssignableFrom(t) || typeof(ScriptableObject).IsAssignableFrom(t) || typeof(AssetBundleManifest).IsAssignableFrom(t);
        }

        /// <summary>A missing asset: null for data, a blank placeholder for art.</summary>
        internal static Object Placeholder(string name, Type want)
        {
            if (IsData(want)) return null;
            if (want == typeof(Object) || typeof(GameObject).IsAssignableFrom(want) || typeof(Component).IsAssignableFrom(want))
            {
                var go = new GameObject(name) { fromView = true };
                EngineHost.MakeAsset(go);
                return Cast(go, want);
            }
            Object o = want == typeof(Material) ? new Material((Shader)null) : (Object)Activator.CreateInstance(want, true);
            o.name = name;
            return o;
        }

        /// <summary>The asset as the asked type: itself, a view's component of that type, or null.</summary>
        internal static Object Cast(Object asset, Type want)
        {
            if (asset == null || want.IsInstanceOfType(asset)) return asset;
            if (asset is GameObject go && typeof(Component).IsAssignableFrom(want)) return go.GetComponent(want);
            return null;
        }

        internal static string BaseName(string name)
        {
            name = name.Substring(name.LastIndexOf('/') + 1);
            int dot = name.LastIndexOf('.');
            return dot > 0 ? name.Substring(0, dot) : name;
        }

        /// <summary>Builds the asset that a file (or a bundle section) of this name holds.</summary>
        internal static Object Build(string fileName, string content)
        {
            string ext = Path.GetExtension(fileName).ToLowerInvariant(), name = BaseName(fileName);
            if (ext == ".prefab") return BuildView(name, content);
            if (ext == ".asset") return BuildData(content);
            return new TextAsset(content) { name = name };
        }

        /// <summary>A bundle file's assets: (name with extension, text) in file order.</summary>
        internal static List<KeyValuePair<string, string>> Sections(string bundleName, string content)
        {
            var list = new List<KeyValuePair<string, string>>();
            string current = null;
            var sb = new StringBuilder();
            foreach (string line in content.Replace("\r\n", "\n").Split('\n'))
            {
                if (line.StartsWith("== "))
                {
                    if (current != null || sb.ToString().Trim().Length > 0) list.Add(new KeyValuePair<string, string>(current ?? DefaultName(bundleName), sb.ToString()));
                    current = line.Substring(3).Trim();
                    sb.Clear();
                }
                else sb.Append(line).Append('\n');
            }
            if (current != null || sb.ToString().Trim().Length > 0) list.Add(new KeyValuePair<string, string>(current ?? DefaultName(bundleName), sb.ToString()));
            return list;
        }
        static string DefaultName(string bundleName)
        {
            string b = BaseName(bundleName);
            return b.Substring(b.LastIndexOf('_') + 1) + ".prefab";
        }

        internal static List<List<string>> Lines(string content)
        {
            var lines = new List<List<string>>();
            foreach (string raw in content.Split('\n'))
            {
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                var tokens = new List<string>();
                var sb = new StringBuilder();
                bool quoted = false, any = false;
                foreach (char ch in line)
                {
                    if (ch == '"') { quoted = !quoted; any = true; }
                    else if (char.IsWhiteSpace(ch) && !quoted) { if (any) tokens.Add(sb.ToString()); sb.Clear(); any = false; }
                    else { sb.Append(ch); any = true; }
                }
                if (any) tokens.Add(sb.ToString());
                lines.Add(tokens);
            }
            return lines;
        }

        internal static Type FindType(string name, Type baseType)
        {
            Type t;
            string key = baseType.Name + ":" + name;
            if (types.TryGetValue(key, out t)) return t;
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] all;
                try { all = a.GetTypes(); } catch (ReflectionTypeLoadException e) { all = e.Types; }
                foreach (Type c in all)
                    if (c != null && (c.FullName == name || (t == null && c.Name == name)) && baseType.IsAssignableFrom(c)) t = c;
            }
            if (t == null) Debug.LogError("Asset file: no type " + name);
            return types[key] = t;
        }

        static Component Add(GameObject go, Type type)
        {
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type need in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
                    if (need != null && !need.IsAbstract && go.GetComponent(need) == null) Add(go, need);
            foreach (Component c in go.components) if (c.GetType() == type) return c;
            return go.AddComponentSilent(type);
        }

        static GameObject BuildView(string name, string content)
        {
            var root = new GameObject(name) { fromView = true };
            var fields = new List<KeyValuePair<GameObject, List<string>>>();
            var comps = new Dictionary<GameObject, List<Component>>();
            foreach (List<string> tokens in Lines(content))
            {
                GameObject go = tokens[0] == "." ? root : EngineHost.MissingChild(root.transform, tokens[0]).gameObject;
                if (!comps.ContainsKey(go)) comps[go] = new List<Component>();
                var assigns = new List<string>();
                for (int i = 1; i < tokens.Count; i++)
                {
                    if (tokens[i].IndexOf('=') > 0) { assigns.Add(tokens[i]); continue; }
                    Type type = FindType(tokens[i], typeof(Component));
                    // A type named again on its line adds one more component of it (several sliders on one object).
                    if (type != null) comps[go].Add(tokens.IndexOf(tokens[i]) < i ? go.AddComponentSilent(type) : Add(go, type));
                }
                fields.Add(new KeyValuePair<GameObject, List<string>>(go, assigns));
            }
            Func<string, Type, object> resolve = (path, type) =>
            {
                if (type != typeof(GameObject) && !typeof(Component).IsAssignableFrom(type)) return Resources.Load(path, type);
                Transform t = path == "." ? root.transform : root.transform.Find(path);
                if (type == typeof(GameObject)) return t.gameObject;
                if (typeof(Component).IsAssignableFrom(type))
                {
                    Component c = t.GetComponent(type);
                    if (c == null) Debug.LogWarning("View " + name + ": " + path + " has no " + type.Name);
                    return c;
                }
                return Resources.Load(path, type);
            };
            foreach (KeyValuePair<GameObject, List<string>> line in fields)
            {
                GameObject go = line.Key;
                foreach (string assign in line.Value)
                {
                    string key = assign.Substring(0, assign.IndexOf('=')), value = assign.Substring(key.Length + 1);
                    if (key == "tag") { go.tag = value; continue; }
                    if (key == "layer") { int l; SetLayer(go, int.TryParse(value, out l) ? l : LayerMask.NameToLayer(value)); continue; }
                    if (key == "active") { go.activeSelfValue = bool.Parse(value); continue; }
                    var targets = new List<object>(comps[go]);
                    foreach (Component c in go.components) if (!targets.Contains(c)) targets.Add(c);
                    Assign(targets, key, value, resolve, "view " + name);
                }
            }
            EngineHost.MakeAsset(root);
            return root;
        }

        static void SetLayer(GameObject go, int layer)
        {
            go.layer = layer;
            foreach (Transform child in go.transform.children) SetLayer(child.gameObject, layer);
        }

        static ScriptableObject BuildData(string content)
        {
            var objects = new Dictionary<string, ScriptableObject>();
            List<List<string>> lines = Lines(content);
            ScriptableObject main = null;
            foreach (List<string> tokens in lines)
            {
                Type type = tokens.Count > 1 ? FindType(tokens[1], typeof(ScriptableObject)) : null;
                if (type == null) continue;
                var o = (ScriptableObject)Activator.CreateInstance(type, true);
                o.name = tokens[0];
                objects[tokens[0]] = o;
                if (main == null || tokens[0] == ".") main = o;
            }
            Func<string, Type, object> resolve = (n, type) =>
            {
                ScriptableObject o;
                return objects.TryGetValue(n, out o) ? (object)Cast(o, type) : Resources.Load(n, type);
            };
            foreach (List<string> tokens in lines)
            {
                ScriptableObject o;
                if (!objects.TryGetValue(tokens[0], out o)) continue;
                for (int i = 2; i < tokens.Count; i++)
                {
                    int eq = tokens[i].IndexOf('=');
                    if (eq > 0) Assign(new List<object> { o }, tokens[i].Substring(0, eq), tokens[i].Substring(eq + 1), resolve, "asset " + tokens[0]);
                }
            }
            return main;
        }

        static FieldInfo Field(Type type, string name)
        {
            for (Type t = type; t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
                if (f != null) return f;
            }
            return null;
        }

        static void Assign(List<object> targets, string key, string value, Func<string, Type, object> resolve, string where)
        {
            foreach (object target in targets)
            {
                FieldInfo f = Field(target.GetType(), key);
                PropertyInfo p = f != null ? null : target.GetType().GetProperty(key, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (f != null) f.SetValue(target, Parse(f.FieldType, value, resolve));
                else if (p != null && p.CanWrite) p.SetValue(target, Parse(p.PropertyType, value, resolve));
                else continue;
                return;
            }
            Debug.LogError("Asset file " + where + ": no field " + key);
        }

        static object Parse(Type type, string value, Func<string, Type, object> resolve)
        {
            if (typeof(Object).IsAssignableFrom(type)) return value.Length == 0 || value == "null" ? null : resolve(value, type);
            if (type.IsArray || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)))
            {
                Type element = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                string[] parts = value.Length == 0 ? new string[0] : value.Split(',');
                var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(element));
                foreach (string p in parts) list.Add(Parse(element, p, resolve));
                if (!type.IsArray) return list;
                Array arr = Array.CreateInstance(element, list.Count);
                list.CopyTo(arr, 0);
                return arr;
            }
            if (type == typeof(string)) return value;
            if (type.IsEnum) return Enum.Parse(type, value, true);
            if (type.IsPrimitive || type == typeof(decimal)) return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
            foreach (MethodInfo m in type.GetMethods(BindingFlags.Public | BindingFlags.Static))
            {
                if (m.Name != "op_Implicit" || m.ReturnType != type) continue;
                Type from = m.GetParameters()[0].ParameterType;
                if (from == typeof(string) || from.IsPrimitive) return m.Invoke(null, new[] { Parse(from, value, resolve) });
            }
            object boxed = Activator.CreateInstance(type);
            string[] items = value.Split(',');
            FieldInfo[] parts2 = type.GetFields(BindingFlags.Instance | BindingFlags.Public);
            for (int i = 0; i < items.Length && i < parts2.Length; i++) parts2[i].SetValue(boxed, Parse(parts2[i].FieldType, items[i], resolve));
            return boxed;
        }
    }
}
