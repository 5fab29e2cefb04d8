// Stand-in for UnityEngine's rendering side: Camera (with real point projection), Renderer,
// MeshRenderer, SkinnedMeshRenderer, Material, Shader, Texture, Cubemap, Font, Light, RenderSettings,
// TextMesh, Screen, Rect and Gizmos. Nothing is drawn: these hold the values the scripts set.
using System;
using System.Collections.Generic;
using UnityEngine.Rendering;

namespace UnityEngine
{
    public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }
    public enum FontStyle { Normal = 0, Bold = 1, Italic = 2, BoldAndItalic = 3 }

    /// <summary>The phone's screen: a fixed landscape size.</summary>
    public static class Screen
    {
        /// <summary>
        /// Unity reports the real window size, and scripts cannot set it. Here it starts at 1280 by
        /// 720 and any code may change it.
        /// </summary>
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 720;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public float nearClipPlane = 0.3f;
        public float farClipPlane = 1000f;
        public bool orthographic;
        public float orthographicSize = 5f;
        public CameraClearFlags clearFlags = CameraClearFlags.Skybox;

        /// <summary>The first enabled camera tagged MainCamera, as Unity finds it.</summary>
        public static Camera main
        {
            get
            {
                foreach (Object o in EngineHost.AllObjectsOfType(typeof(Camera)))
                    if (((Camera)o).enabled && ((Camera)o).CompareTag("MainCamera")) return (Camera)o;
                return null;
            }
        }
        /// <summary>
        /// In Unity each camera has its own settable aspect. Here every camera takes the screen's
        /// width over height.
        /// </summary>
        static float aspect { get { return (float)Screen.width / Screen.height; } }

        // Half the view's height and width at one unit of depth (perspective) or in world units (orthographic).
        float HalfHeight { get { return orthographic ? orthographicSize : Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); } }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = WorldToViewportPoint(position);
            return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return ViewportToWorldPoint(new Vector3(position.x / Screen.width, position.y / Screen.height, position.z));
        }
        Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float h = HalfHeight, scale = orthographic || local.z == 0f ? 1f : local.z;
            return new Vector3(0.5f + local.x / scale / (h * aspect) * 0.5f, 0.5f + local.y / scale / h * 0.5f, local.z);
        }
        Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float h = HalfHeight, scale = orthographic ? 1f : position.z;
            var local = new Vector3((position.x - 0.5f) * 2f * h * aspect * scale, (position.y - 0.5f) * 2f * h * scale, position.z);
            return transform.position + transform.rotation * local;
        }

        /// <summary>The six planes that bound the view, their normals pointing inwards.</summary>
        internal Plane[] FrustumPlanes()
        {
            Transform t = transform;
            Vector3 p = t.position, f = t.forward, u = t.up, r = t.right;
            float h = HalfHeight, w = h * aspect;
            var planes = new Plane[6];
            if (orthographic)
            {
                planes[0] = new Plane(r, p - r * w);
                planes[1] = new Plane(-r, p + r * w);
                planes[2] = new Plane(u, p - u * h);
                planes[3] = new Plane(-u, p + u * h);
            }
            else
            {
                Vector3[] corners = { f - r * w - u * h, f - r * w + u * h, f + r * w + u * h, f + r * w - u * h };
                for (int i = 0; i < 4; i++)
                {
                    Vector3 n = Vector3.Cross(corners[i], corners[(i + 1) % 4]).normalized;
                    if (Vector3.Dot(n, f) < 0f) n = -n;
                    planes[i] = new Plane(n, p);
                }
            }
            planes[4] = new Plane(f, p + f * nearClipPlane);
            planes[5] = new Plane(-f, p + f * farClipPlane);
            return planes;
        }
    }

    public class Renderer : Behaviour
    {
        Material shared, own;

        /// <summary>The material the art shares; blank art has a blank one.</summary>
        public Material sharedMaterial
        {
            // Unity returns null when no material is assigned. This stub makes a shader-less one
            // instead.
            get { return shared ?? (shared = new Material((Shader)null) { name = "Default-Material" }); }
            set { shared = value; }
        }
        /// <summary>This renderer's own material, copied from the shared one on first use.</summary>
        public Material material
        {
            // Unity names the copy with an " (Instance)" suffix. This copy keeps the shared
            // material's name.
            get { return own ?? (own = new Material(sharedMaterial)); }
            set { own = value; }
        }
        public ShadowCastingMode shadowCastingMode { get; set; } = ShadowCastingMode.On;
        public bool receiveShadows { get; set; } = true;
        /// <summary>A unit box around the object, as blank art has no mesh of its own.</summary>
        public Bounds bounds { get { return Bounds.OfBox(transform, Vector3.zero, Vector3.one); } }
    }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }

    public class Material : Object
    {
        readonly Dictionary<string, object> properties = new Dictionary<string, object>();
        readonly HashSet<string> keywords = new HashSet<string>();

        readonly Shader shader;

        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source)
        {
            shader = source.shader;
            renderQueue = source.renderQueue;
            name = source.name;
            foreach (KeyValuePair<string, object> p in source.properties) properties[p.Key] = p.Value;
            keywords.UnionWith(source.keywords);
        }

        public int renderQueue { get; set; } = 2000;
        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }

        T Get<T>(string name) { object v; return properties.TryGetValue(name, out v) && v is T ? (T)v : default(T); }
        public void SetColor(string name, Color value) { properties[name] = value; }
        Color GetColor(string name) { return Get<Color>(name); }
        public void SetFloat(string name, float value) { properties[name] = value; }
        public float GetFloat(string name) { return Get<float>(name); }
        public void SetVector(string name, Vector4 value) { properties[name] = value; }
        public void SetTexture(string name, Texture value) { properties[name] = value; }
        Texture GetTexture(string name) { return Get<Texture>(name); }
        public void SetTextureOffset(string name, Vector2 value) { properties[name + "_ST"] = value; }
        public void EnableKeyword(string keyword) { keywords.Add(keyword); }
    }

    public class Shader : Object
    {
        static readonly Dictionary<string, object> globals = new Dictionary<string, object>();

        /// <summary>A shader by name; every name exists, as the shaders are art the stand-in does not draw.</summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
        public static void SetGlobalFloat(string name, float value) { globals[name] = value; }
        public static void SetGlobalTexture(string name, Texture value) { globals[name] = value; }
        public static void WarmupAllShaders() { }
    }

    public class Texture : Object
    {
        public virtual int width { get; set; } = 64;
        public virtual int height { get; set; } = 64;
    }
    public class Cubemap : Texture { }

    public class Font : Object
    {
        public void RequestCharactersInTexture(string characters) { }
    }

    public class Light : Behaviour
    {
        public int cullingMask = -1;
    }

    public static class RenderSettings
    {
        public static Color ambientLight { get; set; }
        public static float ambientIntensity { get; set; } = 1f;
    }

    public class TextMesh : Component
    {
        public string text { get; set; }
        public Color color { get; set; } = Color.white;
        public int fontSize { get; set; }
        public FontStyle fontStyle { get; set; }
        public float characterSize { get; set; } = 1f;
    }

    [Serializable]
    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    /// <summary>Editor drawing: nothing to draw in the player.</summary>
    public static class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawCube(Vector3 center, Vector3 size) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }
}

namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode { Off = 0, On = 1, TwoSided = 2, ShadowsOnly = 3 }
}
