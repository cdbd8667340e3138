#if NETFX_CORE
using Windows.Storage;
#endif
 
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using System;
using SimpleJSON;

public class LocalizationManager {

 //reads json file string for corresponding language value
    private Dictionary<string, object> _languageData;
    private LocalizationManager () {
        LoadJson("en");
    }
    
    private static LocalizationManager _instance = null;
    public static LocalizationManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new LocalizationManager ();
            }
            return _instance;
        }
    }

 public void SetLanguage(string languageCode) {
                LoadJson(languageCode);
            }
        

 public string GetLocalizedValue (string key) {
            
            var keyUpper = key.ToUpper();
            if (_languageData != null && _languageData.ContainsKey (keyUpper)) {
                return _languageData[keyUpper].ToString();
                }

            else {
                return key;
                }
        }
        
 private void LoadJson(string languageCode) {
             TextAsset loadedText = Resources.Load(
                $"Languages/{languageCode}"
            ) as TextAsset;

            if (loadedText != null)
            {
                // cool JSONNode class (http://wiki.unity3d.com/index.php/SimpleJSON)
                var json = JSONNode.Parse(loadedText.text);
                IEnumerator enumerator = json.AsObject.GetEnumerator();
                
                _languageData = new Dictionary<string, object>();
                while (enumerator.MoveNext())
                {
                    var kv = (KeyValuePair<string, JSONNode>)enumerator.Current;
                    _languageData[kv.Key] = kv.Value.Value;
                }
            }
            
        }
}
