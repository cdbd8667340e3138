/*
 * Keeps the game's quality, audio and sensitivity options in a binary file. The private fields
 * cache the current state: GetGlobalSettings reads it from the engine, the music source and the
 * player's mouse look, and SetQualitySettingsInOptions copies it into the controls. ApplySettings
 * builds an OptionsSave from the controls, applies it and writes it. LoadFromFile reads the file,
 * applies it, merges the bindings, then refreshes the cache and the controls.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;

[Serializable]
public class QualityData {
  public string QualityLevelName = string.Empty;
  public int TextureQuality;
  public AntialiasingValues AntialiasingValues;
  public int Anisotropic;
  public int Vsync;
}

[Serializable]
public class OptionsSave 
{
  public float Volume;

  public float MusicVolume;

  public int VSyncCount;

  public int AnisotropicFiltering;

  public int AntiAliasing;

  public int MasterTextureLimit;
  public int QualityLevel;
  public float Sensitivity;

  public Dictionary<string, KeyCode> Bindings;
}

/// <summary>
/// The options panel: shows the current quality, audio and sensitivity settings in its controls,
/// applies them and keeps them, with the key bindings, in the options file.
/// </summary>
public class OptionsManager : MonoBehaviour
{
  public Slider volumeSlider;
  public Slider musicVolumeSlider;
  public Slider sensitivitySlider;
  public Dropdown qualityDropdown;
  public Dropdown textureQualityDropdown;
  public Dropdown antialiasingDropdown;
  public Dropdown anisotropicDropdown;
  public Toggle vsyncToggle;
  public AudioSource music;

  private QualityData currentQuality = new QualityData();
  private float volume;
  private float musicVolume = 1f;
  private float sensitivity = 2f;

  private string OptionsPath
  {
    get { return Application.persistentDataPath + "/options.gd"; }
  }

  // The player's MouseLook, or null in a scene without a player.
  private MouseLook PlayerMouseLook
  {
    get
    {
      FirstPersonController fpc = FindObjectOfType<FirstPersonController>();
      return fpc != null ? fpc.GetMouseLook : null;
    }
  }

  public void GetGlobalSettings()
  {
    // Stored as a name because SetQualitySettingsInOptions maps it back to a dropdown index.
    currentQuality.QualityLevelName = QualitySettings.names[QualitySettings.GetQualityLevel()];
    currentQuality.TextureQuality = QualitySettings.masterTextureLimit;
    currentQuality.AntialiasingValues = (AntialiasingValues)QualitySettings.antiAliasing;
    currentQuality.Anisotropic = (int)QualitySettings.anisotropicFiltering;
    currentQuality.Vsync = QualitySettings.vSyncCount;
    volume = AudioListener.volume;
    if(music != null) {
      musicVolume = music.volume;
    }
    MouseLook mouseLook = PlayerMouseLook;
    if(mouseLook != null) {
      sensitivity = mouseLook.XSensitivity;
    }
  }

  public void SetQualitySettingsInOptions()
  {
    // The dropdown index is the level's position in QualitySettings.names, the same index
    // ApplySettings passes to SetQualityLevel.
    qualityDropdown.value = Array.IndexOf(QualitySettings.names, currentQuality.QualityLevelName);
    textureQualityDropdown.value = currentQuality.TextureQuality;
    // The dropdown holds the enum member's position, not its number, so the cached value is mapped
    // back to an index; a value not in the enum gives -1.
    antialiasingDropdown.value = Array.IndexOf(Enum.GetValues(typeof(AntialiasingValues)), currentQuality.AntialiasingValues);
    anisotropicDropdown.value = currentQuality.Anisotropic;
    // Any vSyncCount above zero shows as on, and ApplySettings saves on as 1, so a count of 2
    // becomes 1 after applying.
    vsyncToggle.isOn = currentQuality.Vsync > 0;
    volumeSlider.value = volume;
    musicVolumeSlider.value = musicVolume;
    sensitivitySlider.value = sensitivity;
  }

  // The panel's apply button: applies what the controls show and writes it to the options file.
  public void ApplySettings()
  {
    OptionsSave save = new OptionsSave();
    save.QualityLevel = qualityDropdown.value;
    save.MasterTextureLimit = textureQualityDropdown.value;
    // This reverses the lookup used to fill the dropdown: the selected index picks the enum
    // member, and its number is what Apply gives QualitySettings.antiAliasing.
    save.AntiAliasing = (int)Enum.GetValues(typeof(AntialiasingValues)).GetValue(antialiasingDropdown.value);
    save.AnisotropicFiltering = anisotropicDropdown.value;
    save.VSyncCount = vsyncToggle.isOn ? 1 : 0;
    save.Volume = volumeSlider.value;
    save.MusicVolume = musicVolumeSlider.value;
    save.Sensitivity = sensitivitySlider.value;
    save.Bindings = InputManager.KeyBindings;
    Apply(save);

    // BinaryFormatter keeps the Bindings dictionary, which JsonUtility would drop.
    BinaryFormatter bf = new BinaryFormatter();
    // File.Create replaces any earlier options file.
    using (FileStream file = File.Create(OptionsPath))
    {
      bf.Serialize(file, save);
    }
  }

  // Applies the options file, if any, and adds its key bindings to InputManager.KeyBindings.
  public void LoadFromFile()
  {
    if(!File.Exists(OptionsPath)) {
      return;
    }
    try
    {
      BinaryFormatter bf = new BinaryFormatter();
      OptionsSave save;
      using (FileStream file = File.Open(OptionsPath, FileMode.Open))
      {
        save = (OptionsSave)bf.Deserialize(file);
      }
      Apply(save);
      // Saved bindings overwrite or add entries, and keys missing from the file keep their current
      // bindings.
      foreach(KeyValuePair<string, KeyCode> binding in save.Bindings) {
        InputManager.KeyBindings[binding.Key] = binding.Value;
      }
    }
    catch (Exception ex)
    {
      // An unreadable or corrupt file is only logged, and the controls are still refreshed below.
      Debug.Log(ex.Message);
    }
    // The controls are refreshed from the engine rather than from the file, so they show the
    // settings that took effect.
    GetGlobalSettings();
    SetQualitySettingsInOptions();
  }

  private void Apply(OptionsSave save)
  {
    // The quality level is set first because changing it resets the individual settings that
    // follow.
    QualitySettings.SetQualityLevel(save.QualityLevel);
    QualitySettings.masterTextureLimit = save.MasterTextureLimit;
    QualitySettings.antiAliasing = save.AntiAliasing;
    QualitySettings.anisotropicFiltering = (AnisotropicFiltering)save.AnisotropicFiltering;
    QualitySettings.vSyncCount = save.VSyncCount;
    AudioListener.volume = save.Volume;
    // musicVolume and sensitivity are cached even with no music source or player, so the controls
    // can still show them.
    musicVolume = save.MusicVolume;
    if(music != null) {
      music.volume = save.MusicVolume;
    }
    sensitivity = save.Sensitivity;
    MouseLook mouseLook = PlayerMouseLook;
    if(mouseLook != null) {
      mouseLook.XSensitivity = save.Sensitivity;
      mouseLook.YSensitivity = save.Sensitivity;
    }
  }
}
