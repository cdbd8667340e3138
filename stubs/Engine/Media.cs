// Stand-in for Unity's audio, animation, lights, particles, rendering and immediate-mode GUI: plain
// components that keep their state and log what a player would hear or see happen.
using System;
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public class AudioClip : Object { public float length = 1f; }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute, loop, playOnAwake = true;
        public float volume = 1f, pitch = 1f;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// No sound is produced and isPlaying stays true until Stop, even for a clip that does not
        /// loop, whereas Unity clears it when the clip ends.
        /// </summary>
        public void Play() { isPlaying = true; Engine.Log("Audio " + name + ": play " + (clip ? clip.name : "(no clip)") + (mute ? " (muted)" : "")); }
        public void PlayOneShot(AudioClip c) { Engine.Log("Audio " + name + ": one shot " + (c ? c.name : "(no clip)") + (mute ? " (muted)" : "")); }
        /// <summary>
        /// volumeScale is ignored here; Unity scales the one shot's volume by it.
        /// </summary>
        public void PlayOneShot(AudioClip c, float volumeScale) { PlayOneShot(c); }
        public void Stop() { if (isPlaying) Engine.Log("Audio " + name + ": stop"); isPlaying = false; }
    }

    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
        public static bool pause { get; set; }
    }

    public class Animator : Behaviour
    {
        public Dictionary<string, float> floats = new Dictionary<string, float>();
        public string state;
        public void SetTrigger(string name) { Engine.Log("Animator " + this.name + ": trigger " + name); }
        public void SetFloat(string name, float value) { floats[name] = value; }
        public void Play(string stateName) { if (state != stateName) Engine.Log("Animator " + name + ": play " + stateName); state = stateName; }
        public void Stop() { state = null; Engine.Log("Animator " + name + ": stop"); }
    }

    public enum LightType { Spot = 0, Directional = 1, Point = 2, Area = 3 }

    public class Light : Behaviour
    {
        public float intensity = 1f, range = 10f, spotAngle = 30f;
        public Color color = Color.white;
        public LightType type = LightType.Point;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; Engine.Log("Particles " + name + ": play"); }
        public void Play(bool withChildren) { Play(); }
        public void Stop() { isPlaying = false; Engine.Log("Particles " + name + ": stop"); }
        public void Stop(bool withChildren) { Stop(); }
        public void Clear() { }
        public void Emit(int count) { Engine.Log("Particles " + name + ": emit " + count); }
    }

    public struct ParticleCollisionEvent
    {
        public Vector3 intersection, normal, velocity;
    }

    /// <summary>
    /// Any name gives a new shader here, where Unity's Shader.Find returns null for a shader it
    /// cannot find.
    /// </summary>
    public class Shader : Object { public static Shader Find(string name) { return new Shader { name = name }; } }

    public class Material : Object
    {
        public Color color = Color.white;
        int queue = -1;
        /// <summary>The material's own queue, or its shader's (Geometry, 2000) while that is -1.</summary>
        public int renderQueue { get { return queue < 0 ? 2000 : queue; } set { queue = value; } }
        public Shader shader;
        Dictionary<string, object> props = new Dictionary<string, object>();
        public Material() { }
        public Material(Material source) { name = source.name; color = source.color; queue = source.queue; shader = source.shader; }
        public Material(Shader shader) { this.shader = shader; }
        public void SetFloat(string name, float value) { props[name] = value; }
        public float GetFloat(string name) { object v; return props.TryGetValue(name, out v) ? (float)v : 0f; }
        public void SetColor(string name, Color value) { props[name] = value; if (name == "_Color") color = value; }
    }

    public class Renderer : Component
    {
        bool enabledValue = true;
        public Material sharedMaterial;
        Material instanced;
        public bool enabled { get { return enabledValue; } set { enabledValue = value; } }
        public Material material
        {
            get { if (instanced == null) { instanced = sharedMaterial != null ? new Material(sharedMaterial) : new Material(); sharedMaterial = instanced; } return instanced; }
            set { instanced = value; sharedMaterial = value; }
        }
        /// <summary>
        /// Only one material is returned here and a set keeps only the first entry, while Unity's
        /// materials holds every material of the renderer.
        /// </summary>
        public Material[] materials { get { return new[] { material }; } set { if (value != null && value.Length > 0) material = value[0]; } }
    }
    public class MeshRenderer : Renderer { }
    public class MeshFilter : Component { public Mesh mesh, sharedMesh; }

    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public int[] triangles = new int[0];
        public Vector3[] normals = new Vector3[0];
        public Vector4[] tangents = new Vector4[0];
        public Vector2[] uv = new Vector2[0];
        public Vector2[] uv2 = new Vector2[0];
        public Color[] colors = new Color[0];
        public void Clear() { vertices = new Vector3[0]; triangles = new int[0]; normals = new Vector3[0]; tangents = new Vector4[0]; uv = new Vector2[0]; uv2 = new Vector2[0]; colors = new Color[0]; }
    }

    public class Projector : Behaviour { public Material material; }

    public enum RenderingPath { UsePlayerSettings = -1, VertexLit = 0, Forward = 1, DeferredLighting = 2, DeferredShading = 3 }
    public enum RenderTextureFormat { ARGB32 = 0, Depth = 1, ARGBHalf = 2, Default = 7, DefaultHDR = 9 }

    public class Texture : Object { public int width, height; }

    public class RenderTexture : Texture
    {
        public static RenderTexture active { get; set; }
        public RenderTextureFormat format = RenderTextureFormat.Default;
        public int blits;
        public RenderTexture() { }
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
    }

    public static class Graphics
    {
        /// <summary>Copies source into dest (the screen when dest is null).</summary>
        public static void Blit(Texture source, RenderTexture dest)
        {
            var target = dest ?? RenderTexture.active;
            if (target != null) target.blits++;
            else Screen.blits++;
        }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f, nearClipPlane = 0.3f, farClipPlane = 1000f;
        public Rect rect = new Rect(0, 0, 1, 1);
        public RenderTexture targetTexture;
        public RenderingPath renderingPath = RenderingPath.UsePlayerSettings;
        /// <summary>
        /// UsePlayerSettings always resolves to Forward here, whereas Unity takes the path from the
        /// player settings.
        /// </summary>
        public RenderingPath actualRenderingPath { get { return renderingPath == RenderingPath.UsePlayerSettings ? RenderingPath.Forward : renderingPath; } }
        internal RenderTexture renderTarget = new RenderTexture(Screen.width, Screen.height, 24);
    }

    public static class Screen
    {
        public static int width = 1920, height = 1080;
        internal static int blits;
    }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public class GUIStyleState { public Color textColor = Color.black; }
    public class GUIStyle
    {
        public TextAnchor alignment;
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }

    public static class GUI
    {
        public static Color color = Color.white;
        /// <summary>The labels drawn this frame, by text.</summary>
        public static List<string> labels = new List<string>();
        static int labelFrame;
        public static void Label(Rect position, string text) { Label(position, text, null); }
        public static void Label(Rect position, string text, GUIStyle style)
        {
            if (labelFrame != Time.frameCount) { labels.Clear(); labelFrame = Time.frameCount; }
            labels.Add(text);
        }
    }
}
