// Stand-in for Unity: Camera, Collider, renderers, Canvas, Physics, Screen, Application, PlayerPrefs, Resources, Debug.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Screen
    {
        /// <summary>
        /// Fixed at 1920x1080 in this stub, unlike Unity, where the screen size follows the actual
        /// window or display.
        /// </summary>
        public static int width { get { return 1920; } }
        public static int height { get { return 1080; } }
    }

    // A perspective camera looking along +z from its position, on the 1920x1080 screen; fieldOfView is the vertical
    // angle, as in Unity. A screen point's z is its depth from the camera (a world point's: its z minus the camera's):
    // world = camera + (screen - (960, 540)) * depth * tan(fieldOfView / 2) / 540; world z = camera z + depth.
    public class Camera : Behaviour
    {
        [SerializeField] float m_FieldOfView = 60f;
        public float fieldOfView { get { return m_FieldOfView; } set { m_FieldOfView = value; } }

        // The camera of the first active scene object tagged "MainCamera".
        internal static Camera cached;
        public static Camera main
        {
            get
            {
                if (IsMain(cached)) return cached;
                cached = null;
                foreach (var g in Engine.sceneObjects)
                {
                    var c = g.GetComponent<Camera>();
                    if (IsMain(c)) return cached = c;
                }
                return null;
            }
        }
        static bool IsMain(Camera c) { return c != null && c.tag == "MainCamera" && c.gameObject.activeInHierarchy && !c.gameObject.isAsset; }

        float UnitsPerPixel(float depth) { return depth * (float)Math.Tan(m_FieldOfView * Math.PI / 360) / (Screen.height / 2f); }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            var c = transform.position;
            float u = UnitsPerPixel(position.z);
            return new Vector3(c.x + (position.x - Screen.width / 2f) * u, c.y + (position.y - Screen.height / 2f) * u, c.z + position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var c = transform.position;
            float u = UnitsPerPixel(position.z - c.z);
            return new Vector3((position.x - c.x) / u + Screen.width / 2f, (position.y - c.y) / u + Screen.height / 2f, position.z - c.z);
        }
    }

    // A circle in x,y of the given radius around the transform position (mouse and trigger messages, see Engine);
    // as in Unity, it grows with the transform's scale (and its parents'), by the larger of x and y.
    public class Collider : Component
    {
        public float radius = 0.5f;
        internal float worldRadius
        {
            get
            {
                Vector3 s = transform.worldScale;
                return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y));
            }
        }
    }

    // material: the renderer's own copy, made on first access; sharedMaterial: the shared one.
    public class Renderer : Component
    {
        [SerializeField] Material m_Material;
        bool instanced;
        public Material sharedMaterial { get { return m_Material; } set { m_Material = value; instanced = false; } }
        public Material material
        {
            get
            {
                if (!instanced)
                {
                    m_Material = m_Material == null ? new Material() : new Material(m_Material);
                    instanced = true;
                }
                return m_Material;
            }
            set { m_Material = value; instanced = true; }
        }
    }

    public class MeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        [SerializeField] Color m_Color = Color.white;
        [SerializeField] Sprite m_Sprite;
        public Color color { get { return m_Color; } set { m_Color = value; } }
        public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
    }

    public class TrailRenderer : Renderer
    {
        [SerializeField] Color m_StartColor = Color.white;
        public Color startColor { get { return m_StartColor; } set { m_StartColor = value; } }
    }

    public class Canvas : Behaviour
    {
        [SerializeField] string m_SortingLayerName = "Default";
        public string sortingLayerName { get { return m_SortingLayerName; } set { m_SortingLayerName = value; } }
    }

    public static class Physics
    {
        public static bool autoSyncTransforms { get; set; }
    }

    public static class Application
    {
        const string defaultDataPath = "./Assets";
        static string path = defaultDataPath;
        public static string dataPath { get { return path; } set { path = value; } }
        public static string streamingAssetsPath { get { return path + "/StreamingAssets"; } }
        public static string persistentDataPath { get { return path; } }   // the host's home: saves go beside the data
        /// <summary>
        /// Here Quit only raises a flag for the host's loop, while in Unity it closes a running
        /// built player.
        /// </summary>
        public static void Quit() { Engine.quitRequested = true; }
        internal static void Reset() { path = defaultDataPath; }
    }

    // Kept in dataPath + "/PlayerPrefs.txt" (key=value lines), read lazily, written on each Set.
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string loadedFrom;

        static string file { get { return Application.dataPath + "/PlayerPrefs.txt"; } }

        static Dictionary<string, string> Values()
        {
            if (values != null && loadedFrom == file) return values;
            values = new Dictionary<string, string>();
            loadedFrom = file;
            if (File.Exists(file))
                foreach (var line in File.ReadAllLines(file))
                {
                    int i = line.IndexOf('=');
                    if (i > 0) values[line.Substring(0, i)] = line.Substring(i + 1);
                }
            return values;
        }

        public static int GetInt(string key, int defaultValue)
        {
            string s; int v;
            return Values().TryGetValue(key, out s) && int.TryParse(s, out v) ? v : defaultValue;
        }
        public static void SetInt(string key, int value)
        {
            var d = Values();
            d[key] = value.ToString();
            var lines = new List<string>();
            foreach (var kv in d) lines.Add(kv.Key + "=" + kv.Value);
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(file)));
            File.WriteAllLines(file, lines);
        }
        internal static void Reset() { values = null; loadedFrom = null; }
    }

    // GameObject prefabs (and a component on them) from a registry the host fills; a blank Sprite for any path.
    public static class Resources
    {
        static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        static readonly Dictionary<string, Sprite> sprites = new Dictionary<string, Sprite>();

        public static void Register(string path, GameObject prefab) { prefabs[path] = prefab; }
        internal static void Reset() { prefabs.Clear(); sprites.Clear(); }

        public static Object Load(string path)
        {
            GameObject g;
            return prefabs.TryGetValue(path, out g) && g != null ? g : null;
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            // This stub returns a blank Sprite for any path, cached per path, while Unity returns
            // null when no such asset exists under Resources.
            if (systemTypeInstance == typeof(Sprite))
            {
                Sprite s;
                if (!sprites.TryGetValue(path, out s)) sprites[path] = s = new Sprite { name = path };
                return s;
            }
            var g = Load(path) as GameObject;
            if (g == null) return null;
            if (systemTypeInstance.IsAssignableFrom(typeof(GameObject))) return g;
            if (typeof(Component).IsAssignableFrom(systemTypeInstance)) return g.GetComponent(systemTypeInstance);
            return null;
        }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
    }

    // Debug output goes to standard error (standard output holds what the host shows).
    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }
        /// <summary>
        /// LogError writes the same line as Log here, while Unity's console marks it as an error.
        /// </summary>
        public static void LogError(object message) { Console.Error.WriteLine(message); }
    }
}
