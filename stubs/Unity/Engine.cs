// Stand-in for Unity: the engine loop the host drives (Engine), Time, coroutines and message dispatch.
// Engine.Step runs one frame, in this order: Time advances; mouse messages; trigger messages; Start of every
// MonoBehaviour of an active scene object that has not started yet, then Update of the same ones;
// coroutines resumed; objects whose Destroy time has come are destroyed; the one-frame input edges are cleared.
// Components added during a frame get Start/Update from the next frame on. Exceptions thrown by messages and
// coroutines are written to standard error and kept in Engine.exceptions (Unity logs them and goes on).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float step = 1f / 60;   // Unity's usual 60 frames a second
        public static bool quitRequested;
        public static readonly List<Exception> exceptions = new List<Exception>();
        internal static int frame;

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<Object, double>> doomed = new List<KeyValuePair<Object, double>>();
        static readonly HashSet<long> overlapping = new HashSet<long>();
        static Collider hovered, pressed;

        internal static void Register(GameObject g) { objects.Add(g); }

        // Live scene objects (inactive ones included; prefabs and destroyed objects excluded), in creation order.
        public static IEnumerable<GameObject> sceneObjects
        {
            get
            {
                foreach (var g in objects.ToArray())
                    if (!g.destroyed && !g.isAsset) yield return g;
            }
        }

        // A prefab: an asset GameObject, not in the scene. Children parented under it are assets too.
        public static GameObject CreatePrefab(string name)
        {
            var g = new GameObject(name);
            g.prefabRoot = true;
            return g;
        }

        public static void Reset()
        {
            foreach (var g in objects) { g.destroyed = true; foreach (var c in g.components) c.destroyed = true; }
            objects.Clear(); coroutines.Clear(); doomed.Clear(); overlapping.Clear(); exceptions.Clear();
            hovered = null; pressed = null; Camera.cached = null;
            frame = 0;
            Time.Reset();
            Input.Reset();
            Resources.Reset();
            Application.Reset();
            PlayerPrefs.Reset();
            Random.InitState(Environment.TickCount);
            UnityEngine.EventSystems.EventSystem.current = null;
            UnityEngine.EventSystems.EventSystem.pointerOverUI = false;
            Physics.autoSyncTransforms = false;
            quitRequested = false;
        }

        public static void Step()
        {
            frame++;
            Time.Advance();
            MouseMessages();
            TriggerMessages();
            var live = new List<MonoBehaviour>();
            foreach (var g in objects.ToArray())
                if (!g.destroyed && g.activeInHierarchy && !g.isAsset)
                    foreach (var c in g.components.ToArray())
                    {
                        var m = c as MonoBehaviour;
                        if (m != null && m.awoken) live.Add(m);
                    }
            foreach (var m in live)
                if (Runs(m) && !m.started) { m.started = true; Messages.Send(m, "Start"); }
            foreach (var m in live)
                if (Runs(m) && m.started) Messages.Send(m, "Update");
            foreach (var co in coroutines.ToArray())
            {
                if (co.done) continue;
                if (co.owner.destroyed || co.owner.go == null || !co.owner.go.activeInHierarchy) { StopCoroutine(co); continue; }
                if (co.startFrame != frame && co.resumeAt <= Time.timeD + 1e-6) Resume(co);
            }
            DestroyDue();
            Input.EndFrame();
        }

        static bool Runs(MonoBehaviour m) { return !m.destroyed && m.go.activeInHierarchy; }

        // ---- life cycle ----
        internal static void AwakeComponent(Component c)
        {
            var m = c as MonoBehaviour;
            if (m == null || m.awoken) return;
            m.awoken = true;
            Messages.Send(m, "Awake");
        }

        // Awake of every not yet awoken component of the active objects of this hierarchy.
        internal static void AwakeTree(GameObject g)
        {
            if (g.destroyed || !g.activeInHierarchy || g.isAsset) return;
            foreach (var c in g.components.ToArray())
                if (!c.destroyed && g.activeInHierarchy) AwakeComponent(c);
            foreach (var ch in g.transform.children.ToArray()) AwakeTree(ch.gameObject);
        }

        // ---- destroy ----
        internal static void ScheduleDestroy(Object o, float t)
        {
            doomed.Add(new KeyValuePair<Object, double>(o, Time.timeD + t));
        }

        static void DestroyDue()
        {
            foreach (var d in doomed.ToArray())
            {
                if (d.Value > Time.timeD + 1e-6) continue;
                doomed.Remove(d);
                DestroyNow(d.Key);
            }
        }

        internal static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            var g = o as GameObject;
            var c = o as Component;
            if (g != null)
            {
                var p = g.transform.parent;
                if (p != null) p.children.Remove(g.transform);
                g.transform._parent = null;
                Kill(g);
            }
            else if (c != null)
            {
                if (c is Transform) { Debug.LogError("Destroying the transform component is not permitted."); return; }
                c.destroyed = true;
                if (c.go != null) c.go.components.Remove(c);
                coroutines.RemoveAll(co => co.owner == c);
            }
            else o.destroyed = true;
        }

        static void Kill(GameObject g)
        {
            g.destroyed = true;
            foreach (var c in g.components) c.destroyed = true;
            objects.Remove(g);
            coroutines.RemoveAll(co => co.owner.go == g);
            foreach (var ch in g.transform.children.ToArray()) Kill(ch.gameObject);
        }

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) return null;
            if (owner.go == null || !owner.go.activeInHierarchy || owner.destroyed)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = owner, startFrame = frame };
            co.stack.Push(routine);
            coroutines.Add(co);
            Resume(co);
            return co;
        }

        internal static void StopCoroutine(Coroutine co)
        {
            if (co == null) return;
            co.done = true;
            coroutines.Remove(co);
        }

        internal static void StopInactiveCoroutines()
        {
            foreach (var co in coroutines.ToArray())
                if (co.owner.destroyed || co.owner.go == null || !co.owner.go.activeInHierarchy) StopCoroutine(co);
        }

        // Runs the routine until it waits: null or a number -> next frame; WaitForSeconds -> game time;
        // a yielded IEnumerator runs to its end first.
        static void Resume(Coroutine co)
        {
            co.resumeAt = 0;
            while (!co.done && co.stack.Count > 0)
            {
                var top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Report(e); StopCoroutine(co); return; }
                if (co.done) return;
                if (!more) { co.stack.Pop(); continue; }
                var y = top.Current;
                if (y is IEnumerator) { co.stack.Push((IEnumerator)y); continue; }
                // Any other yielded value, a Coroutine included, resumes on the next frame here,
                // while Unity waits for a yielded Coroutine to finish.
                var w = y as WaitForSeconds;
                if (w != null) co.resumeAt = Time.timeD + w.seconds;
                co.startFrame = frame;
                return;
            }
            co.done = true;
            coroutines.Remove(co);
        }

        internal static void Report(Exception e)
        {
            if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            exceptions.Add(e);
            Console.Error.WriteLine(e.ToString());
        }

        // ---- mouse and trigger messages ----
        static IEnumerable<Collider> ActiveColliders()
        {
            foreach (var g in objects.ToArray())
                if (!g.destroyed && g.activeInHierarchy && !g.isAsset)
                    foreach (var c in g.components.ToArray())
                        if (c is Collider) yield return (Collider)c;
        }

        // The collider under the mouse's point on the board's plane (z 0): the one nearest the camera (smallest z),
        // the latest created on a tie.
        static Collider UnderMouse()
        {
            if (UnityEngine.EventSystems.EventSystem.pointerOverUI) return null;
            var cam = Camera.main;
            if (cam == null) return null;
            var m = Input.mousePosition;
            var p = cam.ScreenToWorldPoint(new Vector3(m.x, m.y, -cam.transform.position.z));
            Collider best = null;
            foreach (var c in ActiveColliders())
            {
                var q = c.transform.position;
                float dx = q.x - p.x, dy = q.y - p.y;
                // Colliders are tested as circles of worldRadius in the x-y plane, whatever their
                // shape; Unity ray-casts from the camera against each collider's real shape.
                if (dx * dx + dy * dy >= c.worldRadius * c.worldRadius) continue;
                if (best == null || q.z <= best.transform.position.z) best = c;
            }
            return best;
        }

        /// <summary>
        /// Only Enter, Over, Exit, Down and Up are sent, for the left button; Unity also sends
        /// OnMouseDrag while the button is held and OnMouseUpAsButton on a release over the pressed
        /// collider.
        /// </summary>
        static void MouseMessages()
        {
            var now = UnderMouse();
            if (hovered != null && (hovered.destroyed || hovered.go.destroyed)) hovered = null;
            if (now != hovered)
            {
                if (hovered != null) Messages.SendAll(hovered.go, "OnMouseExit", null);
                hovered = now;
                if (now != null) Messages.SendAll(now.go, "OnMouseEnter", null);
            }
            if (hovered != null && !hovered.destroyed) Messages.SendAll(hovered.go, "OnMouseOver", null);
            if (Input.GetMouseButtonDown(0) && hovered != null && !hovered.destroyed)
            {
                pressed = hovered;
                Messages.SendAll(pressed.go, "OnMouseDown", null);
            }
            if (Input.GetMouseButtonUp(0) && pressed != null)
            {
                var p = pressed;
                pressed = null;
                if (!p.destroyed) Messages.SendAll(p.go, "OnMouseUp", null);
            }
        }

        /// <summary>
        /// Any two overlapping colliders on different objects get OnTriggerEnter, with no Rigidbody
        /// or trigger flag checked here, and OnTriggerStay and OnTriggerExit are never sent; Unity
        /// needs a Rigidbody and a trigger collider in the pair and sends Stay and Exit as well.
        /// </summary>
        static void TriggerMessages()
        {
            var cs = new List<Collider>(ActiveColliders());
            var now = new HashSet<long>();
            for (int i = 0; i < cs.Count; i++)
                for (int j = i + 1; j < cs.Count; j++)
                {
                    Collider a = cs[i], b = cs[j];
                    if (a.go == b.go) continue;
                    Vector3 pa = a.transform.position, pb = b.transform.position;
                    float dx = pa.x - pb.x, dy = pa.y - pb.y, r = a.worldRadius + b.worldRadius;
                    if (dx * dx + dy * dy >= r * r) continue;
                    long key = Math.Min(a.id, b.id) * 0x100000000L + Math.Max(a.id, b.id);
                    now.Add(key);
                    if (overlapping.Contains(key)) continue;
                    if (a.destroyed || b.destroyed || !a.go.activeInHierarchy || !b.go.activeInHierarchy) continue;
                    Messages.SendAll(a.go, "OnTriggerEnter", b);
                    if (!a.destroyed && !b.destroyed) Messages.SendAll(b.go, "OnTriggerEnter", a);
                }
            overlapping.Clear();
            overlapping.UnionWith(now);
        }
    }

    // Messages looked up by name on the most derived class that declares them, private ones included.
    internal static class Messages
    {
        static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo> cache = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();

        static MethodInfo Find(Type type, string name)
        {
            var key = new KeyValuePair<Type, string>(type, name);
            MethodInfo m;
            if (cache.TryGetValue(key, out m)) return m;
            for (var t = type; t != null && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
            {
                foreach (var mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (mi.Name != name || mi.IsGenericMethodDefinition) continue;
                    var ps = mi.GetParameters();
                    if (ps.Length == 0 || (ps.Length == 1 && ps[0].ParameterType.IsAssignableFrom(typeof(Collider)) && name.StartsWith("OnTrigger"))) { m = mi; break; }
                }
                if (m != null) break;
            }
            cache[key] = m;
            return m;
        }

        internal static void Send(Object target, string name, object arg = null)
        {
            var m = Find(target.GetType(), name);
            if (m == null) return;
            try { m.Invoke(target, m.GetParameters().Length == 1 ? new[] { arg } : null); }
            catch (Exception e) { Engine.Report(e); }
        }

        // To every MonoBehaviour of the object; as Unity's SendMessage, none to an inactive object.
        internal static void SendAll(GameObject g, string name, object arg)
        {
            foreach (var c in g.components.ToArray())
                if (c is MonoBehaviour && !c.destroyed && !g.destroyed && g.activeInHierarchy) Send(c, name, arg);
        }
    }

    public static class Time
    {
        internal static double timeD;
        static float scale = 1;
        public static float deltaTime { get; private set; }
        public static float time { get { return (float)timeD; } }
        public static float timeScale { get { return scale; } set { scale = value; } }
        /// <summary>
        /// Each frame adds exactly step times timeScale to time, whatever real time passes, while
        /// Unity takes deltaTime from the real length of the frame.
        /// </summary>
        internal static void Advance() { deltaTime = Engine.step * scale; timeD += deltaTime; }
        internal static void Reset() { timeD = 0; scale = 1; deltaTime = 0; }
    }

    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal double resumeAt;
        internal int startFrame;
        internal bool done;
    }
}
