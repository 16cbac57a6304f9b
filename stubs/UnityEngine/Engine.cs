// Plain runtime of the Unity engine stand-in, driven by the host: scenes, frame loop, messages, coroutines, Invoke, Destroy, trace.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 1f / 60f;
        const double Eps = 1e-5;

        public static int Frame { get; private set; }
        public static string ActiveScene { get; private set; }
        public static Func<string, Object> ResourceProvider;
        public static Action<string> Tracer;
        public static event Action Resetting;

        static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Component> components = new List<Component>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<KeyValuePair<Object, double>> doomed = new List<KeyValuePair<Object, double>>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static string pendingScene;
        static bool building, endOfFrame;
        static double fixedLeft;

        class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public double due;
        }

        // ---- the host's side ----

        public static void Trace(string line)
        {
            if (Tracer != null) Tracer(line);
            else Console.WriteLine(Frame + " " + line);
        }

        public static string PathOf(GameObject go)
        {
            if (!Object.Alive(go)) return "null";
            Transform p = go.transform.parent;
            return (object)p == null ? go.name : PathOf(p.gameObject) + "/" + go.name;
        }

        public static void RegisterScene(string name, Action build)
        {
            int i = SceneIndex(name);
            if (i >= 0) scenes[i] = new KeyValuePair<string, Action>(name, build);
            else scenes.Add(new KeyValuePair<string, Action>(name, build));
        }

        public static string SceneName(int index) { return index >= 0 && index < scenes.Count ? scenes[index].Key : null; }

        static int SceneIndex(string name)
        {
            for (int i = 0; i < scenes.Count; i++)
                if (string.Equals(scenes[i].Key, name, StringComparison.OrdinalIgnoreCase)) return i;
            return -1;
        }

        // SceneManager.LoadScene: takes effect at the end of the frame.
        public static void LoadScene(string name)
        {
            if (SceneIndex(name) < 0)
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
                return;
            }
            pendingScene = name;
        }

        // Loads the first scene at once.
        public static void Start(string name)
        {
            if (SceneIndex(name) < 0) LoadScene(name);
            else Load(name, true);
        }

        public static void SetKeys(IEnumerable<KeyCode> keys) { Input.next = new HashSet<KeyCode>(keys); }

        // A prefab asset: never in the scene, gets no messages; Instantiate makes live copies of it.
        public static GameObject NewAsset(string name)
        {
            GameObject go = new GameObject(name);
            go.asset = true;
            return go;
        }

        // Root objects of the active scene (kept = false) or of the DontDestroyOnLoad ones (kept = true).
        public static List<GameObject> Roots(bool kept)
        {
            List<GameObject> list = new List<GameObject>();
            foreach (GameObject go in objects)
                if (!go.destroyed && !go.asset && (object)go.tr.parent == null && go.keep == kept) list.Add(go);
            return list;
        }

        // Wipes every object (references kept from an earlier run now equal null) and all engine state.
        public static void Reset()
        {
            foreach (GameObject go in objects) go.destroyed = true;
            foreach (Component c in components) c.destroyed = true;
            objects.Clear();
            components.Clear();
            behaviours.Clear();
            routines.Clear();
            invokes.Clear();
            doomed.Clear();
            pendingScene = null;
            ActiveScene = null;
            building = endOfFrame = false;
            fixedLeft = 0;
            Frame = 0;
            Object.nextId = 0;
            Time.Reset();
            Input.Reset();
            if (Resetting != null) Resetting();
        }

        public static void Step()
        {
            Frame++;
            Input.NextFrame();
            Time.Advance();
            Starts();
            fixedLeft += Time.deltaTime;
            while (fixedLeft + Eps >= Time.fixedDeltaTime && Time.fixedDeltaTime > 0f)
            {
                fixedLeft -= Time.fixedDeltaTime;
                Time.BeginFixed();
                Phase("FixedUpdate");
                Guard(() => Physics2D.Simulate(Time.fixedDeltaTime));
                Time.EndFixed();
            }
            Starts();
            Phase("Update");
            Routines();
            Invokes();
            Phase("LateUpdate");
            endOfFrame = true;
            Routines();
            endOfFrame = false;
            Guard(() => AudioSource.AdvanceAll(Time.unscaledDeltaTime));
            Destroys();
            if (pendingScene != null) Load(pendingScene, false);
        }

        // ---- objects ----

        internal static void Register(GameObject go) { objects.Add(go); }

        internal static void Register(Component c)
        {
            components.Add(c);
            if (c is MonoBehaviour) behaviours.Add((MonoBehaviour)c);
        }

        internal static void Replace(Transform old, Transform now) { components[components.IndexOf(old)] = now; }

        internal static List<Object> FindAll(Type type)
        {
            List<Object> list = new List<Object>();
            if (type == typeof(GameObject))
            {
                foreach (GameObject go in objects) if (go.activeInHierarchy) list.Add(go);
            }
            else
            {
                foreach (Component c in components)
                    if (!c.destroyed && type.IsInstanceOfType(c) && c.go.activeInHierarchy) list.Add(c);
            }
            return list;
        }

        // Awake and OnEnable for a new component, now if its object is active in a loaded scene.
        internal static void Awaken(Component c)
        {
            if (!building && c.go.activeInHierarchy) Wake(c);
        }

        static void Wake(Component c)
        {
            if (c.destroyed || !c.go.activeInHierarchy) return;
            if (!c.awoken)
            {
                c.awoken = true;
                if (c is MonoBehaviour) Message(c, "Awake");
            }
            MonoBehaviour b = c as MonoBehaviour;
            if (b != null && b.enabled && !b.enableSent && !b.destroyed && b.go.activeInHierarchy)
            {
                b.enableSent = true;
                Message(b, "OnEnable");
            }
        }

        // An object became active in the hierarchy: Awake and OnEnable down its tree.
        internal static void Activate(GameObject go)
        {
            if (building || !go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray()) Wake(c);
            foreach (Transform t in go.tr.children.ToArray()) Activate(t.gameObject);
        }

        // An object became inactive in the hierarchy: OnDisable down its tree, its coroutines stop.
        internal static void Disabled(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour b = c as MonoBehaviour;
                if (b == null || b.destroyed) continue;
                StopRoutines(b, r => true);
                if (b.enableSent)
                {
                    b.enableSent = false;
                    Message(b, "OnDisable");
                }
            }
            foreach (Transform t in go.tr.children.ToArray()) Disabled(t.gameObject);
        }

        internal static void QueueDestroy(Object obj, float t)
        {
            if (Object.Alive(obj)) doomed.Add(new KeyValuePair<Object, double>(obj, Time.now + Math.Max(0f, t)));
        }

        internal static void DestroyNow(Object obj)
        {
            if (!Object.Alive(obj)) return;
            GameObject go = obj as GameObject;
            if ((object)go != null)
            {
                Transform p = go.tr.parent;
                Kill(go);
                if ((object)p != null) p.children.Remove(go.tr);
                return;
            }
            Component c = obj as Component;
            if (c == null)
            {
                obj.destroyed = true;
                return;
            }
            if (c is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
                return;
            }
            End(c);
            c.go.components.Remove(c);
        }

        static void Kill(GameObject go)
        {
            foreach (Component c in go.components.ToArray()) End(c);
            foreach (Transform t in go.tr.children.ToArray()) Kill(t.gameObject);
            go.destroyed = true;
        }

        static void End(Component c)
        {
            if (c.destroyed) return;
            MonoBehaviour b = c as MonoBehaviour;
            if (b != null)
            {
                if (b.enableSent)
                {
                    b.enableSent = false;
                    Message(b, "OnDisable");
                }
                if (b.awoken) Message(b, "OnDestroy");
                StopRoutines(b, r => true);
                CancelInvokes(b);
            }
            c.destroyed = true;
        }

        static void Destroys()
        {
            for (int i = 0; i < doomed.Count; i++)
            {
                if (doomed[i].Value > Time.now + Eps) continue;
                Object o = doomed[i].Key;
                doomed.RemoveAt(i--);
                DestroyNow(o);
            }
            Compact();
        }

        static void Compact()
        {
            objects.RemoveAll(o => o.destroyed);
            components.RemoveAll(c => c.destroyed);
            behaviours.RemoveAll(c => c.destroyed);
        }

        // ---- scenes ----

        static void Load(string name, bool first)
        {
            pendingScene = null;
            foreach (GameObject go in Roots(false)) DestroyNow(go);
            int index = SceneIndex(name);
            ActiveScene = scenes[index].Key;
            Trace("scene " + ActiveScene);
            building = true;
            try { scenes[index].Value(); }
            catch (Exception ex) { Exception(ex); }
            finally { building = false; }
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed && (object)go.tr.parent == null) Activate(go);
            if (!first)
                foreach (MonoBehaviour b in behaviours.ToArray())
                {
                    if (b.destroyed || !b.awoken || !b.go.activeInHierarchy) continue;
                    MethodInfo m = FindMethod(b.GetType(), "OnLevelWasLoaded", 1);
                    if (m != null) Send(b, m, index);
                }
            Compact();
        }

        // ---- messages ----

        internal static MethodInfo FindMethod(Type type, string name, int args)
        {
            var key = (type, name, args);
            MethodInfo found;
            if (methods.TryGetValue(key, out found)) return found;
            for (Type t = type; found == null && t != null && t != typeof(Object); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    int n = m.GetParameters().Length;
                    if (m.Name == name && !m.IsGenericMethodDefinition && (n == args || (args < 0 && n <= 1))) { found = m; break; }
                }
            methods[key] = found;
            return found;
        }

        internal static void Message(Component c, string name)
        {
            MethodInfo m = FindMethod(c.GetType(), name, 0);
            if (m != null) Send((MonoBehaviour)c, m, null);
        }

        // Calls a message; one that hands back an IEnumerator runs as a coroutine, as in the engine.
        internal static object Send(MonoBehaviour b, MethodInfo m, object arg)
        {
            object r = Call(b, m, arg);
            IEnumerator e = r as IEnumerator;
            // Any message handing back an IEnumerator, Update, FixedUpdate and LateUpdate
            // included, is started as a coroutine here, whereas Unity refuses a coroutine Update,
            // FixedUpdate or LateUpdate with a script error.
            if (e != null && m.ReturnType == typeof(IEnumerator)) StartRoutine(b, e);
            return r;
        }

        internal static object Call(Component target, MethodInfo m, object arg)
        {
            ParameterInfo[] ps = m.GetParameters();
            object[] args = null;
            if (ps.Length == 1)
            {
                Type pt = ps[0].ParameterType;
                args = new[] { arg ?? (pt.IsValueType ? Activator.CreateInstance(pt) : null) };
            }
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException ex) { Exception(ex.InnerException ?? ex); }
            catch (ArgumentException ex) { Exception(ex); }
            return null;
        }

        internal static void Exception(Exception ex)
        {
            string where = "";
            if (ex.StackTrace != null)
            {
                string first = ex.StackTrace.Split('\n')[0].Trim();
                int cut = first.IndexOf(" in ");
                if (cut >= 0)
                {
                    int slash = Math.Max(first.LastIndexOf('/'), first.LastIndexOf('\\'));
                    first = first.Substring(0, cut + 4) + first.Substring(slash + 1);
                }
                where = " " + first;
            }
            Trace("exception " + ex.GetType().Name + ": " + ex.Message + where);
        }

        static void Guard(Action a)
        {
            try { a(); }
            catch (Exception ex) { Exception(ex); }
        }

        static void Starts()
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (b.started || !b.awoken || b.destroyed || !b.isActiveAndEnabled) continue;
                b.started = true;
                Message(b, "Start");
            }
        }

        static void Phase(string name)
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (b.started && !b.destroyed && b.isActiveAndEnabled) Message(b, name);
        }

        // ---- coroutines ----

        internal static Coroutine StartRoutine(MonoBehaviour b, IEnumerator routine)
        {
            if (routine == null) return null;
            if (!b.go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + b.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine();
            co.owner = b;
            co.stack.Push(routine);
            routines.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopRoutines(MonoBehaviour b, Predicate<Coroutine> which)
        {
            foreach (Coroutine co in routines)
                if (co.owner == (object)b && which(co)) co.done = true;
        }

        static void Advance(Coroutine co)
        {
            while (!co.done)
            {
                if (co.stack.Count == 0)
                {
                    co.done = true;
                    return;
                }
                IEnumerator top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception ex)
                {
                    Exception(ex);
                    co.done = true;
                    return;
                }
                if (co.done) return;
                if (!more)
                {
                    co.stack.Pop();
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator)
                {
                    co.stack.Push((IEnumerator)y);
                    continue;
                }
                co.frame = Frame;
                co.inner = null;
                if (y is WaitForSeconds)
                {
                    co.kind = Coroutine.Wait.Seconds;
                    co.until = Time.now + ((WaitForSeconds)y).seconds;
                }
                else if (y is WaitForSecondsRealtime)
                {
                    co.kind = Coroutine.Wait.Realtime;
                    co.until = Time.unscaledNow + ((WaitForSecondsRealtime)y).seconds;
                }
                else if (y is WaitForEndOfFrame)
                {
                    co.kind = Coroutine.Wait.EndOfFrame;
                    if (endOfFrame) co.frame++;
                }
                else if (y is Coroutine)
                {
                    co.kind = Coroutine.Wait.Nested;
                    co.inner = (Coroutine)y;
                }
                else
                {
                    co.kind = Coroutine.Wait.Frame;
                    co.frame++;
                }
                return;
            }
        }

        static bool Ready(Coroutine co)
        {
            switch (co.kind)
            {
                case Coroutine.Wait.Frame: return !endOfFrame && Frame >= co.frame;
                case Coroutine.Wait.Seconds: return !endOfFrame && Frame > co.frame && Time.now + Eps >= co.until;
                case Coroutine.Wait.Realtime: return !endOfFrame && Frame > co.frame && Time.unscaledNow + Eps >= co.until;
                case Coroutine.Wait.EndOfFrame: return endOfFrame && Frame >= co.frame;
                default: return !endOfFrame && co.inner.done;
            }
        }

        static void Routines()
        {
            foreach (Coroutine co in routines.ToArray())
            {
                if (co.done) continue;
                if (!Object.Alive(co.owner)) co.done = true;
                else if (Ready(co)) Advance(co);
            }
            routines.RemoveAll(co => co.done);
        }

        // ---- Invoke ----

        internal static void AddInvoke(MonoBehaviour b, string method, float time)
        {
            Invocation inv = new Invocation();
            inv.owner = b;
            inv.method = method;
            inv.due = Time.now + Math.Max(0f, time);
            invokes.Add(inv);
        }

        internal static void CancelInvokes(MonoBehaviour b)
        {
            invokes.RemoveAll(i => i.owner == (object)b);
        }

        static void Invokes()
        {
            foreach (Invocation inv in invokes.ToArray())
            {
                if (!invokes.Contains(inv)) continue;
                if (!Object.Alive(inv.owner))
                {
                    invokes.Remove(inv);
                    continue;
                }
                if (Time.now + Eps < inv.due) continue;
                invokes.Remove(inv);
                MethodInfo m = FindMethod(inv.owner.GetType(), inv.method, 0);
                if (m == null) Debug.LogError("Trying to Invoke method: " + inv.owner.GetType().Name + "." + inv.method + " couldn't be called.");
                else Send(inv.owner, m, null);
            }
        }
    }
}
