// The stand-in engine's core: the object registry, the frame loop that sends the MonoBehaviour
// messages, coroutines and invokes, deferred destruction, Instantiate's hierarchy cloning and the
// scene loads. Not a Unity type: the Player (and the tests) drive the engine through it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        static readonly List<GameObject> all = new List<GameObject>();
        static readonly List<GameObject> roots = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Object> destroyQueue = new List<Object>();
        static readonly List<KeyValuePair<Object, float>> destroyLater = new List<KeyValuePair<Object, float>>();
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static readonly List<Action> posts = new List<Action>();
        static string pendingScene;

        class InvokeEntry { public MonoBehaviour Owner; public string Method; public float Time; public float Repeat; }

        /// <summary>Scene names in build order; a scene's index is its place in this list.</summary>
        public static readonly List<string> Scenes = new List<string>();
        /// <summary>Creates what the named scene holds, called when that scene loads.</summary>
        public static Action<string> SceneSetup;
        /// <summary>Exceptions that the engine caught and logged from the game's scripts.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();
        /// <summary>Whether a Find or GetComponent that misses inside a loaded view fills in a blank.</summary>
        /// <summary>By default the concrete art components and NGUI's widgets (types based on a UIWidget).</summary>
        public static Func<Type, bool> IsPlaceholderType = t =>
        {
            if (typeof(Renderer).IsAssignableFrom(t) || typeof(Collider).IsAssignableFrom(t) || t == typeof(ParticleSystem) || t == typeof(Animation)
                || t == typeof(Animator) || t == typeof(AudioSource) || t == typeof(Light) || t == typeof(TextMesh)) return true;
            for (Type b = t.BaseType; b != null; b = b.BaseType) if (b.Name == "UIWidget") return true;
            return false;
        };
        public static string CurrentScene = "";
        public static int FrameCount;

        internal static void Register(GameObject go) { all.Add(go); roots.Add(go); }
        internal static void Unregister(GameObject go) { all.Remove(go); roots.Remove(go); }
        internal static void RootAdded(GameObject go) { if (!roots.Contains(go)) roots.Add(go); }
        internal static void RootRemoved(GameObject go) { roots.Remove(go); }
        public static GameObject[] Roots() { return roots.ToArray(); }
        internal static IEnumerable<GameObject> AllGameObjects() { return all.ToArray(); }
        internal static IEnumerable<Object> AllObjectsOfType(Type type)
        {
            foreach (GameObject go in all.ToArray())
            {
                if (!go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) yield return go;
                foreach (Component c in go.components.ToArray()) if (!c.destroyed && type.IsInstanceOfType(c)) yield return c;
            }
        }

        // ---- messages -------------------------------------------------------------------------

        static MethodInfo Find(Type type, string name)
        {
            string key = type.FullName + ":" + name;
            MethodInfo m;
            if (methods.TryGetValue(key, out m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                foreach (MethodInfo cand in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (cand.Name == name && cand.GetParameters().Length <= 1) { m = cand; break; }
            methods[key] = m;
            return m;
        }

        /// <summary>Calls a message on a script if it has one; exceptions are logged, as Unity does.</summary>
        internal static object Invoke(MonoBehaviour mb, string name, object arg)
        {
            MethodInfo m = Find(mb.GetType(), name);
            if (m == null) return null;
            try
            {
                return m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                LogException(e.InnerException);
                return null;
            }
        }
        internal static bool Send(MonoBehaviour mb, string name, object arg)
        {
            MethodInfo m = Find(mb.GetType(), name);
            if (m == null) return false;
            // As Unity: a message without a value does not call a method that needs one.
            if (arg == null && m.GetParameters().Length == 1) return false;
            Invoke(mb, name, arg);
            return true;
        }
        internal static void LogException(Exception e)
        {
            Errors.Add(e);
            Debug.LogException(e);
        }

        static void Awake(MonoBehaviour mb)
        {
            if (mb.awoken || mb.destroyed) return;
            mb.awoken = true;
            Invoke(mb, "Awake", null);
        }

        internal static void ComponentAdded(Component c, bool sendMessages)
        {
            var mb = c as MonoBehaviour;
            if (mb == null || !c.gameObject.activeInHierarchy) return;
            Awake(mb);
            if (mb.enabled && !mb.destroyed && c.gameObject.activeInHierarchy) Invoke(mb, "OnEnable", null);
        }

        internal static void EnabledChanged(Behaviour b, bool value)
        {
            var mb = b as MonoBehaviour;
            if (mb == null) return;
            if (value) { Awake(mb); Invoke(mb, "OnEnable", null); }
            else if (mb.awoken) Invoke(mb, "OnDisable", null);
        }

        internal static void ActiveChanged(GameObject go, bool isActive)
        {
            if (isActive)
            {
                foreach (Component c in go.components.ToArray()) if (c is MonoBehaviour) Awake((MonoBehaviour)c);
                foreach (Component c in go.components.ToArray())
                    if (c is MonoBehaviour mb && mb.enabled && !mb.destroyed && go.activeInHierarchy) Invoke(mb, "OnEnable", null);
            }
            else
            {
                foreach (Component c in go.components.ToArray())
                {
                    if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed)
                    {
                        if (mb.enabled) Invoke(mb, "OnDisable", null);
                        StopCoroutines(mb, co => true);
                    }
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf && !child.gameObject.destroyed) ActiveChanged(child.gameObject, isActive);
        }

        internal static void ComponentDestroyed(Component c, bool wasActive)
        {
            if (c.destroyed) return;
            if (c is MonoBehaviour mb)
            {
                if (mb.awoken && mb.enabled && wasActive) Invoke(mb, "OnDisable", null);
                if (mb.awoken) Invoke(mb, "OnDestroy", null);
                StopCoroutines(mb, co => true);
                CancelInvoke(mb, null);
            }
            c.destroyed = true;
        }

        // ---- the frame loop -------------------------------------------------------------------

        static List<MonoBehaviour> LiveScripts()
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject go in all.ToArray())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.components)
                    if (c is MonoBehaviour mb && mb.enabled && !mb.destroyed) list.Add(mb);
            }
            return list;
        }

        static void ForEachLive(string message)
        {
            foreach (MonoBehaviour mb in LiveScripts())
                if (mb.isActiveAndEnabled && !mb.destroyed && mb.started) Invoke(mb, message, null);
        }

        /// <summary>Runs one frame: Start, FixedUpdate, Update, coroutines and invokes,
        /// LateUpdate, end-of-frame coroutines, then destruction and scene loading.</summary>
        public static void Frame()
        {
            Time.Advance();
            FrameCount++;
            foreach (MonoBehaviour mb in LiveScripts())
            {
                if (mb.started || !mb.isActiveAndEnabled || mb.destroyed) continue;
                mb.started = true;
                if (Invoke(mb, "Start", null) is IEnumerator routine) StartCoroutine(mb, routine, "Start");
            }
            // FixedUpdate runs exactly once per frame here. Unity runs it zero or more times per
            // frame, as many as fixed time steps have fallen due.
            ForEachLive("FixedUpdate");
            Physics.SendTriggerMessages();
            Input.BeginFrame();
            Action[] posted = posts.ToArray();
            posts.Clear();
            foreach (Action a in posted) a();
            NavMeshAgent.TickAll();
            ForEachLive("Update");
            RunInvokes();
            ResumeCoroutines(false);
            ForEachLive("LateUpdate");
            ResumeCoroutines(true);
            ProcessDestroys();
            if (pendingScene != null) LoadPendingScene();
        }

        static void ProcessDestroys()
        {
            for (int i = destroyLater.Count - 1; i >= 0; i--)
            {
                if (destroyLater[i].Value > Time.time) continue;
                destroyQueue.Add(destroyLater[i].Key);
                destroyLater.RemoveAt(i);
            }
            while (destroyQueue.Count > 0)
            {
                Object[] batch = destroyQueue.ToArray();
                destroyQueue.Clear();
                foreach (Object o in batch) if (!o.destroyed) o.DestroyNow();
            }
        }
        internal static void QueueDestroy(Object o) { destroyQueue.Add(o); }
        /// <summary>Runs an action on the next frame, before Update (as the player delivers UnitySendMessage).</summary>
        internal static void Post(Action action) { posts.Add(action); }
        internal static void DestroyLater(Object o, float when) { destroyLater.Add(new KeyValuePair<Object, float>(o, when)); }

        // ---- coroutines and invokes -----------------------------------------------------------

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            var co = new Coroutine { Owner = owner, Routine = routine, MethodName = methodName };
            co.Stack.Push(routine);
            coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> match)
        {
            foreach (Coroutine co in coroutines.ToArray())
                if (co.Owner == (object)owner && match(co)) { co.Done = true; coroutines.Remove(co); }
        }

        static void Step(Coroutine co)
        {
            while (!co.Done)
            {
                if (co.Owner.destroyed || !co.Owner.gameObject.activeInHierarchy) { Finish(co); return; }
                IEnumerator top = co.Stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { LogException(e); Finish(co); return; }
                if (co.Done) return;
                if (!more)
                {
                    co.Stack.Pop();
                    if (co.Stack.Count == 0) { Finish(co); return; }
                    continue;
                }
                object cur = top.Current;
                if (cur is IEnumerator nested && !(cur is CustomYieldInstruction && !((CustomYieldInstruction)cur).keepWaiting))
                {
                    co.Stack.Push(nested);
                    continue;
                }
                co.Waiting = cur is WaitForSeconds w ? (object)(Time.time + w.seconds) : cur;
                return;
            }
        }

        static void Finish(Coroutine co) { co.Done = true; coroutines.Remove(co); }

        static bool Ready(object waiting, bool endOfFrame)
        {
            if (waiting is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame) return false;
            if (waiting is float until) return Time.time >= until - 1e-5f;
            if (waiting is Coroutine c) return c.Done;
            if (waiting is AsyncOperation op) return op.isDone;
            return true;
        }

        static void ResumeCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.Done || !Ready(co.Waiting, endOfFrame)) continue;
                co.Waiting = null;
                Step(co);
            }
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
        {
            invokes.Add(new InvokeEntry { Owner = owner, Method = method, Time = Time.time + time, Repeat = repeat });
        }
        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            invokes.RemoveAll(e => e.Owner == (object)owner && (method == null || e.Method == method));
        }
        internal static bool IsInvoking(MonoBehaviour owner, string method)
        {
            return invokes.Exists(e => e.Owner == (object)owner && (method == null || e.Method == method));
        }
        static void RunInvokes()
        {
            foreach (InvokeEntry e in invokes.ToArray())
            {
                if (e.Time > Time.time + 1e-5f || !invokes.Contains(e)) continue;
                if (e.Owner.destroyed) { invokes.Remove(e); continue; }
                if (e.Repeat > 0f) e.Time += e.Repeat; else invokes.Remove(e);
                Invoke(e.Owner, e.Method, null);
            }
        }

        // ---- scenes ---------------------------------------------------------------------------

        internal static void RequestScene(string name) { pendingScene = name; }

        static void LoadPendingScene()
        {
            string name = pendingScene;
            pendingScene = null;
            foreach (GameObject go in roots.ToArray()) if (!go.dontDestroyOnLoad) go.DestroyNow();
            CurrentScene = name;
            Time.LevelLoaded();
            if (SceneSetup != null) SceneSetup(name);
            int index = Scenes.IndexOf(name);
            foreach (MonoBehaviour mb in LiveScripts()) Invoke(mb, "OnLevelWasLoaded", index);
            SceneManagement.SceneManager.RaiseSceneLoaded(name, index);
        }

        /// <summary>Loads the first scene (or the named one) at once, as the player does at boot.</summary>
        public static void Boot(string scene)
        {
            CurrentScene = scene;
            if (SceneSetup != null) SceneSetup(scene);
        }

        /// <summary>Destroys every object and clears the engine's state, as a restart of the app.</summary>
        public static void Shutdown()
        {
            foreach (MonoBehaviour mb in LiveScripts()) Invoke(mb, "OnApplicationQuit", null);
            foreach (GameObject go in roots.ToArray()) go.DestroyNow();
            all.Clear(); roots.Clear(); coroutines.Clear(); destroyQueue.Clear(); destroyLater.Clear(); invokes.Clear(); posts.Clear();
            Random.Reset();
            Resources.Forget();
            AndroidJavaObject.AnswerPaid = false;
            pendingScene = null;
            CurrentScene = "";
            FrameCount = 0;
            Errors.Clear();
            Time.Reset();
            PlayerPrefs.Reload();
        }

        /// <summary>Sends an application event (OnApplicationPause, OnApplicationFocus) to every live script.</summary>
        public static void SendToAll(string message, object arg)
        {
            foreach (MonoBehaviour mb in LiveScripts()) Invoke(mb, message, arg);
        }

        // ---- views: blanks for what a loaded view does not list -------------------------------

        internal static Transform MissingChild(Transform from, string path)
        {
            // Unity's Find answers null for a missing child. Under a loaded view this makes a
            // blank object for each missing part of the path, unless code put children there.
            if (!from.gameObject.fromView) return null;
            Transform t = from;
            foreach (string part in path.Split('/'))
            {
                if (part.Length == 0) continue;
                Transform next = null;
                foreach (Transform c in t.children) if (c.name == part) { next = c; break; }
                if (next == null)
                {
                    if (t.gameObject.codeChildren) return null;
                    var go = new GameObject(part) { fromView = true, layer = t.gameObject.layer };
                    go.transform.SetParentRaw(t);
                    if (t.gameObject.asset) MakeAsset(go);
                    next = go.transform;
                }
                t = next;
            }
            return t;
        }

        /// <summary>Takes a loaded hierarchy out of the scene: it becomes an asset that only Instantiate uses.</summary>
        internal static void MakeAsset(GameObject go)
        {
            go.asset = true;
            Unregister(go);
            foreach (Transform child in go.transform.children) MakeAsset(child.gameObject);
        }

        internal static Component MissingComponent(GameObject go, Type type)
        {
            // Unity's GetComponent answers null when the component is absent. Here an object of a
            // loaded view gets a new blank of a placeholder type instead.
            if (!go.fromView || type.IsAbstract || !typeof(Component).IsAssignableFrom(type) || !IsPlaceholderType(type)) return null;
            return go.AddComponent(type);
        }

        // ---- Instantiate ----------------------------------------------------------------------

        internal static Object Clone(Object original, Transform parent, bool worldPositionStays, Vector3? position, Quaternion? rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcGo = original as GameObject ?? (original as Component)?.gameObject;
            if (srcGo == null)
            {
                Object copy;
                if (original.GetType().GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null)
                {
                    copy = (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
                    copy.NewIdentity();
                }
                else
                {
                    copy = (Object)Activator.CreateInstance(original.GetType(), true);
                    CopyFields(original, copy, new Dictionary<Object, Object> { { original, copy } });
                }
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>();
            GameObject root = CopyHierarchy(srcGo, map);
            root.name = srcGo.name + "(Clone)";
            root.activeSelfValue = false;
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component sc && !(sc is Transform)) CopyFields(sc, (Component)pair.Value, map);
            if (parent != null) { root.transform.SetParentRaw(parent); parent.gameObject.codeChildren = true; }
            if (position.HasValue) root.transform.position = position.Value;
            if (rotation.HasValue) root.transform.rotation = rotation.Value;
            if (parent != null && worldPositionStays && !position.HasValue)
            {
                root.transform.position = srcGo.transform.position;
                root.transform.rotation = srcGo.transform.rotation;
            }
            if (srcGo.activeSelfValue) root.SetActive(true);
            return map[original];
        }

        static GameObject CopyHierarchy(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name) { layer = src.layer, tag = src.tag, fromView = src.fromView };
            go.activeSelfValue = src.activeSelfValue;
            map[src] = go;
            map[src.transform] = go.transform;
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localRotation = src.transform.localRotation;
            go.transform.localScale = src.transform.localScale;
            foreach (Component c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component copy = go.AddComponentSilent(c.GetType());
                map[c] = copy;
            }
            foreach (Transform child in src.transform.children)
            {
                GameObject cc = CopyHierarchy(child.gameObject, map);
                cc.transform.SetParentRaw(go.transform);
            }
            return go;
        }

        /// <summary>Copies the fields that Unity serializes: public or [SerializeField] ones (any field
        /// of a stand-in type, whose state lives in properties), not [NonSerialized], of a kind Unity
        /// keeps. The rest keep the values the new object's constructor gave them.</summary>
        static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
        {
            for (Type t = src.GetType(); t != null && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsNotSerialized || !Serialized(f.FieldType)) continue;
                    if (f.IsPublic || f.IsDefined(typeof(SerializeField), true) || t.Assembly == typeof(EngineHost).Assembly)
                        f.SetValue(dst, Remap(f.GetValue(src), map));
                }
            }
            if (src is Behaviour sb) ((Behaviour)dst).SetEnabledRaw(sb.enabled);
        }

        static bool Serialized(Type t)
        {
            if (t.IsArray) return Serialized(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serialized(t.GetGenericArguments()[0]);
            return t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
                || (t.IsClass && t.IsSerializable && !typeof(Delegate).IsAssignableFrom(t) && !(t.Namespace ?? "").StartsWith("System"));
        }

        /// <summary>A copy of a serialized value: references into the cloned hierarchy point into the
        /// clone, arrays, lists and [Serializable] classes are copied, other objects are shared.</summary>
        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) { Object m; return map.TryGetValue(o, out m) ? m : value; }
            if (value is Array arr)
            {
                Array copy = (Array)arr.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(Remap(item, map));
                return copy;
            }
            // A null [Serializable] class field stays null in the clone. Unity's serializer gives
            // such a field a new instance.
            if (value != null && !(value is string) && value.GetType().IsClass)
            {
                // This keeps the value's runtime type. Unity serializes a plain [Serializable]
                // field as its declared type, so a derived instance comes back as the base type.
                object copy = Activator.CreateInstance(value.GetType(), true);
                CopyFields(value, copy, map);
                return copy;
            }
            return value;
        }
    }
}
