using System;
using System.Collections.Generic;
using UnityEngine;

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

  /// <summary>
  /// Unity's serializer skips Dictionary fields, so Bindings is left out by JsonUtility and the
  /// inspector.
  /// </summary>
  public Dictionary<string, KeyCode> Bindings;
}
