// Stand-in for NGUI's event side: UICamera (the UI cameras, the touch being handled, the layers
// that take events), UIEventListener (delegates fed by the OnClick/OnPress/OnDrag messages that
// UICamera sends), NGUITools.AddChild and BetterList's buffer pool. Touches come from the Player.
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class UICamera : MonoBehaviour
{
    public class MouseOrTouch
    {
        public Vector2 pos;
        public GameObject current;
        public GameObject pressed;
        public bool dragStarted;
        public bool dragged;
    }

    static readonly List<UICamera> list = new List<UICamera>();

    public static MouseOrTouch currentTouch;
    public static Camera currentCamera;

    /// <summary>The layers whose objects take events.</summary>
    public LayerMask eventReceiverMask = -1;

    public Camera cachedCamera { get { return GetComponent<Camera>(); } }

    /// <summary>The UI camera that handles events: the first one enabled.</summary>
    public static UICamera eventHandler { get { return list.Count > 0 ? list[0] : null; } }
    public static Camera mainCamera { get { UICamera cam = eventHandler; return cam != null ? cam.cachedCamera : null; } }

    void OnEnable() { list.Add(this); }
    void OnDisable() { list.Remove(this); }
}

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);
    public delegate void VectorDelegate(GameObject go, Vector2 delta);

    public VoidDelegate onClick;
    public BoolDelegate onPress;
    public VectorDelegate onDrag;

    void OnClick() { if (onClick != null) onClick(gameObject); }
    void OnPress(bool isPressed) { if (onPress != null) onPress(gameObject, isPressed); }
    void OnDrag(Vector2 delta) { if (onDrag != null) onDrag(gameObject, delta); }

    /// <summary>The object's listener, added if it has none.</summary>
    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        return listener != null ? listener : go.AddComponent<UIEventListener>();
    }
}

public static class NGUITools
{
    /// <summary>Clones the template under the parent, at its origin with the parent's layer.</summary>
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        if (parent == null) return Object.Instantiate(prefab);
        GameObject go = Object.Instantiate(prefab, parent.transform, false);
        if (go != null)
        {
            Transform t = go.transform;
            t.localPosition = Vector3.zero;
            t.localRotation = Quaternion.identity;
            t.localScale = Vector3.one;
            go.layer = parent.layer;
        }
        return go;
    }

    /// <summary>Takes the object out of its parent at once, so grids no longer count it, and destroys it.</summary>
    public static void Destroy(Object obj)
    {
        GameObject go = obj as GameObject;
        if (go != null) go.transform.parent = null;
        Object.Destroy(obj);
    }
}

/// <summary>NGUI's list type; the game only fills its shared pool of buffers.</summary>
public class BetterList<T>
{
    public class Pool
    {
        readonly Dictionary<int, Stack<T[]>> buffers = new Dictionary<int, Stack<T[]>>();

        /// <summary>Allocates count buffers of the given size ahead of use.</summary>
        public void PreAlloc(int size, int count)
        {
            Stack<T[]> stack;
            if (!buffers.TryGetValue(size, out stack)) buffers[size] = stack = new Stack<T[]>();
            for (int i = 0; i < count; i++) stack.Push(new T[size]);
        }
    }

    public static readonly Pool pool = new Pool();
}
