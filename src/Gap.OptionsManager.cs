// TEMPORARY placeholder so the rest builds; replaced by the real class (issue 6).
public partial class OptionsManager : UnityEngine.MonoBehaviour { public void GetGlobalSettings(){} public void SetQualitySettingsInOptions(){} public void LoadFromFile(){} }
