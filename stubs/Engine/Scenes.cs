// Stand-in for Unity's SceneManager and its scene files. A scenes folder holds one JSON file a
// scene; the build index is the file's place in name order. A file lists objects (name, tag,
// layer, active, position, rotation, scale, components with field values, children) and prefabs
// kept out of the scene for Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using UnityEngine.Events;
using UnityEngine.StandIn;

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// LoadScene only records a pending build index, and ApplyPending carries out the load. Load
    /// destroys every root object not in the DontDestroyOnLoad scene, builds the file's objects,
    /// activates the active roots and raises sceneLoaded. SceneFile.Load creates all objects and
    /// prefabs first and queues each component field, setting them only afterwards, so a field can
    /// name by path an object that appears later in the file. Prefabs are built but not returned as
    /// roots, so Load never activates them.
    /// </summary>
    public enum LoadSceneMode { Single = 0, Additive = 1 }

    public struct Scene
    {
        internal int handleValue, index;
        internal string nameValue;
        public int handle { get { return handleValue; } }
        public string name { get { return nameValue; } }
        public int buildIndex { get { return index; } }
        public bool isLoaded { get { return handleValue != 0; } }
        public bool IsValid() { return handleValue != 0; }
    }

    public static class SceneManager
    {
        internal static Scene active;
        internal static Scene dontDestroyScene = new Scene { handleValue = -1, index = -1, nameValue = "DontDestroyOnLoad" };
        static int nextHandle = 1;
        static int pending = -1;
        static AsyncOperation pendingOp;
        internal static string[] files = new string[0];

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        internal static void Reset() { active = default(Scene); pending = -1; pendingOp = null; sceneLoaded = null; }

        public static int sceneCountInBuildSettings { get { return files.Length; } }
        public static Scene GetActiveScene() { return active; }

        public static void LoadScene(int sceneBuildIndex) { LoadScene(sceneBuildIndex, LoadSceneMode.Single); }
        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode)
        {
            if (sceneBuildIndex < 0 || sceneBuildIndex >= files.Length) { Debug.LogError("Scene with build index " + sceneBuildIndex + " couldn't be loaded because it is not in the build settings"); return; }
            // The mode is dropped: every load replaces the scene, and sceneLoaded always reports
            // Single, unlike Unity's additive loading.
            pending = sceneBuildIndex;
        }
        public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }
        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            int i = Array.FindIndex(files, f => Path.GetFileNameWithoutExtension(f) == sceneName);
            if (i < 0) { Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings"); return; }
            LoadScene(i, mode);
        }
        /// <summary>
        /// The operation completes as soon as the pending load is applied; setting
        /// allowSceneActivation to false does not hold it back as it does in Unity.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) { LoadScene(sceneBuildIndex); return pendingOp = new AsyncOperation(); }
        public static AsyncOperation LoadSceneAsync(string sceneName) { LoadScene(sceneName); return pendingOp = new AsyncOperation(); }

        internal static void ApplyPending()
        {
            if (pending < 0) return;
            int i = pending;
            pending = -1;
            var op = pendingOp;
            pendingOp = null;
            Load(i);
            if (op != null) { op.progress = 1f; op.isDone = true; }
        }

        /// <summary>Unloads the scene's objects (all but DontDestroyOnLoad ones) and loads the scene file at that build index.</summary>
        internal static void Load(int index)
        {
            foreach (var g in Engine.objects.Where(o => o.transform.parent == null && o.sceneValue.handleValue != -1).ToList())
                if (g) Engine.DestroyNow(g, false);
            active = new Scene { handleValue = nextHandle++, index = index, nameValue = Path.GetFileNameWithoutExtension(files[index]) };
            Engine.Log("Loading scene " + active.name + " (" + index + ")");
            var roots = SceneFile.Load(files[index]);
            foreach (var g in roots) if (g && g.activeSelf) Engine.Activate(g);
            try { sceneLoaded?.Invoke(active, LoadSceneMode.Single); }
            catch (Exception e) { Engine.LogException(e); }
        }
    }

    /// <summary>Reads a scene file: creates its objects and prefabs, then sets the components' fields.</summary>
    public static class SceneFile
    {
        class Pending { internal object target; internal MemberInfo member; internal JsonElement value; }

        public static List<GameObject> Load(string path)
        {
            var doc = JsonDocument.Parse(File.ReadAllText(path), new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true });
            var sets = new List<Pending>();
            var roots = new List<GameObject>();
            var prefabs = new List<GameObject>();
            JsonElement list;
            if (doc.RootElement.TryGetProperty("objects", out list))
                foreach (var o in list.EnumerateArray()) roots.Add(Make(o, null, false, sets));
            if (doc.RootElement.TryGetProperty("prefabs", out list))
                foreach (var o in list.EnumerateArray()) prefabs.Add(Make(o, null, true, sets));
            var ctx = new Context { roots = roots, prefabs = prefabs };
            foreach (var s in sets)
            {
                try { SetMember(s.target, s.member, Convert(s.value, MemberType(s.member), ctx)); }
                catch (Exception e) { throw new InvalidDataException(path + ": " + s.member.Name + ": " + e.Message, e); }
            }
            return roots;
        }

        static GameObject Make(JsonElement o, Transform parent, bool prefab, List<Pending> sets)
        {
            string name = Str(o, "name") ?? "GameObject";
            var comps = o.TryGetProperty("components", out var cl) ? cl.EnumerateArray().ToList() : new List<JsonElement>();
            bool rect = comps.Any(c => Str(c, "type") == "RectTransform");
            var tr = rect ? new RectTransform() : new Transform();
            var g = prefab ? new GameObject(name, true, tr) : new GameObject(name, false, tr);
            g.tag = Str(o, "tag") ?? "Untagged";
            if (o.TryGetProperty("layer", out var layer)) g.layer = layer.ValueKind == JsonValueKind.Number ? layer.GetInt32() : LayerMask.NameToLayer(layer.GetString());
            if (o.TryGetProperty("active", out var active)) g.activeSelfValue = active.GetBoolean();
            if (parent != null) { tr.parentValue = parent; parent.children.Add(tr); }
            if (o.TryGetProperty("position", out var p)) tr.localPositionValue = (Vector3)Convert(p, typeof(Vector3), null);
            if (o.TryGetProperty("rotation", out var r)) tr.localRotationValue = Quaternion.Euler((Vector3)Convert(r, typeof(Vector3), null));
            if (o.TryGetProperty("scale", out var sc)) tr.localScaleValue = (Vector3)Convert(sc, typeof(Vector3), null);
            foreach (var c in comps)
            {
                var typeName = Str(c, "type");
                var type = FindType(typeName);
                if (type == null) throw new InvalidDataException("unknown component type " + typeName);
                var comp = type == typeof(Transform) || type == typeof(RectTransform) ? tr : Engine.AddComponent(g, type, false);
                foreach (var prop in c.EnumerateObject())
                {
                    if (prop.Name == "type") continue;
                    var m = FindMember(type, prop.Name);
                    if (m == null) throw new InvalidDataException(typeName + " has no field " + prop.Name);
                    sets.Add(new Pending { target = comp, member = m, value = prop.Value });
                }
            }
            if (o.TryGetProperty("children", out var ch))
                foreach (var c in ch.EnumerateArray()) Make(c, tr, prefab, sets);
            return g;
        }

        static string Str(JsonElement o, string key) { return o.TryGetProperty(key, out var v) ? v.GetString() : null; }

        static Dictionary<string, Type> types;
        public static Type FindType(string name)
        {
            if (types == null)
            {
                types = new Dictionary<string, Type>();
                try { Assembly.Load("Assembly-CSharp"); } catch (Exception) { }
                foreach (var a in AppDomain.CurrentDomain.GetAssemblies())
                {
                    Type[] ts;
                    try { ts = a.GetTypes(); } catch (ReflectionTypeLoadException e) { ts = e.Types.Where(t => t != null).ToArray(); }
                    foreach (var t in ts)
                        if (typeof(Component).IsAssignableFrom(t) || t.IsEnum)
                        {
                            if (!types.ContainsKey(t.Name) || t.Assembly.GetName().Name == "Assembly-CSharp") types[t.Name] = t;
                            if (t.FullName != null) types[t.FullName] = t;
                        }
                }
            }
            Type found;
            return types.TryGetValue(name, out found) ? found : null;
        }

        public static MemberInfo FindMember(Type type, string name)
        {
            const BindingFlags f = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            for (var t = type; t != null; t = t.BaseType)
            {
                var field = t.GetField(name, f | BindingFlags.DeclaredOnly);
                if (field != null) return field;
                var prop = t.GetProperty(name, f | BindingFlags.DeclaredOnly);
                if (prop != null && prop.CanWrite) return prop;
            }
            return null;
        }
        public static Type MemberType(MemberInfo m) { return m is FieldInfo fi ? fi.FieldType : ((PropertyInfo)m).PropertyType; }
        public static void SetMember(object target, MemberInfo m, object value)
        {
            if (m is FieldInfo fi) fi.SetValue(target, value); else ((PropertyInfo)m).SetValue(target, value);
        }

        public class Context
        {
            internal List<GameObject> roots, prefabs;
            internal Dictionary<string, Object> assets = new Dictionary<string, Object>();
            public GameObject FindObject(string path)
            {
                var g = Walk(roots, path);
                if (g == null) g = Walk(prefabs, path);
                return g;
            }
            static GameObject Walk(List<GameObject> list, string path)
            {
                var parts = path.Split('/');
                var g = list.FirstOrDefault(x => x && x.name == parts[0]);
                for (int i = 1; i < parts.Length && g != null; i++) g = g.transform.Find(parts[i])?.gameObject;
                return g;
            }
        }

        /// <summary>Converts a scene file value to a field's type; objects are found by path in the context.</summary>
        public static object Convert(JsonElement v, Type t, Context ctx)
        {
            if (v.ValueKind == JsonValueKind.Null) return null;
            if (t == typeof(string)) return v.ValueKind == JsonValueKind.String ? v.GetString() : v.GetRawText();
            if (t == typeof(bool)) return v.GetBoolean();
            if (t == typeof(int)) return v.GetInt32();
            if (t == typeof(float)) return v.GetSingle();
            if (t == typeof(double)) return v.GetDouble();
            if (t == typeof(long)) return v.GetInt64();
            if (t.IsEnum) return v.ValueKind == JsonValueKind.Number ? Enum.ToObject(t, v.GetInt32()) : Enum.Parse(t, v.GetString());
            if (t == typeof(LayerMask)) return (LayerMask)(v.ValueKind == JsonValueKind.Number ? v.GetInt32() : LayerMask.GetMask(v.EnumerateArray().Select(x => x.GetString()).ToArray()));
            var f = v.ValueKind == JsonValueKind.Array && v.EnumerateArray().All(x => x.ValueKind == JsonValueKind.Number) ? v.EnumerateArray().Select(x => x.GetSingle()).ToArray() : null;
            if (t == typeof(Vector3)) return new Vector3(f[0], f[1], f.Length > 2 ? f[2] : 0);
            if (t == typeof(Vector2)) return new Vector2(f[0], f[1]);
            if (t == typeof(Vector4)) return new Vector4(f[0], f[1], f[2], f[3]);
            if (t == typeof(Quaternion)) return Quaternion.Euler(f[0], f[1], f[2]);
            if (t == typeof(Color)) return new Color(f[0], f[1], f[2], f.Length > 3 ? f[3] : 1);
            if (t == typeof(Rect)) return new Rect(f[0], f[1], f[2], f[3]);
            if (t == typeof(AnimationCurve)) return new AnimationCurve(v.EnumerateArray().Select(k => { var a = k.EnumerateArray().Select(x => x.GetSingle()).ToArray(); return a.Length > 2 ? new Keyframe(a[0], a[1], a[2], a[3]) : new Keyframe(a[0], a[1]); }).ToArray());
            if (typeof(UnityEventBase).IsAssignableFrom(t))
            {
                var ev = (UnityEventBase)Activator.CreateInstance(t);
                foreach (var call in v.EnumerateArray())
                {
                    var target = ctx.FindObject(call.GetProperty("target").GetString());
                    ev.AddPersistent(target, Str(call, "component"), call.GetProperty("method").GetString(), call.TryGetProperty("arg", out var arg) ? arg : (JsonElement?)null, ctx);
                }
                return ev;
            }
            if (t.IsArray)
            {
                var items = v.EnumerateArray().Select(x => Convert(x, t.GetElementType(), ctx)).ToArray();
                var a = Array.CreateInstance(t.GetElementType(), items.Length);
                for (int i = 0; i < items.Length; i++) a.SetValue(items[i], i);
                return a;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var l = (IList)Activator.CreateInstance(t);
                foreach (var x in v.EnumerateArray()) l.Add(Convert(x, t.GetGenericArguments()[0], ctx));
                return l;
            }
            if (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t))
            {
                var g = ctx.FindObject(v.GetString());
                if (g == null) throw new InvalidDataException("no object at path " + v.GetString());
                if (t == typeof(GameObject)) return g;
                var c = g.GetComponent(t);
                if (c == null) throw new InvalidDataException(v.GetString() + " has no " + t.Name);
                return c;
            }
            if (typeof(Object).IsAssignableFrom(t) && v.ValueKind == JsonValueKind.String)
            {
                var key = t.FullName + ":" + v.GetString();
                Object asset;
                if (!ctx.assets.TryGetValue(key, out asset))
                {
                    asset = (Object)Activator.CreateInstance(t, true);
                    asset.name = v.GetString();
                    ctx.assets[key] = asset;
                }
                return asset;
            }
            if (v.ValueKind == JsonValueKind.Object)
            {
                var o = Activator.CreateInstance(t, true);
                foreach (var p in v.EnumerateObject()) SetMember(o, FindMember(t, p.Name), Convert(p.Value, MemberType(FindMember(t, p.Name)), ctx));
                return o;
            }
            return System.Convert.ChangeType(v.GetRawText(), t, CultureInfo.InvariantCulture);
        }
    }
}

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
    }
}

namespace UnityEngine.StandIn
{
    /// <summary>Opens a scenes folder as the build's scene list and loads build scene 0.</summary>
    public static class Scenes
    {
        public static void Open(string folder)
        {
            SceneManagement.SceneManager.files = Directory.GetFiles(folder, "*.json").OrderBy(f => Path.GetFileName(f), StringComparer.Ordinal).ToArray();
            if (SceneManagement.SceneManager.files.Length == 0) throw new FileNotFoundException("no scene files in " + folder);
            SceneManagement.SceneManager.Load(0);
        }
    }
}
