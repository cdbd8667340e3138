// Stand-in for Unity's Application, PlayerPrefs, Resources, TextAsset, LayerMask and
// QualitySettings. persistentDataPath comes from the UNITY_PERSISTENT_DATA_PATH environment
// variable (default: a "Program" folder under the user's local application data); PlayerPrefs are
// kept in PlayerPrefs.json there; Resources and the layer names are read from the build output.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public static class Application
    {
        static string path;
        public static string persistentDataPath
        {
            get
            {
                if (path == null)
                {
                    path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                    if (string.IsNullOrEmpty(path)) path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Program");
                    Directory.CreateDirectory(path);
                }
                return path;
            }
            internal set { path = value; }
        }
        public static void Quit() { Engine.Log("Quit"); Engine.QuitRequested = true; }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, JsonElement> values;
        static string file;
        static Dictionary<string, JsonElement> Values
        {
            get
            {
                var f = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
                if (values == null || file != f)
                {
                    file = f;
                    values = File.Exists(f) ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(f)) : new Dictionary<string, JsonElement>();
                }
                return values;
            }
        }
        /// <summary>
        /// Unlike Unity, which writes prefs to disk on Save or on quit, this stub rewrites the JSON
        /// file on every set.
        /// </summary>
        static void Set(string key, object value) { Values[key] = JsonSerializer.SerializeToElement(value); Save(); }
        public static void Save() { File.WriteAllText(Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"), JsonSerializer.Serialize(Values)); }
        public static void SetString(string key, string value) { Set(key, value); }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { JsonElement v; return Values.TryGetValue(key, out v) && v.ValueKind == JsonValueKind.String ? v.GetString() : defaultValue; }
        internal static void Reset() { values = null; }
    }

    public class TextAsset : Object
    {
        public string text { get; private set; }
        public TextAsset(string text) { this.text = text; }
    }

    public static class Resources
    {
        /// <summary>Loads a TextAsset from the build output's Resources folder (any extension), or null.</summary>
        public static Object Load(string path)
        {
            var dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
            if (!Directory.Exists(dir)) return null;
            var f = Directory.GetFiles(dir, Path.GetFileName(path) + ".*").OrderBy(x => x).FirstOrDefault();
            // Any match loads as a TextAsset of the file's text, whereas Unity's Resources.Load
            // returns whatever asset type is at the path.
            return f == null ? null : new TextAsset(File.ReadAllText(f)) { name = Path.GetFileName(path) };
        }
    }

    public struct LayerMask
    {
        static string[] names;
        public int value;
        public static implicit operator int(LayerMask m) { return m.value; }
        public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }

        /// <summary>The project's layer list (ProjectSettings/Layers.txt in the build output, one name a line, index = line).</summary>
        static string[] Names
        {
            get
            {
                if (names == null)
                {
                    var f = Path.Combine(AppContext.BaseDirectory, "ProjectSettings", "Layers.txt");
                    names = File.Exists(f) ? File.ReadAllLines(f) : new string[0];
                }
                return names;
            }
        }
        public static int NameToLayer(string layerName) { return Array.IndexOf(Names, layerName); }
        public static int GetMask(params string[] layerNames) { int m = 0; foreach (var n in layerNames) { int l = NameToLayer(n); if (l >= 0) m |= 1 << l; } return m; }
    }

    public enum AnisotropicFiltering { Disable = 0, Enable = 1, ForceEnable = 2 }

    public static class QualitySettings
    {
        /// <summary>
        /// These names are fixed here, while Unity lists the project's own quality levels.
        /// </summary>
        public static string[] names = { "Very Low", "Low", "Medium", "High", "Very High", "Ultra" };
        static int level = 5;
        public static int vSyncCount { get; set; } = 1;
        public static AnisotropicFiltering anisotropicFiltering { get; set; } = AnisotropicFiltering.Enable;
        public static int antiAliasing { get; set; } = 2;
        public static int masterTextureLimit { get; set; }
        public static int GetQualityLevel() { return level; }
        public static void SetQualityLevel(int index) { level = Mathf.Clamp(index, 0, names.Length - 1); }
        /// <summary>
        /// applyExpensiveChanges is ignored here; Unity uses it to decide whether to apply costly
        /// changes right away.
        /// </summary>
        public static void SetQualityLevel(int index, bool applyExpensiveChanges) { SetQualityLevel(index); }
    }
}
