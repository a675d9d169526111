// Stand-in for Unity: UnityEngine.Object (Unity's null, Destroy, Instantiate), ScriptableObject, Sprite, Material, SerializeField.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public class Object
    {
        static int lastId;
        internal readonly int id = ++lastId;
        internal bool destroyed;
        string _name = "";

        public virtual string name { get { return _name; } set { _name = value; } }

        internal static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

        // Unity's null: a destroyed object equals null (two distinct destroyed objects are still not equal).
        public static bool operator ==(Object x, Object y)
        {
            bool xr = ReferenceEquals(x, null), yr = ReferenceEquals(y, null);
            if (xr && yr) return true;
            if (yr) return x.destroyed;
            if (xr) return y.destroyed;
            return ReferenceEquals(x, y);
        }
        public static bool operator !=(Object x, Object y) { return !(x == y); }
        public static implicit operator bool(Object exists) { return !IsNull(exists); }
        public override bool Equals(object other)
        {
            if (other != null && !(other is Object)) return false;
            return this == (Object)other;
        }
        public override int GetHashCode() { return id; }
        /// <summary>
        /// This stub gives the short type name, as in "Cube (GameObject)", where Unity gives the
        /// namespace-qualified one, "Cube (UnityEngine.GameObject)".
        /// </summary>
        public override string ToString() { return IsNull(this) ? "null" : name + " (" + GetType().Name + ")"; }

        // Destroy: the object (a GameObject with its hierarchy, or one component) dies at the end of the frame,
        // or t seconds of game time later (Engine.Step does it).
        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj)) return;
            Engine.ScheduleDestroy(obj, t);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Cloner.Instantiate(original, null, false, Vector3.zero);
        }
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)Cloner.Instantiate(original, parent, false, Vector3.zero);
        }
        /// <summary>
        /// This overload and the next ignore the rotation argument, unlike Unity, which gives the
        /// new object that rotation.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Cloner.Instantiate(original, null, true, position);
        }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            return (T)Cloner.Instantiate(original, parent, true, position);
        }
    }

    public class ScriptableObject : Object
    {
        static readonly Dictionary<string, Type> byName = new Dictionary<string, Type>();

        public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }

        static ScriptableObject CreateInstance(Type type)
        {
            var so = (ScriptableObject)Activator.CreateInstance(type, true);
            // This stub sends only Awake to the new instance, while Unity also calls OnEnable on a
            // newly created ScriptableObject.
            Messages.Send(so, "Awake");
            return so;
        }

        // The class is found by name in the loaded assemblies (e.g. "burn", "freeze").
        public static ScriptableObject CreateInstance(string className)
        {
            Type t;
            if (!byName.TryGetValue(className, out t))
            {
                foreach (var a in AppDomain.CurrentDomain.GetAssemblies())
                {
                    Type[] types;
                    try { types = a.GetTypes(); } catch (System.Reflection.ReflectionTypeLoadException e) { types = e.Types; }
                    foreach (var c in types)
                        if (c != null && c.Name == className && typeof(ScriptableObject).IsAssignableFrom(c) && !c.IsAbstract) { t = c; break; }
                    if (t != null) break;
                }
                if (t != null) byName[className] = t;
            }
            if (t == null) { Debug.LogError("Instance of " + className + " couldn't be created because there is no script with that name."); return null; }
            return CreateInstance(t);
        }
    }

    public class Sprite : Object { }

    // Material: named colours; color is "_Color".
    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        public Material() { }
        public Material(Material source) { name = source.name; foreach (var kv in source.colors) colors[kv.Key] = kv.Value; }
        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public void SetColor(string name, Color value) { colors[name] = value; }
        public Color GetColor(string name) { Color c; return colors.TryGetValue(name, out c) ? c : Color.white; }
    }
}
