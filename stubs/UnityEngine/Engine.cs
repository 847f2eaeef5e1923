// Stand-in for the Unity engine: the host, which does the Unity player's part. It keeps the
// objects, loads scenes, runs frames, delivers messages, coroutines, invokes and contacts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        internal static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        internal static int activeScene = -1;
        static int pendingScene = -1, frame;
        static bool building;
        static double time;

        class Routine { public MonoBehaviour owner; public IEnumerator body; public int frame; public double at; }
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<(MonoBehaviour owner, string method, double at)> invokes = new List<(MonoBehaviour, string, double)>();
        static readonly List<(Collider a, Collider b)> contacts = new List<(Collider, Collider)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        public static bool HasQuit { get; private set; }

        public static void AddScene(string name, Action build) => scenes.Add((name, build));

        public static GameObject Prefab(string name) => new GameObject(name) { prefab = true };

        internal static void Load(int index, string name = null)
        {
            if (index < 0 || index >= scenes.Count) Debug.LogError("Scene '" + (name ?? "" + index) + "' couldn't be loaded: it is not in the build.");
            else pendingScene = index;
        }

        public static void Step(float seconds)
        {
            frame++;
            Time.deltaTime = seconds * Time.timeScale;
            time += Time.deltaTime;
            Time.time = (float)time;
            if (pendingScene >= 0) LoadPending();
            for (var due = Unstarted(); due.Count > 0; due = Unstarted())
                foreach (var b in due) { b.started = true; Call(b, "Start"); }
            Each("Update");
            foreach (var r in routines.ToList())
                if (!r.owner.Dead && r.owner.gameObject.activeInHierarchy && (r.at > 0 ? time + 1e-4 >= r.at : frame > r.frame))
                    Resume(r);
            foreach (var i in invokes.ToList())
                if (time + 1e-4 >= i.at && invokes.Remove(i) && !i.owner.Dead) Call(i.owner, i.method);
            // Stay runs once per step, after Update and coroutines, and only for pairs given to
            // Touch; Unity sends it from its physics step and finds contacts itself.
            foreach (var (a, b) in contacts.ToList()) Contact(a, b, "Stay");
            Each("LateUpdate");
            Input.Clear();
        }

        static void LoadPending()
        {
            int index = pendingScene;
            pendingScene = -1;
            foreach (var o in objects.Where(o => o.transform.parent == null && !o.prefab && !o.keep).ToList()) Destroy(o);
            activeScene = index;
            building = true;
            try { scenes[index].build(); } finally { building = false; }
            Wake(null);
        }

        static List<MonoBehaviour> Unstarted() =>
            components.OfType<MonoBehaviour>().Where(b => b.awoken && !b.started && !b.Dead && b.gameObject.activeInHierarchy).ToList();

        static void Each(string message)
        {
            foreach (var b in components.OfType<MonoBehaviour>().Where(b => b.started).ToList())
                if (!b.Dead && b.gameObject.activeInHierarchy) Call(b, message);
        }

        static bool Within(GameObject o, GameObject root)
        {
            for (var t = o.transform; t != null; t = t.parent)
                if (t.gameObject == root) return true;
            return false;
        }

        internal static void Wake(GameObject root)
        {
            if (building) return;
            foreach (var b in components.OfType<MonoBehaviour>().Where(b => !b.awoken && (root == null || Within(b.gameObject, root))).ToList())
                if (!b.awoken && !b.Dead && b.gameObject.activeInHierarchy) { b.awoken = true; Call(b, "Awake"); }
        }

        internal static void Halt() => routines.RemoveAll(r => r.owner.Dead || !r.owner.gameObject.activeInHierarchy);

        static MethodInfo Method(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var found)) return found;
            for (var t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
            return methods[(type, name)] = found;
        }

        internal static bool Call(MonoBehaviour b, string name, object arg = null)
        {
            var m = Method(b.GetType(), name);
            if (m == null) return false;
            try { m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e) { Report(e.InnerException); }
            return true;
        }

        static void Report(Exception e)
        {
            var site = new System.Diagnostics.StackTrace(e).GetFrames().Select(f => f.GetMethod()).FirstOrDefault(m => m?.DeclaringType?.Assembly != typeof(Engine).Assembly);
            Debug.LogError(e.GetType().Name + ": " + e.Message + (site == null ? "" : " in " + site.DeclaringType?.Name + "." + site.Name));
        }

        internal static void Run(MonoBehaviour owner, IEnumerator body) => Resume(new Routine { owner = owner, body = body });

        static void Resume(Routine r)
        {
            routines.Remove(r);
            bool more;
            try { more = r.body.MoveNext(); }
            catch (Exception e) { Report(e); return; }
            if (!more || r.owner.Dead) return;
            r.frame = frame;
            // Only WaitForSeconds delays by time. Any other yielded value, including a nested
            // coroutine or WaitForEndOfFrame, resumes on the next step, where Unity would wait on
            // it.
            r.at = r.body.Current is WaitForSeconds w ? time + w.seconds : 0;
            routines.Add(r);
        }

        internal static void Invoke(MonoBehaviour owner, string method, float seconds) => invokes.Add((owner, method, time + seconds));

        internal static void CancelInvoke(MonoBehaviour owner) => invokes.RemoveAll(i => ReferenceEquals(i.owner, owner));

        internal static GameObject Clone(GameObject original)
        {
            var map = new Dictionary<Object, Object>();
            GameObject Copy(GameObject o, Transform parent)
            {
                var copy = new GameObject(o.name, o.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0])
                { tag = o.tag };
                copy.activeSelf = o.activeSelf;
                map[o] = copy;
                map[o.transform] = copy.transform;
                if (parent != null) { copy.transform.parentTransform = parent; parent.children.Add(copy.transform); }
                copy.transform.localPosition = o.transform.localPosition;
                copy.transform.localRotation = o.transform.localRotation;
                copy.transform.localScale = o.transform.localScale;
                foreach (var c in o.components.Where(c => !(c is Transform) && !c.Dead))
                {
                    var cc = c.Copy();
                    cc.destroyed = false;
                    if (cc is MonoBehaviour b) b.awoken = b.started = false;
                    copy.Attach(cc);
                    map[c] = cc;
                }
                foreach (var child in o.transform.children.ToList()) Copy(child.gameObject, copy.transform);
                return copy;
            }
            var root = Copy(original, null);
            root.name = original.name + "(Clone)";
            root.transform.localPosition = original.transform.position;
            root.transform.localRotation = original.transform.rotation;
            foreach (var c in map.Values.OfType<MonoBehaviour>())
                for (var t = c.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (f.GetValue(c) is Object v && map.TryGetValue(v, out var mapped)) f.SetValue(c, mapped);
            Wake(root);
            return root;
        }

        /// <summary>
        /// Objects and components are marked dead and dropped at once, while Unity's Destroy takes
        /// effect at the end of the current frame.
        /// </summary>
        internal static void Destroy(Object o)
        {
            if (o is GameObject go)
            {
                go.transform.parent?.children.Remove(go.transform);
                void Mark(Transform t)
                {
                    t.gameObject.destroyed = true;
                    t.gameObject.components.ForEach(c => c.destroyed = true);
                    t.children.ForEach(Mark);
                }
                Mark(go.transform);
            }
            else if (o is Component c)
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            objects.RemoveAll(x => x.Dead);
            components.RemoveAll(x => x.Dead);
            Halt();
        }

        static bool Live(Collider c) => !c.Dead && c.enabled && c.gameObject.activeInHierarchy;

        static void Contact(Collider a, Collider b, string phase)
        {
            if (!Live(a) || !Live(b)) return;
            bool trigger = a.isTrigger || b.isTrigger;
            // Colliding pairs without a trigger get no OnCollisionStay here, unlike Unity.
            if (!trigger && phase == "Stay") return;
            foreach (var (self, other) in new[] { (a, b), (b, a) })
                foreach (var s in self.gameObject.components.OfType<MonoBehaviour>().ToList())
                    if (!s.Dead) Call(s, (trigger ? "OnTrigger" : "OnCollision") + phase, trigger ? other : new Collision(other.transform));
        }

        public static void Touch(Collider a, Collider b)
        {
            if (contacts.Contains((a, b)) || contacts.Contains((b, a))) return;
            contacts.Add((a, b));
            Contact(a, b, "Enter");
        }

        public static void Part(Collider a, Collider b)
        {
            if (contacts.Remove((a, b)) || contacts.Remove((b, a))) Contact(a, b, "Exit");
        }

        public static void MouseDown(float x, float y)
        {
            Input.mousePosition = new Vector3(x, y, 0);
            Input.down = true;
        }

        public static void MouseMove(float x, float y) => Input.mousePosition = new Vector3(x, y, 0);

        public static void MouseUp() => Input.up = true;

        public static void Press(KeyCode key) => Input.keys.Add(key);

        internal static void Quit()
        {
            foreach (var b in components.OfType<MonoBehaviour>().ToList())
                if (!b.Dead) Call(b, "OnApplicationQuit");
            HasQuit = true;
        }

        public static void Reset()
        {
            foreach (var o in objects) o.destroyed = true;
            foreach (var c in components) c.destroyed = true;
            objects.Clear();
            components.Clear();
            scenes.Clear();
            routines.Clear();
            invokes.Clear();
            contacts.Clear();
            Resources.loaded.Clear();
            Input.Clear();
            Input.mousePosition = Vector3.zero;
            activeScene = pendingScene = -1;
            frame = 0;
            time = 0;
            Time.time = Time.deltaTime = 0;
            Time.timeScale = 1;
            HasQuit = false;
        }
    }
}
