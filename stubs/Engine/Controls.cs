// Stand-in for Unity's UI value controls (UnityEngine.UI Slider, Toggle and Dropdown) that the
// options panel reads and sets: each keeps its value, set from a scene file, by the game or by a
// script's "call <object> Slider set_value 0.5".
namespace UnityEngine.UI
{
    public class Slider : Selectable { public float value { get; set; } }

    public class Toggle : Selectable { public bool isOn { get; set; } }

    public class Dropdown : Selectable { public int value { get; set; } }
}
