// Stand-in for Unity: Unity's serialisation rules as used by AddComponent defaults, Instantiate and JsonUtility.
// A serialised field is public or [SerializeField], not static, const, readonly or [NonSerialized], of a type Unity
// serialises: primitives, string, enum, the UnityEngine structs (Vector2/3, Color, Quaternion, Rect...), UnityEngine.Object
// references, arrays and List<T> of those, and [Serializable] classes/structs of the game (copied deep).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    internal static class Serial
    {
        /// <summary>
        /// Nested [Serializable] values stop at this depth in this stub: deeper ones are left null
        /// or get no defaults. Unity's serialiser allows 10 levels.
        /// </summary>
        const int maxDepth = 7;
        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

        internal static bool IsObject(Type t) { return typeof(Object).IsAssignableFrom(t); }

        static bool IsPlain(Type t)
        {
            return t.IsPrimitive || t.IsEnum || t == typeof(string)
                || (t.IsValueType && t.Assembly == typeof(Object).Assembly);
        }

        internal static bool IsSerializableClass(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t.IsInterface || t.IsAbstract || t.IsArray || IsObject(t) || t.IsPointer) return false;
            if (typeof(Delegate).IsAssignableFrom(t) || t.ContainsGenericParameters) return false;
            if (t.Assembly == typeof(object).Assembly || (t.Namespace != null && t.Namespace.StartsWith("System"))) return false;
            if (t.Assembly == typeof(Object).Assembly) return false;
            return t.IsDefined(typeof(SerializableAttribute), false);
        }

        static bool IsElement(Type t) { return IsPlain(t) || IsObject(t) || IsSerializableClass(t); }

        internal static Type ListElement(Type t)
        {
            return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;
        }

        internal static bool IsSerializable(Type t)
        {
            if (IsElement(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && IsElement(t.GetElementType());
            var e = ListElement(t);
            return e != null && IsElement(e);
        }

        // The serialised fields of a type, base classes first (the stand-in components keep their state in such fields).
        internal static FieldInfo[] Fields(Type type)
        {
            FieldInfo[] r;
            if (fieldCache.TryGetValue(type, out r)) return r;
            var l = new List<FieldInfo>();
            var chain = new List<Type>();
            for (var t = type; t != null && t != typeof(object) && t != typeof(Object); t = t.BaseType) chain.Insert(0, t);
            foreach (var t in chain)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
                    if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
                    if (!IsSerializable(f.FieldType)) continue;
                    l.Add(f);
                }
            r = l.ToArray();
            fieldCache[type] = r;
            return r;
        }

        internal static object New(Type t)
        {
            if (t.IsValueType) return Activator.CreateInstance(t);
            if (t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
                return Activator.CreateInstance(t, true);
            return RuntimeHelpers.GetUninitializedObject(t);
        }

        // Unity's serialised defaults: null strings, arrays, lists and [Serializable] class fields become empty values.
        internal static void ApplyDefaults(object o) { ApplyDefaults(o, 0); }
        static void ApplyDefaults(object o, int depth)
        {
            foreach (var f in Fields(o.GetType()))
            {
                var v = f.GetValue(o);
                var t = f.FieldType;
                if (v == null && !IsObject(t)) { v = Empty(t, depth); if (v != null) f.SetValue(o, v); }
                if (v != null && IsSerializableClass(t) && depth < maxDepth)
                {
                    ApplyDefaults(v, depth + 1);
                    if (t.IsValueType) f.SetValue(o, v);
                }
            }
        }

        static object Empty(Type t, int depth)
        {
            if (t == typeof(string)) return "";
            if (t.IsArray) return Array.CreateInstance(t.GetElementType(), 0);
            if (ListElement(t) != null) return Activator.CreateInstance(t);
            if (IsSerializableClass(t) && depth < maxDepth) return New(t);
            return null;
        }

        // Copies the serialised fields of src into dst, pointing references found in map at their clones.
        internal static void CopyFields(object src, object dst, Dictionary<Object, Object> map) { CopyFields(src, dst, map, 0); }
        static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth)
        {
            foreach (var f in Fields(src.GetType()))
                f.SetValue(dst, Copy(f.GetValue(src), f.FieldType, map, depth));
        }

        static object Copy(object v, Type t, Dictionary<Object, Object> map, int depth)
        {
            if (IsPlain(t)) return v == null && t == typeof(string) ? "" : v;
            if (IsObject(t))
            {
                Object o = v as Object, c;
                if (!ReferenceEquals(o, null) && map != null && map.TryGetValue(o, out c)) return c;
                return v;
            }
            if (t.IsArray)
            {
                var e = t.GetElementType();
                var a = v as Array;
                var r = Array.CreateInstance(e, a == null ? 0 : a.Length);
                for (int i = 0; a != null && i < a.Length; i++) r.SetValue(Copy(a.GetValue(i), e, map, depth), i);
                return r;
            }
            var le = ListElement(t);
            if (le != null)
            {
                var r = (IList)Activator.CreateInstance(t);
                if (v != null) foreach (var x in (IList)v) r.Add(Copy(x, le, map, depth));
                return r;
            }
            if (depth >= maxDepth) return null;
            var n = New(t);
            if (v != null) CopyFields(v, n, map, depth + 1); else ApplyDefaults(n, depth + 1);
            return n;
        }
    }

    internal static class Cloner
    {
        internal static Object Instantiate(Object original, Transform parent, bool hasPosition, Vector3 position)
        {
            if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            var go = original as GameObject;
            var comp = original as Component;
            if (go == null && comp == null)
            {
                var copy = (Object)Activator.CreateInstance(original.GetType(), true);
                Serial.CopyFields(original, copy, null);
                copy.name = original.name + "(Clone)";
                if (copy is ScriptableObject) Messages.Send(copy, "Awake");
                return copy;
            }
            var src = go ?? comp.gameObject;
            var map = new Dictionary<Object, Object>();
            var pairs = new List<KeyValuePair<Component, Component>>();
            var root = CloneTree(src, map, pairs);
            foreach (var p in pairs) Serial.CopyFields(p.Key, p.Value, map);
            root.name = src.name + "(Clone)";
            if (parent != null)
            {
                root.transform._parent = parent;
                parent.children.Add(root.transform);
            }
            if (hasPosition) root.transform.position = position;
            else if (parent == null) root.transform.localPosition = src.transform.position;
            Engine.AwakeTree(root);
            return go != null ? root : map[comp];
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            var g = new GameObject(src.name, null, true, src.transform.GetType());
            g.tag = src.tag;
            if (!src.activeSelf) g.SetActive(false);
            map[src] = g;
            map[src.transform] = g.transform;
            pairs.Add(new KeyValuePair<Component, Component>(src.transform, g.transform));
            foreach (var c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.go = g;
                g.components.Add(n);
                map[c] = n;
                pairs.Add(new KeyValuePair<Component, Component>(c, n));
            }
            foreach (var ch in src.transform.children.ToArray())
            {
                var cg = CloneTree(ch.gameObject, map, pairs);
                cg.transform._parent = g.transform;
                g.transform.children.Add(cg.transform);
            }
            return g;
        }
    }

    // JsonUtility with Unity's field rules: public and [SerializeField] fields of [Serializable] classes, arrays and List<T>;
    // no properties or dictionaries; UnityEngine.Object references are written as null and not read; enums as numbers.
    // ToJson writes null strings as "", null lists/arrays as [] and null [Serializable] objects with their defaults;
    // FromJson leaves fields absent from the text as the constructor made them (none run without a parameterless one).
    public static class JsonUtility
    {
        public static string ToJson(object obj)
        {
            if (obj == null) return "";
            var sb = new StringBuilder();
            WriteObject(sb, obj, obj.GetType());
            return sb.ToString();
        }

        static IEnumerable<FieldInfo> JsonFields(Type t)
        {
            foreach (var f in Serial.Fields(t))
                if (f.DeclaringType.Assembly != typeof(Object).Assembly) yield return f;
        }

        static void Quote(StringBuilder sb, string s)
        {
            sb.Append('"');
            foreach (var ch in s)
            {
                if (ch == '"' || ch == '\\') sb.Append('\\').Append(ch);
                else if (ch == '\n') sb.Append("\\n");
                else if (ch == '\r') sb.Append("\\r");
                else if (ch == '\t') sb.Append("\\t");
                else if (ch < ' ') sb.Append("\\u").Append(((int)ch).ToString("x4"));
                else sb.Append(ch);
            }
            sb.Append('"');
        }

        static void WriteObject(StringBuilder sb, object o, Type t)
        {
            if (o == null) o = Serial.New(t);
            sb.Append('{');
            bool first = true;
            foreach (var f in JsonFields(o.GetType()))
            {
                if (!first) sb.Append(',');
                first = false;
                Quote(sb, f.Name);
                sb.Append(':');
                WriteValue(sb, f.GetValue(o), f.FieldType);
            }
            sb.Append('}');
        }

        static void WriteValue(StringBuilder sb, object v, Type t)
        {
            // This stub writes a UnityEngine.Object reference as null, while Unity's JsonUtility
            // writes it as {"instanceID":n}.
            if (Serial.IsObject(t)) { sb.Append("null"); return; }
            if (t == typeof(string)) { Quote(sb, (string)v ?? ""); return; }
            if (t == typeof(bool)) { sb.Append((bool)v ? "true" : "false"); return; }
            if (t.IsEnum) { sb.Append(Convert.ToInt64(v).ToString(CultureInfo.InvariantCulture)); return; }
            if (t == typeof(float) || t == typeof(double))
            {
                string s = t == typeof(float) ? ((float)v).ToString("R", CultureInfo.InvariantCulture) : ((double)v).ToString("R", CultureInfo.InvariantCulture);
                if (s.IndexOf('.') < 0 && s.IndexOf('E') < 0 && s.IndexOf('N') < 0 && s.IndexOf('I') < 0) s += ".0";
                sb.Append(s);
                return;
            }
            if (t.IsPrimitive) { sb.Append(Convert.ToString(v, CultureInfo.InvariantCulture)); return; }
            var e = t.IsArray ? t.GetElementType() : Serial.ListElement(t);
            if (e != null)
            {
                sb.Append('[');
                int i = 0;
                if (v != null)
                    foreach (var x in (IEnumerable)v)
                    {
                        if (i++ > 0) sb.Append(',');
                        WriteValue(sb, x, e);
                    }
                sb.Append(']');
                return;
            }
            if (t.IsValueType && t.Assembly == typeof(Object).Assembly)
            {
                sb.Append('{');
                bool first = true;
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public))
                {
                    if (!first) sb.Append(',');
                    first = false;
                    sb.Append('"').Append(f.Name).Append("\":");
                    WriteValue(sb, f.GetValue(v), f.FieldType);
                }
                sb.Append('}');
                return;
            }
            WriteObject(sb, v, t);
        }

        public static T FromJson<T>(string json)
        {
            if (string.IsNullOrEmpty(json)) return default(T);
            var opts = new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip };
            // Malformed text makes JsonDocument.Parse throw a JsonException here, while Unity's
            // FromJson throws an ArgumentException for a JSON parse error.
            using (var doc = JsonDocument.Parse(json, opts))
            {
                // This stub creates T with Serial.New even when it derives from MonoBehaviour or
                // ScriptableObject, whereas Unity's FromJson throws an ArgumentException for those
                // types and requires FromJsonOverwrite.
                return (T)ReadObject(doc.RootElement, Serial.New(typeof(T)));
            }
        }

        static object ReadObject(JsonElement el, object o)
        {
            if (el.ValueKind != JsonValueKind.Object) return o;
            foreach (var f in JsonFields(o.GetType()))
            {
                JsonElement v;
                if (!el.TryGetProperty(f.Name, out v) || Serial.IsObject(f.FieldType)) continue;
                f.SetValue(o, Read(v, f.FieldType, f.GetValue(o)));
            }
            return o;
        }

        static object Read(JsonElement v, Type t, object current)
        {
            if (t == typeof(string)) return v.ValueKind == JsonValueKind.String ? v.GetString() : v.ValueKind == JsonValueKind.Null ? "" : v.GetRawText();
            if (t == typeof(bool)) return v.ValueKind == JsonValueKind.True || (v.ValueKind == JsonValueKind.Number && v.GetDouble() != 0);
            if (t.IsEnum) return Enum.ToObject(t, v.ValueKind == JsonValueKind.Number ? (long)v.GetDouble() : 0);
            if (t.IsPrimitive)
            {
                double d = v.ValueKind == JsonValueKind.Number ? v.GetDouble()
                    : v.ValueKind == JsonValueKind.String ? double.Parse(v.GetString(), CultureInfo.InvariantCulture) : 0;
                if (t == typeof(float) || t == typeof(double)) return Convert.ChangeType(d, t);
                if (t == typeof(long) && v.ValueKind == JsonValueKind.Number) { long l; if (v.TryGetInt64(out l)) return l; }
                return Convert.ChangeType(Math.Truncate(d), t, CultureInfo.InvariantCulture);
            }
            var e = t.IsArray ? t.GetElementType() : Serial.ListElement(t);
            if (e != null)
            {
                var items = new List<object>();
                if (v.ValueKind == JsonValueKind.Array)
                    foreach (var x in v.EnumerateArray()) items.Add(Read(x, e, null));
                if (t.IsArray)
                {
                    var a = Array.CreateInstance(e, items.Count);
                    for (int i = 0; i < items.Count; i++) a.SetValue(items[i], i);
                    return a;
                }
                var list = (IList)Activator.CreateInstance(t);
                foreach (var x in items) list.Add(x);
                return list;
            }
            if (t.IsValueType && t.Assembly == typeof(Object).Assembly)
            {
                object s = current ?? Activator.CreateInstance(t);
                if (v.ValueKind == JsonValueKind.Object)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public))
                    {
                        JsonElement fv;
                        if (v.TryGetProperty(f.Name, out fv)) f.SetValue(s, Read(fv, f.FieldType, null));
                    }
                return s;
            }
            return v.ValueKind == JsonValueKind.Null ? current : ReadObject(v, Serial.New(t));
        }
    }
}
