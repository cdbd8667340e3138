// Stand-in for the Unity engine's player loop: the object registry, Awake/OnEnable/Start/Update/
// FixedUpdate/LateUpdate/OnDisable/OnDestroy/OnGUI calls, coroutines, invokes, Instantiate and
// Destroy, and the frame step. Not part of Unity's API; the player and the tests drive it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine.StandIn
{
    public static class Engine
    {
        /// <summary>
        /// Each frame here advances time by exactly this fixed step, scaled by Time.scale. Unity
        /// instead measures the real time that passed between frames.
        /// </summary>
        public const float FrameTime = 1f / 60f;
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
        static List<Routine> routines = new List<Routine>();
        static List<Inv> invokes = new List<Inv>();
        static List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
        static float fixedAccum;
        static int frame;
        public static bool QuitRequested;
        public static TextWriter Output = Console.Out;
        public static List<string> Lines = new List<string>();

        public class Routine
        {
            internal MonoBehaviour owner;
            internal IEnumerator root;
            internal string method;
            internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
            internal bool stopped, done;
            internal float waitUntil = float.MinValue;
            internal int resumeFrame;
            internal Func<bool> waitFor;
        }
        class Inv { internal MonoBehaviour mb; internal string method; internal float time, repeat; internal bool cancelled; }

        /// <summary>Clears every object and all engine state, for a fresh start in the same process.</summary>
        public static void Reset()
        {
            foreach (var g in objects.ToList()) { g.destroyed = true; foreach (var c in g.components) c.destroyed = true; }
            objects.Clear(); behaviours.Clear(); pendingStart.Clear(); routines.Clear(); invokes.Clear(); destroys.Clear();
            fixedAccum = 0; frame = 0; QuitRequested = false; Lines.Clear();
            Time.time = Time.unscaledTime = Time.fixedTime = 0; Time.frameCount = 0; Time.scale = 1f;
            Input.Reset();
            Application.persistentDataPath = null;
            PlayerPrefs.Reset();
            SceneManager.Reset();
            Physics.Reset();
        }

        public static void Log(string line)
        {
            Lines.Add(line);
            Output.WriteLine(line);
        }

        internal static void Register(GameObject g)
        {
            objects.Add(g);
            g.sceneValue = SceneManager.GetActiveScene();
        }

        public static IEnumerable<GameObject> AllObjects() { return objects.Where(g => !g.destroyed).ToList(); }
        internal static IEnumerable<GameObject> ActiveObjects() { return objects.Where(g => !g.destroyed && g.activeInHierarchy).ToList(); }

        internal static IEnumerable<Object> FindObjectsOfType(Type type)
        {
            if (typeof(GameObject).IsAssignableFrom(type)) return ActiveObjects();
            return ActiveObjects().SelectMany(g => g.components).Where(c => c && type.IsInstanceOfType(c)).ToList();
        }

        internal static GameObject Find(string path)
        {
            var parts = path.Trim('/').Split('/');
            foreach (var g in ActiveObjects())
            {
                if (g.name != parts[parts.Length - 1]) continue;
                var t = g.transform;
                bool ok = true;
                for (int i = parts.Length - 2; i >= 0 && ok; i--) { t = t.parent; ok = t != null && t.name == parts[i]; }
                if (ok && (!path.StartsWith("/") || t.parent == null)) return g;
            }
            return null;
        }

        internal static void DontDestroyOnLoad(Object target)
        {
            var g = target as GameObject ?? (target as Component)?.gameObject;
            if (g == null) return;
            foreach (var t in g.transform.root.SelfAndDescendants()) t.gameObject.sceneValue = SceneManager.dontDestroyScene;
        }

        // ---- messages -------------------------------------------------------------------------

        static Dictionary<(Type, string, int), MethodInfo> methodCache = new Dictionary<(Type, string, int), MethodInfo>();

        internal static MethodInfo FindMethod(Type type, string name, int args)
        {
            var key = (type, name, args);
            if (methodCache.TryGetValue(key, out var m)) return m;
            for (var t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && (x.GetParameters().Length == args || (args < 0 && x.GetParameters().Length <= 1)));
            methodCache[key] = m;
            return m;
        }

        /// <summary>Calls a message method with no arguments, if the script has one.</summary>
        public static void Call(MonoBehaviour mb, string method) { CallWith(mb, method, null, 0); }

        /// <summary>Calls a message method taking one argument (or none), as Unity does.</summary>
        internal static bool CallWith(MonoBehaviour mb, string method, object arg, int args)
        {
            var m = FindMethod(mb.GetType(), method, args);
            if (m == null && args == 1) m = FindMethod(mb.GetType(), method, 0);
            if (m == null) return false;
            try
            {
                var r = m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { arg });
                // Any message that returns an IEnumerator is started as a coroutine here,
                // including Awake and Update. Unity runs only Start and the collision and trigger
                // messages this way; for Update it reports an error.
                if (r is IEnumerator e) StartRoutine(mb, e, method);
            }
            catch (TargetInvocationException e) { LogException(e.InnerException); }
            return true;
        }

        internal static void LogException(Exception e)
        {
            Log("Exception: " + e.GetType().Name + ": " + e.Message + " " + (e.StackTrace ?? "").Split('\n').FirstOrDefault()?.Trim());
        }

        /// <summary>Sends a physics message (OnTriggerEnter and the like) to the scripts of an active object; as in Unity, disabled scripts get it too.</summary>
        public static void Message(GameObject g, string method, object arg)
        {
            if (g == null || g.destroyed || !g.activeInHierarchy) return;
            foreach (var mb in g.components.OfType<MonoBehaviour>().ToList())
                if (mb && mb.awoken) CallWith(mb, method, arg, 1);
        }

        // ---- life cycle ------------------------------------------------------------------------

        internal static void ActiveChanged(GameObject g, bool active)
        {
            if (active) Activate(g); else Deactivate(g);
        }

        internal static void Activate(GameObject g)
        {
            if (!g.activeInHierarchy) return;
            g.awakeDone = true;
            foreach (var c in g.components.ToList())
                if (c is MonoBehaviour mb && mb) Wake(mb);
            foreach (var ch in g.transform.children.ToList())
                if (ch.gameObject.activeSelf) Activate(ch.gameObject);
        }

        static void Wake(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                if (!behaviours.Contains(mb)) behaviours.Add(mb);
                Call(mb, "Awake");
            }
            if (mb && mb.enabledValue && mb.gameObject.activeInHierarchy)
            {
                Call(mb, "OnEnable");
                PendStart(mb);
            }
        }

        static void Deactivate(GameObject g)
        {
            foreach (var c in g.components.ToList())
                if (c is MonoBehaviour mb && mb && mb.awoken)
                {
                    if (mb.enabledValue) Call(mb, "OnDisable");
                    StopRoutines(mb);
                }
            foreach (var ch in g.transform.children.ToList())
                if (ch.gameObject.activeSelf) Deactivate(ch.gameObject);
        }

        internal static void PendStart(MonoBehaviour mb) { if (!mb.started && !pendingStart.Contains(mb)) pendingStart.Add(mb); }

        static void RunStarts()
        {
            while (pendingStart.Count > 0)
            {
                var list = pendingStart.ToList();
                pendingStart.Clear();
                foreach (var mb in list)
                    if (mb && !mb.started && mb.isActiveAndEnabled) { mb.started = true; Call(mb, "Start"); }
            }
        }

        internal static Component AddComponent(GameObject g, Type type, bool wake)
        {
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var req in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
                    if (req != null && !g.GetComponent(req)) AddComponent(g, req, wake);
            if (type == typeof(Transform)) return g.transform;
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = g;
            g.components.Add(c);
            Serialization.FillSerializable(c);
            if (wake && c is MonoBehaviour mb && g.activeInHierarchy) Wake(mb);
            return c;
        }

        // ---- coroutines and invokes -----------------------------------------------------------

        internal static Coroutine StartRoutine(MonoBehaviour mb, IEnumerator e, string method = null)
        {
            var r = new Routine { owner = mb, root = e, method = method };
            r.stack.Push(e);
            var co = new Coroutine { routine = r };
            if (!mb.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + mb.name + "' is inactive!");
                r.done = true;
                return co;
            }
            mb.routines.Add(r);
            routines.Add(r);
            Advance(r);
            return co;
        }

        static void StopRoutines(MonoBehaviour mb) { foreach (var r in mb.routines) r.stopped = true; mb.routines.Clear(); }

        static void Advance(Routine r)
        {
            r.waitFor = null;
            while (r.stack.Count > 0)
            {
                if (r.stopped || !r.owner) { r.done = true; return; }
                var top = r.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { LogException(e); r.done = true; return; }
                if (!more) { r.stack.Pop(); continue; }
                var cur = top.Current;
                r.resumeFrame = frame + 1;
                if (cur is WaitForSeconds ws) r.waitUntil = Time.time + ws.seconds;
                else if (cur is Coroutine c) { var inner = c.routine; r.waitFor = () => inner.done || inner.stopped; }
                else if (cur is AsyncOperation ao) r.waitFor = () => ao.isDone;
                else if (cur is IEnumerator ie) { r.stack.Push(ie); continue; }
                return;
            }
            r.done = true;
        }

        static void RunRoutines()
        {
            foreach (var r in routines.ToList())
            {
                if (r.done || r.stopped || !r.owner) { r.done = true; routines.Remove(r); r.owner?.routines.Remove(r); continue; }
                if (frame < r.resumeFrame || Time.time < r.waitUntil) continue;
                if (r.waitFor != null && !r.waitFor()) continue;
                r.waitUntil = float.MinValue;
                Advance(r);
            }
        }

        internal static void AddInvoke(MonoBehaviour mb, string method, float time, float repeat)
        {
            invokes.Add(new Inv { mb = mb, method = method, time = Time.time + time, repeat = repeat });
        }
        internal static void CancelInvoke(MonoBehaviour mb, string method)
        {
            foreach (var i in invokes.Where(i => i.mb == mb && (method == null || i.method == method))) i.cancelled = true;
        }
        static void RunInvokes()
        {
            foreach (var i in invokes.ToList())
            {
                if (i.cancelled || !i.mb) { invokes.Remove(i); continue; }
                if (Time.time < i.time) continue;
                if (i.repeat < 0) { invokes.Remove(i); i.cancelled = true; }
                else i.time += Math.Max(i.repeat, 0.0001f);
                Call(i.mb, i.method);
            }
        }

        // ---- destroy ---------------------------------------------------------------------------

        internal static void ScheduleDestroy(Object obj, float t) { destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t)); }

        static void RunDestroys()
        {
            foreach (var d in destroys.ToList())
                if (d.Value <= Time.time) { destroys.Remove(d); if (d.Key) DestroyNow(d.Key); }
        }

        internal static void DestroyNow(Object obj, bool log = true)
        {
            if (obj is GameObject g)
            {
                if (g.activeInHierarchy) Deactivate(g);
                var all = g.transform.SelfAndDescendants().ToList();
                foreach (var t in all)
                    foreach (var c in t.gameObject.components.ToList())
                        if (c is MonoBehaviour mb && mb.awoken) Call(mb, "OnDestroy");
                if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
                g.transform.parentValue = null;
                foreach (var t in all)
                {
                    // These "Destroyed" lines are printed to Output and kept in Lines. Unity
                    // prints nothing when it destroys an object.
                    if (log && !g.isPrefab) Log("Destroyed " + t.gameObject.name);
                    foreach (var c in t.gameObject.components) c.destroyed = true;
                    t.gameObject.destroyed = true;
                    objects.Remove(t.gameObject);
                }
            }
            else if (obj is Transform) Debug.LogError("Destroying the transform component is not allowed.");
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb && mb.awoken)
                {
                    if (mb.enabledValue && mb.gameObject.activeInHierarchy) Call(mb, "OnDisable");
                    StopRoutines(mb);
                    Call(mb, "OnDestroy");
                }
                c.go.components.Remove(c);
                c.destroyed = true;
            }
            else obj.destroyed = true;
        }

        // ---- instantiate ----------------------------------------------------------------------

        internal static Object Instantiate(Object original, Transform parent, Vector3? position, Quaternion? rotation)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            var srcGo = original as GameObject ?? (original as Component)?.gameObject;
            if (srcGo == null)
            {
                var copy = original.CloneShallow();
                copy.destroyed = false;
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>();
            var root = CloneTree(srcGo, map);
            foreach (var kv in map)
                if (kv.Key is Component sc && !(sc is Transform)) Serialization.CopyFields(sc, (Component)kv.Value, map);
            root.name = srcGo.name + "(Clone)";
            var rt = root.transform;
            if (parent != null)
            {
                rt.SetParent(parent, false);
                if (position.HasValue) { rt.position = position.Value; rt.rotation = rotation.Value; }
            }
            else
            {
                rt.position = position ?? srcGo.transform.position;
                rt.rotation = rotation ?? srcGo.transform.rotation;
            }
            foreach (var t in rt.SelfAndDescendants()) Register(t.gameObject);
            // The "Instantiated" line is printed here only; Unity's Instantiate prints nothing.
            Log("Instantiated " + root.name);
            if (root.activeInHierarchy) Activate(root);
            return original is GameObject ? root : map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var st = src.transform;
            var tr = (Transform)Activator.CreateInstance(st.GetType(), true);
            Serialization.CopyEngineFields(st, tr, map);
            tr.parentValue = null;
            tr.children = new List<Transform>();
            var g = new GameObject(src.name, true, tr) { tag = src.tag, layer = src.layer, activeSelfValue = src.activeSelfValue };
            g.isPrefab = false;
            map[src] = g;
            map[st] = tr;
            foreach (var c in src.components)
            {
                if (c is Transform || !c) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.go = g;
                g.components.Add(copy);
                map[c] = copy;
            }
            foreach (var ch in st.children)
            {
                var cg = CloneTree(ch.gameObject, map);
                cg.transform.parentValue = tr;
                tr.children.Add(cg.transform);
            }
            return g;
        }

        // ---- the frame ------------------------------------------------------------------------

        static IEnumerable<MonoBehaviour> Live()
        {
            behaviours.RemoveAll(b => b.destroyed);
            return behaviours.Where(b => b.started && b.isActiveAndEnabled).ToList();
        }

        static void Each(string message)
        {
            foreach (var mb in Live()) if (mb.isActiveAndEnabled) Call(mb, message);
        }

        /// <summary>Runs one frame of 1/60 s, as the player loop does.</summary>
        public static void Step()
        {
            frame++;
            Time.frameCount = frame;
            Time.unscaledDeltaTime = FrameTime;
            Time.unscaledTime += FrameTime;
            Time.deltaTime = FrameTime * Time.scale;
            Time.time += Time.deltaTime;
            RunStarts();
            fixedAccum += Time.deltaTime;
            var dt = Time.deltaTime;
            while (fixedAccum >= Time.fixedDeltaTime && Time.fixedDeltaTime > 0)
            {
                fixedAccum -= Time.fixedDeltaTime;
                Time.fixedTime += Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                Each("FixedUpdate");
                Physics.Simulate(Time.fixedDeltaTime);
                Time.deltaTime = dt;
                RunStarts();
            }
            Each("Update");
            RunRoutines();
            RunInvokes();
            Each("LateUpdate");
            // Cameras get only OnPreRender and OnRenderImage here, in that order, and nothing is
            // drawn. Unity also sends OnPreCull and OnPostRender and really renders each camera.
            foreach (var cam in FindObjectsOfType(typeof(Camera)).Cast<Camera>().Where(c => c.isActiveAndEnabled))
            {
                RenderTexture.active = cam.targetTexture;
                foreach (var mb in cam.GetComponents<MonoBehaviour>().Where(m => m.isActiveAndEnabled))
                {
                    Call(mb, "OnPreRender");
                    var m = FindMethod(mb.GetType(), "OnRenderImage", 2);
                    if (m != null) try { m.Invoke(mb, new object[] { cam.renderTarget, cam.targetTexture }); } catch (TargetInvocationException e) { LogException(e.InnerException); }
                }
                RenderTexture.active = null;
            }
            UI.Graphic.Tick();
            // OnGUI is called once per frame here. Unity calls it at least twice per frame, once
            // for the layout event and once for the repaint event, plus once for each input event.
            Each("OnGUI");
            RunDestroys();
            Input.EndFrame();
            SceneManager.ApplyPending();
        }

        public static void Run(float seconds) { for (int i = (int)Math.Round(seconds / FrameTime); i > 0 && !QuitRequested; i--) Step(); }
        public static void Frames(int n) { for (; n > 0 && !QuitRequested; n--) Step(); }

    }
}
