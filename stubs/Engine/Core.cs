// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component,
// Behaviour, MonoBehaviour), its life cycle, coroutines, invokes and Time. Unity can't run here;
// this plays its part so the game's scripts run as the engine would call them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        internal int id = ++nextId;
        internal bool destroyed;
        string _name;

        public virtual string name { get { return _name; } set { _name = value; } }
        public int GetInstanceID() { return id; }
        public override string ToString() { return (name ?? "") + " (" + GetType().FullName + ")"; }
        public override bool Equals(object o) { return o is Object other ? this == other : o == null && !this; }
        public override int GetHashCode() { return id; }

        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            bool an = !a, bn = !b;
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }

        internal Object CloneShallow() { var o = (Object)MemberwiseClone(); o.id = ++nextId; return o; }

        public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Instantiate(original, null, null, null); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Engine.Instantiate(original, parent, null, null); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Engine.Instantiate(original, null, position, rotation); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object { return (T)Engine.Instantiate(original, parent, position, rotation); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Engine.Instantiate(original, null, position, rotation); }
        public static Object Instantiate(Object original) { return Engine.Instantiate(original, null, null, null); }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t) { if (obj) Engine.ScheduleDestroy(obj, t); }

        public static void DontDestroyOnLoad(Object target) { Engine.DontDestroyOnLoad(target); }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        public static Object FindObjectOfType(Type type) { return Engine.FindObjectsOfType(type).FirstOrDefault(); }
        public static T[] FindObjectsOfType<T>() where T : Object { return Engine.FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }
        public static Object[] FindObjectsOfType(Type type) { return Engine.FindObjectsOfType(type).ToArray(); }
    }

    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool activeSelfValue = true;
        internal bool awakeDone;
        internal Scene sceneValue;
        internal bool isPrefab;
        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            components.Add(new Transform { go = this });
            Engine.Register(this);
        }
        internal GameObject(string name, bool prefab, Transform transform)
        {
            this.name = name;
            isPrefab = prefab;
            transform.go = this;
            components.Add(transform);
            if (!prefab) Engine.Register(this);
        }

        public GameObject gameObject { get { return this; } }
        public Transform transform { get { return (Transform)components[0]; } }
        public bool activeSelf { get { return activeSelfValue; } }
        public bool activeInHierarchy
        {
            get
            {
                if (destroyed || isPrefab || !activeSelfValue) return false;
                var p = transform.parent;
                return p == null || p.gameObject.activeInHierarchy;
            }
        }
        public Scene scene { get { return sceneValue; } }
        public bool CompareTag(string t) { return tag == t; }

        public void SetActive(bool value)
        {
            if (activeSelfValue == value) return;
            bool was = activeInHierarchy;
            activeSelfValue = value;
            bool now = activeInHierarchy;
            if (was != now) Engine.ActiveChanged(this, now);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type) { return Engine.AddComponent(this, type, true); }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type) { return components.FirstOrDefault(c => c && type.IsInstanceOfType(c)); }
        public Component GetComponent(string type) { return components.FirstOrDefault(c => c && c.GetType().Name == type); }
        public T[] GetComponents<T>() { return components.Where(c => c && c is T).Cast<T>().ToArray(); }
        public Component[] GetComponents(Type type) { return components.Where(c => c && type.IsInstanceOfType(c)).ToArray(); }
        public T GetComponentInChildren<T>() { return transform.GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive) { return transform.GetComponentInChildren<T>(includeInactive); }
        public Component GetComponentInChildren(Type type) { return transform.GetComponentInChildren(type, false); }
        public T[] GetComponentsInChildren<T>() { return transform.GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return transform.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return transform.GetComponentInParent<T>(); }
        public static GameObject Find(string name) { return Engine.Find(name); }
        /// <summary>
        /// A tag that no object uses, even an undefined one, gives null here, whereas Unity throws
        /// for a tag that is not defined.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) { return Engine.ActiveObjects().FirstOrDefault(g => g.tag == tag); }
        public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.ActiveObjects().Where(g => g.tag == tag).ToArray(); }
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go == null ? null : go.transform; } }
        public override string name { get { return go == null ? base.name : go.name; } set { if (go != null) go.name = value; else base.name = value; } }
        public string tag { get { return go.tag; } set { go.tag = value; } }
        public bool CompareTag(string t) { return go.tag == t; }

        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public Component GetComponent(Type type) { return go.GetComponent(type); }
        public Component GetComponent(string type) { return go.GetComponent(type); }
        public T[] GetComponents<T>() { return go.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive) { return (T)(object)GetComponentInChildren(typeof(T), includeInactive); }
        public Component GetComponentInChildren(Type type) { return GetComponentInChildren(type, false); }
        public Component GetComponentInChildren(Type type, bool includeInactive)
        {
            return Descend(includeInactive).SelectMany(t => t.go.components).FirstOrDefault(c => c && type.IsInstanceOfType(c));
        }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return Descend(includeInactive).SelectMany(t => t.go.components).Where(c => c && c is T).Cast<T>().ToArray();
        }
        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent)
                if (t.go.activeInHierarchy || t == transform) { var c = t.go.GetComponent(typeof(T)); if (c) return (T)(object)c; }
            return default(T);
        }
        public T[] GetComponentsInParent<T>()
        {
            var list = new List<T>();
            // This stub collects from inactive parents too, whereas Unity's overload without
            // includeInactive leaves inactive objects out.
            for (var t = transform; t != null; t = t.parent) list.AddRange(t.go.GetComponents<T>());
            return list.ToArray();
        }
        IEnumerable<Transform> Descend(bool includeInactive)
        {
            if (!includeInactive && !go.activeInHierarchy) yield break;
            yield return transform;
            foreach (var c in transform.children.ToList())
                foreach (var d in c.Descend(includeInactive)) yield return d;
        }
    }

    public class Behaviour : Component
    {
        internal bool enabledValue = true;
        public bool enabled
        {
            get { return enabledValue; }
            set
            {
                if (enabledValue == value) return;
                enabledValue = value;
                if (go != null && go.activeInHierarchy && this is MonoBehaviour mb && mb.awoken)
                    Engine.Call(mb, value ? "OnEnable" : "OnDisable");
                if (value && go != null && go.activeInHierarchy && this is MonoBehaviour m2) Engine.PendStart(m2);
            }
        }
        public bool isActiveAndEnabled { get { return enabledValue && go != null && go.activeInHierarchy && !destroyed; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        internal List<Engine.Routine> routines = new List<Engine.Routine>();

        public static void print(object message) { Debug.Log(message); }

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartRoutine(this, routine); }
        public Coroutine StartCoroutine(string methodName, object value)
        {
            var m = Engine.FindMethod(GetType(), methodName, value == null ? 0 : 1);
            return StartCoroutine((IEnumerator)m.Invoke(this, value == null ? null : new[] { value }));
        }
        public void StopCoroutine(IEnumerator routine) { foreach (var r in routines.Where(r => r.root == routine)) r.stopped = true; }
        public void StopCoroutine(Coroutine routine) { if (routine != null) routine.routine.stopped = true; }
        public void StopCoroutine(string methodName) { foreach (var r in routines.Where(r => r.method == methodName)) r.stopped = true; }
        public void StopAllCoroutines() { foreach (var r in routines) r.stopped = true; }

        public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time, -1f); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.AddInvoke(this, methodName, time, repeatRate); }
        public void CancelInvoke() { Engine.CancelInvoke(this, null); }
        public void CancelInvoke(string methodName) { Engine.CancelInvoke(this, methodName); }
    }

    public class YieldInstruction { }
    public sealed class Coroutine : YieldInstruction { internal Engine.Routine routine; }
    public sealed class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }

    public static class Time
    {
        internal static float scale = 1f;
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float fixedTime { get; internal set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static int frameCount { get; internal set; }
        public static float timeScale { get { return scale; } set { scale = value; } }
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Log(message == null ? "Null" : message.ToString()); }
        /// <summary>
        /// context is dropped here, while Unity uses it to link the message to that object in the
        /// Console.
        /// </summary>
        public static void Log(object message, Object context) { Log(message); }
        /// <summary>
        /// Warnings and errors here become plain log lines with a text prefix, while Unity logs
        /// them under their own log type.
        /// </summary>
        public static void LogWarning(object message) { Engine.Log("Warning: " + message); }
        public static void LogWarning(object message, Object context) { LogWarning(message); }
        public static void LogError(object message) { Engine.Log("Error: " + message); }
        public static void LogError(object message, Object context) { LogError(message); }
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class RangeAttribute : Attribute { public float min, max; public RangeAttribute(float min, float max) { this.min = min; this.max = max; } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HeaderAttribute : Attribute { public string header; public HeaderAttribute(string header) { this.header = header; } }
    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0, m_Type1, m_Type2;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
        /// <summary>
        /// Unity also has a constructor taking a third type; here no constructor sets m_Type2.
        /// </summary>
        public RequireComponent(Type requiredComponent, Type requiredComponent2) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; }
    }
}

namespace UnityEngine.Serialization
{
    /// <summary>
    /// The old name is discarded here, unlike Unity's attribute, which keeps it in oldName.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class FormerlySerializedAsAttribute : Attribute { public FormerlySerializedAsAttribute(string oldName) { } }
}
