// Stand-in for UnityEngine.GameObject: a named, layered, tagged object holding components, its
// Transform first. Active state follows the parent chain; messages go through EngineHost.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfValue = true;
        internal bool dontDestroyOnLoad;
        /// <summary>Part of a loaded view: what it does not list is filled in with blanks.</summary>
        internal bool fromView;
        /// <summary>Has children that the code put under it (Instantiate, SetParent): a Find of one
        /// that is not there answers null, as the engine does.</summary>
        internal bool codeChildren;
        /// <summary>A loaded asset (a prefab), outside every scene: never active, it only serves Instantiate.</summary>
        internal bool asset;
        Transform transformValue;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, new Type[0]) { }
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transformValue = new Transform();
            transformValue.Attach(this);
            this.components.Add(transformValue);
            EngineHost.Register(this);
            foreach (Type t in components) AddComponent(t);
        }

        public Transform transform { get { return transformValue; } }
        public GameObject gameObject { get { return this; } }
        public int layer { get; set; }
        public string tag { get; set; } = "Untagged";
        public bool isStatic { get; set; }
        public bool activeSelf { get { return activeSelfValue; } }
        public bool activeInHierarchy
        {
            get
            {
                if (destroyed || asset || !activeSelfValue) return false;
                Transform p = transformValue.parent;
                return p == null || p.gameObject.activeInHierarchy;
            }
        }
        public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

        public void SetActive(bool value)
        {
            if (destroyed || activeSelfValue == value) return;
            bool wasActive = activeInHierarchy;
            activeSelfValue = value;
            bool isActive = activeInHierarchy;
            if (wasActive != isActive) EngineHost.ActiveChanged(this, isActive);
        }
        /// <summary>
        /// A tag that is not defined simply compares unequal here. Unity logs an error for it.
        /// </summary>
        public bool CompareTag(string t) { return tag == t; }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            if (type == typeof(Transform)) return transformValue;
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (Type need in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
                    if (need != null && !need.IsAbstract && GetComponent(need) == null) AddComponent(need);
            }
            Component c = (Component)Activator.CreateInstance(type, true);
            c.Attach(this);
            components.Add(c);
            EngineHost.ComponentAdded(c, true);
            return c;
        }

        /// <summary>Adds a component with no messages sent; EngineHost wakes it later.</summary>
        internal Component AddComponentSilent(Type type)
        {
            if (type == typeof(Transform)) return transformValue;
            Component c = (Component)Activator.CreateInstance(type, true);
            c.Attach(this);
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            // Unlike Unity, a miss inside a loaded view can add a blank component rather than
            // answer null.
            return EngineHost.MissingComponent(this, type);
        }
        public Component GetComponent(string type)
        {
            foreach (Component c in components)
                if (!c.destroyed && c.GetType().Name == type) return c;
            return null;
        }
        public T[] GetComponents<T>() { return ComponentsOf<T>(false, true).ToArray(); }
        public Component[] GetComponents(Type type)
        {
            var list = new List<Component>();
            foreach (Component c in components) if (!c.destroyed && type.IsInstanceOfType(c)) list.Add(c);
            return list.ToArray();
        }
        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive)
        {
            foreach (T c in ComponentsOf<T>(true, includeInactive)) return c;
            return default(T);
        }
        public Component GetComponentInChildren(Type type)
        {
            foreach (Component c in ComponentsOf<Component>(true, false)) if (type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return ComponentsOf<T>(true, includeInactive).ToArray(); }
        public void GetComponentsInChildren<T>(bool includeInactive, List<T> result)
        {
            result.Clear();
            result.AddRange(ComponentsOf<T>(true, includeInactive));
        }
        public T GetComponentInParent<T>()
        {
            for (Transform t = transformValue; t != null; t = t.parent)
            {
                if (!t.gameObject.activeInHierarchy) continue;
                foreach (Component c in t.gameObject.components) if (!c.destroyed && c is T) return (T)(object)c;
            }
            return default(T);
        }
        public T[] GetComponentsInParent<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            for (Transform t = transformValue; t != null; t = t.parent)
            {
                if (!includeInactive && !t.gameObject.activeInHierarchy) continue;
                foreach (Component c in t.gameObject.components) if (!c.destroyed && c is T) list.Add((T)(object)c);
            }
            return list.ToArray();
        }

        internal List<T> ComponentsOf<T>(bool recursive, bool includeInactive)
        {
            var list = new List<T>();
            Collect(this, list, recursive, includeInactive);
            return list;
        }
        static void Collect<T>(GameObject go, List<T> list, bool recursive, bool includeInactive)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            foreach (Component c in go.components) if (!c.destroyed && c is T) list.Add((T)(object)c);
            if (!recursive) return;
            foreach (Transform child in go.transformValue.children) Collect(child.gameObject, list, true, includeInactive);
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            // The object's active state is not checked. Unity sends no messages to an inactive
            // object.
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour mb && !c.destroyed && EngineHost.Send(mb, methodName, value)) received = true;
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
        public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void BroadcastMessage(string methodName, object parameter) { BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver); }
        public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }
        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
        {
            // The options are ignored, so nothing is logged when no script receives the message.
            // Unity logs an error for RequireReceiver.
            foreach (MonoBehaviour mb in ComponentsOf<MonoBehaviour>(true, false)) EngineHost.Send(mb, methodName, parameter);
        }

        public static GameObject Find(string name)
        {
            foreach (GameObject go in EngineHost.Roots())
            {
                if (!go.activeInHierarchy) continue;
                if (name.Contains("/"))
                {
                    string path = name.TrimStart('/');
                    int slash = path.IndexOf('/');
                    if (slash > 0 && go.name == path.Substring(0, slash))
                    {
                        Transform t = go.transform.Find(path.Substring(slash + 1));
                        if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                        // As the engine does, the path may go on through a later active child of that name.
                        t = FindActivePath(go.transform, path.Substring(slash + 1).Split('/'), 0);
                        if (t != null) return t.gameObject;
                    }
                    else if (slash < 0 && go.name == path) return go;
                    continue;
                }
                GameObject found = FindActive(go, name);
                if (found != null) return found;
            }
            return null;
        }
        static Transform FindActivePath(Transform from, string[] names, int index)
        {
            if (index == names.Length) return from;
            foreach (Transform child in from.children)
            {
                if (child.name != names[index] || !child.gameObject.activeInHierarchy) continue;
                Transform t = FindActivePath(child, names, index + 1);
                if (t != null) return t;
            }
            return null;
        }
        static GameObject FindActive(GameObject go, string name)
        {
            if (!go.activeInHierarchy) return null;
            if (go.name == name) return go;
            foreach (Transform child in go.transform.children)
            {
                GameObject found = FindActive(child.gameObject, name);
                if (found != null) return found;
            }
            return null;
        }
        public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
        public static GameObject FindGameObjectWithTag(string tag)
        {
            // A tag that is not defined gives null in this stub, unlike Unity, which throws.
            foreach (GameObject go in EngineHost.AllGameObjects()) if (go.activeInHierarchy && go.tag == tag) return go;
            return null;
        }
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            var list = new List<GameObject>();
            foreach (GameObject go in EngineHost.AllGameObjects()) if (go.activeInHierarchy && go.tag == tag) list.Add(go);
            return list.ToArray();
        }

        internal override void DestroyNow()
        {
            if (destroyed) return;
            foreach (Transform child in transformValue.children.ToArray()) child.gameObject.DestroyNow();
            bool wasActive = activeInHierarchy;
            foreach (Component c in components.ToArray()) EngineHost.ComponentDestroyed(c, wasActive);
            transformValue.SetParentRaw(null);
            base.DestroyNow();
            EngineHost.Unregister(this);
        }
    }

    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }
}
