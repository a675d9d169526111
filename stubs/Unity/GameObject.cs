// Stand-in for Unity: GameObject, Component, Behaviour, MonoBehaviour, Transform, RectTransform.
// Notes: new GameObject(name, types) adds the types at once (Awake runs then if the object is active in the scene):
// to defer Awake, create the object, deactivate or parent it under a prefab, then AddComponent.
// GetComponent(s)InChildren/InParent without includeInactive look only at objects active in hierarchy (as Unity).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum Space { Self = 1 }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool prefabRoot;
        bool _active = true;
        Transform _transform;
        public string tag = "Untagged";

        public GameObject(string name) : this(name, null, true) { }
        public GameObject(string name, params Type[] components) : this(name, components, true) { }

        internal GameObject(string name, Type[] types, bool register, Type transformType = null)
        {
            this.name = name;
            if (transformType == null)
            {
                transformType = typeof(Transform);
                if (types != null) foreach (var t in types) if (t == typeof(RectTransform)) transformType = t;
            }
            _transform = (Transform)Activator.CreateInstance(transformType, true);
            _transform.go = this;
            this.components.Add(_transform);
            Engine.Register(this);
            if (types != null)
                foreach (var t in types)
                    if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
        }

        public Transform transform { get { return _transform; } }
        public GameObject gameObject { get { return this; } }

        // An asset: under a prefab made by Engine.CreatePrefab (gets no messages, not found by Find).
        internal bool isAsset
        {
            get
            {
                var t = _transform;
                while (t.parent != null) t = t.parent;
                return t.go.prefabRoot;
            }
        }

        public bool activeSelf { get { return _active; } }
        public bool activeInHierarchy
        {
            get { return _active && (_transform.parent == null || _transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (_active == value) return;
            _active = value;
            if (value) Engine.AwakeTree(this); else Engine.StopInactiveCoroutines();
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type)) return AddTransform(type);
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            Serial.ApplyDefaults(c);
            components.Add(c);
            if (!destroyed && activeInHierarchy && !isAsset) Engine.AwakeComponent(c);
            return c;
        }

        // As Unity: adding a RectTransform replaces the plain Transform (parent, children and local values kept).
        Component AddTransform(Type type)
        {
            if (type.IsInstanceOfType(_transform) || !typeof(Transform).IsAssignableFrom(type) || !_transform.GetType().IsAssignableFrom(type)) return _transform;
            var old = _transform;
            var t = (Transform)Activator.CreateInstance(type, true);
            t.go = this;
            t.localPosition = old.localPosition;
            t.localScale = old.localScale;
            t._parent = old._parent;
            if (t._parent != null) t._parent.children[t._parent.children.IndexOf(old)] = t;
            foreach (var c in old.children) { c._parent = t; t.children.Add(c); }
            old.children.Clear();
            old._parent = null;
            old.destroyed = true;
            components[components.IndexOf(old)] = t;
            _transform = t;
            return t;
        }

        public T GetComponent<T>()
        {
            foreach (var c in components) if (!c.destroyed && c is T) return (T)(object)c;
            return default(T);
        }
        public Component GetComponent(Type type)
        {
            foreach (var c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }
        public bool TryGetComponent<T>(out T component) { component = GetComponent<T>(); return component != null; }
        public T[] GetComponents<T>()
        {
            var l = new List<T>();
            foreach (var c in components) if (!c.destroyed && c is T) l.Add((T)(object)c);
            return l.ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            var a = GetComponentsInChildren<T>(false);
            return a.Length > 0 ? a[0] : default(T);
        }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var l = new List<T>();
            Collect(this, includeInactive, l);
            return l.ToArray();
        }
        static void Collect<T>(GameObject g, bool includeInactive, List<T> l)
        {
            if (!includeInactive && !g.activeInHierarchy) return;
            foreach (var c in g.components) if (!c.destroyed && c is T) l.Add((T)(object)c);
            foreach (var ch in g.transform.children.ToArray()) Collect(ch.gameObject, includeInactive, l);
        }
        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent)
            {
                if (!t.gameObject.activeInHierarchy) continue;
                var c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default(T);
        }

        // Finds an active scene object by name, or by path "a/b" (a leading '/' means from a root).
        public static GameObject Find(string name)
        {
            var parts = name.Split('/');
            bool rooted = name.StartsWith("/");
            foreach (var g in Engine.sceneObjects)
            {
                if (!g.activeInHierarchy || g.name != parts[parts.Length - 1]) continue;
                var t = g.transform;
                bool ok = true;
                for (int i = parts.Length - 2; i >= (rooted ? 1 : 0); i--)
                {
                    t = t.parent;
                    if (t == null || t.name != parts[i]) { ok = false; break; }
                }
                if (ok && rooted && t.parent != null) ok = false;
                if (ok) return g;
            }
            return null;
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go == null ? null : go.transform; } }
        public override string name { get { return go == null ? base.name : go.name; } set { if (go == null) base.name = value; else go.name = value; } }
        public string tag { get { return go.tag; } set { go.tag = value; } }
        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public bool TryGetComponent<T>(out T component) { return go.TryGetComponent(out component); }
        public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }
        public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return go.GetComponentsInChildren<T>(includeInactive); }
    }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        // Runs the routine to its first yield at once; Engine.Step resumes it (see Engine).
        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
        public void StopCoroutine(Coroutine routine) { Engine.StopCoroutine(routine); }
        public static void print(object message) { Debug.Log(message); }
    }

    // Transform: position is world space, localPosition is relative to the parent (rotation and scale ignored).
    public class Transform : Component
    {
        internal Transform _parent;
        internal readonly List<Transform> children = new List<Transform>();
        [SerializeField] Vector3 m_LocalPosition;
        [SerializeField] Vector3 m_LocalScale = Vector3.one;

        public Vector3 localPosition { get { return m_LocalPosition; } set { m_LocalPosition = value; } }
        public Vector3 position
        {
            get { return _parent == null ? m_LocalPosition : _parent.position + m_LocalPosition; }
            set { m_LocalPosition = _parent == null ? value : value - _parent.position; }
        }
        public Vector3 localScale { get { return m_LocalScale; } set { m_LocalScale = value; } }
        internal Vector3 worldScale
        {
            get
            {
                Vector3 s = _parent == null ? Vector3.one : _parent.worldScale;
                return new Vector3(s.x * m_LocalScale.x, s.y * m_LocalScale.y, s.z * m_LocalScale.z);
            }
        }
        /// <summary>
        /// Up and right always give the fixed world axes in this stub, whatever the transform's
        /// rotation, unlike Unity, where they follow the object's rotation.
        /// </summary>
        public Vector3 up { get { return Vector3.up; } }
        public Vector3 right { get { return Vector3.right; } }

        public Transform parent { get { return _parent; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public Transform root { get { var t = this; while (t._parent != null) t = t._parent; return t; } }

        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == _parent) return;
            bool wasActive = go.activeInHierarchy;
            var world = position;
            Vector3 scale = worldScale, into = p == null ? Vector3.one : p.worldScale;
            if (_parent != null) _parent.children.Remove(this);
            _parent = p;
            if (p != null) p.children.Add(this);
            if (worldPositionStays)   // as Unity: it keeps its world position and scale
            {
                position = world;
                localScale = new Vector3(scale.x / into.x, scale.y / into.y, scale.z / into.z);
            }
            bool nowActive = go.activeInHierarchy;
            if (nowActive && !wasActive) Engine.AwakeTree(go);
            else if (wasActive && !nowActive) Engine.StopInactiveCoroutines();
        }

        public void Translate(Vector3 translation) { position += translation; }
        /// <summary>
        /// The Space argument is ignored in this stub, so the move is always along world axes,
        /// unlike Unity, where Space.Self, the default, moves along the object's own rotated axes.
        /// </summary>
        public void Translate(Vector3 translation, Space relativeTo) { position += translation; }
        public void Translate(float x, float y, float z) { position += new Vector3(x, y, z); }

        // Finds a child by name or path "a/b", inactive ones too.
        public Transform Find(string n)
        {
            var t = this;
            foreach (var part in n.Split('/'))
            {
                Transform found = null;
                foreach (var c in t.children) if (c.name == part) { found = c; break; }
                if (found == null) return null;
                t = found;
            }
            return t;
        }
    }

    public class RectTransform : Transform
    {
        [SerializeField] Vector2 m_SizeDelta = new Vector2(100, 100);
        public Vector2 sizeDelta { get { return m_SizeDelta; } set { m_SizeDelta = value; } }
        /// <summary>
        /// This rect has x and y at zero, with width and height taken straight from sizeDelta,
        /// unlike Unity, where x and y come from the pivot and the size also depends on the
        /// anchors.
        /// </summary>
        public Rect rect { get { return new Rect { width = m_SizeDelta.x, height = m_SizeDelta.y }; } }
    }
}
