// Stand-in for Unity's UI (UnityEngine.UI), its events (UnityEngine.Events, UnityEngine.EventSystems)
// and TextMesh Pro's text: graphics with colour and a fading alpha, buttons, input fields and text.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    /// <summary>Persistent calls (wired in a scene file) and runtime listeners.</summary>
    public abstract class UnityEventBase
    {
        internal List<Action<object>> persistent = new List<Action<object>>();

        /// <summary>Wires a call as a scene would: a method of a component (or the object) with an optional fixed argument.</summary>
        internal void AddPersistent(GameObject target, string component, string method, JsonElement? arg, SceneFile.Context ctx)
        {
            persistent.Add(dynamicArg =>
            {
                object t = component == null ? (object)target : target.GetComponent(SceneFile.FindType(component));
                var m = t.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public).FirstOrDefault(x => x.Name == method && x.GetParameters().Length == (arg.HasValue || dynamicArg != null ? 1 : 0))
                    ?? t.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public).First(x => x.Name == method);
                var ps = m.GetParameters();
                object a = ps.Length == 0 ? null : arg.HasValue ? SceneFile.Convert(arg.Value, ps[0].ParameterType, ctx) : dynamicArg;
                try { m.Invoke(t, ps.Length == 0 ? null : new[] { a }); }
                catch (TargetInvocationException e) { Engine.LogException(e.InnerException); }
            });
        }
        protected void InvokePersistent(object arg) { foreach (var p in persistent.ToList()) p(arg); }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void RemoveListener(UnityAction call) { listeners.Remove(call); }
        public void Invoke()
        {
            InvokePersistent(null);
            foreach (var l in listeners.ToList()) l();
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
        public void RemoveListener(UnityAction<T0> call) { listeners.Remove(call); }
        public void RemoveAllListeners() { listeners.Clear(); }
        public void Invoke(T0 arg0)
        {
            InvokePersistent(arg0);
            foreach (var l in listeners.ToList()) l(arg0);
        }
    }
}

namespace UnityEngine.EventSystems
{
    public enum PointerButton { Left, Right, Middle }
    public class BaseEventData { }
    public class PointerEventData : BaseEventData
    {
        public PointerButton button;
        public GameObject pointerPress;
        public int clickCount = 1;
    }
    public interface IEventSystemHandler { }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
}

namespace UnityEngine.UI
{
    public class CanvasRenderer : Component
    {
        float alpha = 1f;
        internal float fadeFrom, fadeTo, fadeStart, fadeDuration = -1f;
        internal bool fadeRealtime;
        public float GetAlpha() { return alpha; }
        /// <summary>
        /// Setting the alpha also cancels any fade in this stub. In Unity a running CrossFadeAlpha
        /// tween keeps setting the alpha after SetAlpha and overwrites it.
        /// </summary>
        public void SetAlpha(float a) { alpha = a; fadeDuration = -1f; }
        internal void Tick()
        {
            if (fadeDuration < 0) return;
            float now = fadeRealtime ? Time.unscaledTime : Time.time;
            float t = fadeDuration <= 0 ? 1f : Mathf.Clamp01((now - fadeStart) / fadeDuration);
            alpha = Mathf.Lerp(fadeFrom, fadeTo, t);
            if (t >= 1f) fadeDuration = -1f;
        }
    }

    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
        internal static List<CanvasRenderer> fading = new List<CanvasRenderer>();
        public CanvasRenderer canvasRenderer
        {
            get
            {
                var c = GetComponent<CanvasRenderer>();
                return c != null ? c : gameObject.AddComponent<CanvasRenderer>();
            }
        }
        /// <summary>Fades the rendered alpha to alpha over duration seconds (scaled time unless ignoreTimeScale).</summary>
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            var cr = canvasRenderer;
            cr.fadeFrom = cr.GetAlpha(); cr.fadeTo = alpha; cr.fadeDuration = duration; cr.fadeRealtime = ignoreTimeScale;
            cr.fadeStart = ignoreTimeScale ? Time.unscaledTime : Time.time;
            if (!fading.Contains(cr)) fading.Add(cr);
            if (duration <= 0) cr.Tick();
        }
        internal static void Tick()
        {
            fading.RemoveAll(c => !c);
            foreach (var c in fading.ToList()) c.Tick();
        }
    }

    public class MaskableGraphic : Graphic { }
    public class Image : MaskableGraphic { }

    public class Selectable : MonoBehaviour { public bool interactable = true; }

    /// <summary>
    /// This Button handles no pointer input. Unity's Button implements IPointerClickHandler and
    /// invokes onClick only when it is active and interactable, whereas here onClick runs only when
    /// code calls Invoke.
    /// </summary>
    public class Button : Selectable
    {
        [Serializable] public class ButtonClickedEvent : Events.UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class InputField : Selectable
    {
        [Serializable] public class SubmitEvent : Events.UnityEvent<string> { }
        public string text = "";
        public SubmitEvent onEndEdit = new SubmitEvent();
    }
}

namespace TMPro
{
    public class TMP_Text : UnityEngine.UI.MaskableGraphic { public string text = ""; }
    public class TextMeshProUGUI : TMP_Text { }
}
