/*
 * Holds the player's key bindings and the pause menu for a scene. Start loads the saved language,
 * has the options manager reload its settings, copies any stored bindings into the static KeyCode
 * fields and wires each input field to its rebinding handler. The static KeyCode fields are the
 * live bindings that gameplay scripts such as the first-person controller poll each frame, while
 * KeyBindings is a name-to-key table shared across scenes. Update opens and closes the menu on
 * Escape, which pauses by changing Time.timeScale and swaps the camera, HUD, cursor lock and audio
 * listener.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using UnityEngine.SceneManagement;
using UnityStandardAssets.Characters.FirstPerson;
using TMPro;
using System;

public class InputManager : MonoBehaviour
{

	/// <summary>
	/// When true, the menu cannot be closed and time starts nearly stopped.
	/// </summary>
	public bool isscene0;
	//buttons input to respond for interaction
	[SerializeField] private GameObject menu;
	[SerializeField] private GameObject gameCamera;
	[SerializeField] private GameObject HUD;
	[SerializeField] private AudioListener playeral;
 /// <summary>
 /// Live bindings read directly by other scripts; the initializers are the defaults until a stored
 /// binding or a field edit replaces them.
 /// </summary>
 public static KeyCode Run = KeyCode.LeftShift;
 public static KeyCode Reload = KeyCode.R;
 public static KeyCode Fire = KeyCode.Mouse0;
 public static KeyCode Dynamite = KeyCode.G;
 public static KeyCode Flashlight = KeyCode.F;
 public static KeyCode Kick = KeyCode.Z;
 public static KeyCode Jump = KeyCode.Space;

 [SerializeField] private InputField runInputField;
 [SerializeField] private InputField reloadInputField;
 [SerializeField] private InputField fireInputField;
 [SerializeField] private InputField jumpInputField;
 [SerializeField] private InputField dynamiteInputField;
 [SerializeField] private InputField flashlightInputField;
 [SerializeField] private InputField kickInputField;
 
 /// <summary>
 /// Static, so it outlives scene loads; each handler writes its action name here after every edit.
 /// </summary>
 public static Dictionary<string, KeyCode> KeyBindings = new Dictionary<string, KeyCode>();
 public FirstPersonController FPC;
 private MouseLook _mouseLook;
 private PlayerHealth playerHealth;
 /// <summary>
 /// Maps each menu text object to the key it showed on the first language pass, so later passes
 /// translate from the key and not from already translated text.
 /// </summary>
 private Dictionary<TextMeshProUGUI, string> _localizationKeys;

private void Start() {
	if (isscene0){
	// A timeScale of 0.001 leaves scaled time running at a thousandth of normal speed.
	Time.timeScale = 0.001f;}
	//Initializing language system
     string languageCode = PlayerPrefs.GetString("CurrentLanguage", "en");
     ChangeLanguage(languageCode);

	// The table is emptied before the options manager loads, so the checks below only see entries
	// added from this point on.
	KeyBindings.Clear();
     
     MainMenu mmenu = menu.GetComponent<MainMenu>();
           if(mmenu)
            {
            OptionsManager om = mmenu.OptionsMgr;
                    if(om)
                    {
                        om.GetGlobalSettings();
                        om.SetQualitySettingsInOptions();
                        om.LoadFromFile();               
                    }
            }
    if (FPC != null)
        playerHealth = FPC.GetComponent<PlayerHealth>();

	//script that will update the screen with the correct input value.
    if (KeyBindings.ContainsKey("Run")) {
     runInputField.text = Enum.GetName(typeof(KeyCode), KeyBindings["Run"]); //input fields will take in players predefined values
     Run = KeyBindings["Run"]; // applying the stored binding
    }
    // onEndEdit fires when editing finishes, so a binding changes only once the player commits the
    // text.
    runInputField.onEndEdit.AddListener(delegate {ChangeRunButton(runInputField); }); // adding listener to the input fields to detect user input
         
    if (KeyBindings.ContainsKey("Reload")) {
     reloadInputField.text = Enum.GetName(typeof(KeyCode), KeyBindings["Reload"]);
     Reload = KeyBindings["Reload"];
    }
    reloadInputField.onEndEdit.AddListener(delegate {ChangeReloadButton(reloadInputField); });
         
    if (KeyBindings.ContainsKey("Fire")) {
     fireInputField.text = Enum.GetName(typeof(KeyCode), KeyBindings["Fire"]);
     Fire = KeyBindings["Fire"];
    }
    fireInputField.onEndEdit.AddListener(delegate {ChangeFireButton(fireInputField); });
         
    if (KeyBindings.ContainsKey("Jump")) {
     jumpInputField.text = Enum.GetName(typeof(KeyCode), KeyBindings["Jump"]);
     Jump = KeyBindings["Jump"];
    }
    jumpInputField.onEndEdit.AddListener(delegate {ChangeJumpButton(jumpInputField); });
         
    if (KeyBindings.ContainsKey("Dynamite")) {
     dynamiteInputField.text = Enum.GetName(typeof(KeyCode), KeyBindings["Dynamite"]);
     Dynamite = KeyBindings["Dynamite"];
    }
    dynamiteInputField.onEndEdit.AddListener(delegate {ChangeDynamiteButton(dynamiteInputField); });
         
    if (KeyBindings.ContainsKey("Flashlight")) {
     flashlightInputField.text = Enum.GetName(typeof(KeyCode), KeyBindings["Flashlight"]);
     Flashlight = KeyBindings["Flashlight"];
    }
    flashlightInputField.onEndEdit.AddListener(delegate {ChangeFlashLightButton(flashlightInputField); });

	if (KeyBindings.ContainsKey("Kick")) {
     kickInputField.text = Enum.GetName(typeof(KeyCode), KeyBindings["Kick"]);
     Kick = KeyBindings["Kick"];}
   kickInputField.onEndEdit.AddListener(delegate {ChangeKickButton(kickInputField); });

   } 
 /// <summary>
 /// Saves the code to PlayerPrefs, reloads the language table, then rewrites every menu text,
 /// inactive children included, from its recorded key.
 /// </summary>
 public void ChangeLanguage(string languageCode)
 {
     // update current language
     PlayerPrefs.SetString("CurrentLanguage", languageCode);
     // update the localization manager
     LocalizationManager.Instance.SetLanguage(languageCode);
     
     // create a dict mapping textboxes to localization keys on the first pass
     bool firstPass = false;
     if (_localizationKeys == null)
     {
         _localizationKeys = new Dictionary<TextMeshProUGUI, string>();
         firstPass = true;
     }
     
     // refresh all childs on the menu
     var texts = menu.GetComponentsInChildren<TextMeshProUGUI>(true);
     for (int i = 0; i < texts.Length; i++)
     {
         string key = texts[i].text;
         // Keys are recorded only on the first call; text objects added to the menu after that are
         // not in the map and are never translated.
         if (firstPass) _localizationKeys[texts[i]] = key;
         if (_localizationKeys.ContainsKey(texts[i])) 
         {
             // For example, a label first recorded as "Options" keeps that key, so switching
             // languages twice still looks up "Options" and not the translated string.
             texts[i].text = 
                 LocalizationManager.Instance.GetLocalizedValue(
                     _localizationKeys[texts[i]]
                 );
             
         }
     }
 }
 
 //following methods rank for each input
     private void ChangeRunButton(InputField inputF)
     {
     // The string form of Enum.IsDefined matches names exactly and is case-sensitive, so "r" fails
     // here and is retried upper-cased as "R", which resolves to KeyCode.R.
     if (Enum.IsDefined(typeof(KeyCode), inputF.text))
     {
         Run = (KeyCode)Enum.Parse(typeof(KeyCode), inputF.text);
     }
     else if (Enum.IsDefined(typeof(KeyCode), inputF.text.ToUpper()))
     {
         Run = (KeyCode)Enum.Parse(typeof(KeyCode), inputF.text.ToUpper());
     }
     // When neither form names a KeyCode, Run keeps its previous value, and that unchanged value
     // is still stored.
     KeyBindings["Run"] = Run;
        
     }
     private void ChangeReloadButton(InputField inputF)
     {
     if (Enum.IsDefined(typeof(KeyCode), inputF.text))
     {
         Reload = (KeyCode)Enum.Parse(typeof(KeyCode), inputF.text);
     }
     else if (Enum.IsDefined(typeof(KeyCode), inputF.text.ToUpper()))
     {
         Reload = (KeyCode)Enum.Parse(typeof(KeyCode), inputF.text.ToUpper());
     }
     KeyBindings["Reload"] = Reload;
        
     }
     private void ChangeFireButton(InputField inputF)
     {
     if (Enum.IsDefined(typeof(KeyCode), inputF.text))
     {
         Fire = (KeyCode)Enum.Parse(typeof(KeyCode), inputF.text);
     }
     else if (Enum.IsDefined(typeof(KeyCode), inputF.text.ToUpper()))
     {
         Fire = (KeyCode)Enum.Parse(typeof(KeyCode), inputF.text.ToUpper());
     }
     KeyBindings["Fire"] = Fire;
        
     }
     private void ChangeJumpButton(InputField inputF)
     {
     if (Enum.IsDefined(typeof(KeyCode), inputF.text))
     {
         Jump = (KeyCode)Enum.Parse(typeof(KeyCode), inputF.text);
     }
     else if (Enum.IsDefined(typeof(KeyCode), inputF.text.ToUpper()))
     {
         Jump = (KeyCode)Enum.Parse(typeof(KeyCode), inputF.text.ToUpper());
     }
     KeyBindings["Jump"] = Jump;
        
     }
     private void ChangeDynamiteButton(InputField inputF)
     {
     if (Enum.IsDefined(typeof(KeyCode), inputF.text))
     {
         Dynamite = (KeyCode)Enum.Parse(typeof(KeyCode), inputF.text);
     }
     else if (Enum.IsDefined(typeof(KeyCode), inputF.text.ToUpper()))
     {
         Dynamite = (KeyCode)Enum.Parse(typeof(KeyCode), inputF.text.ToUpper());
     }
     KeyBindings["Dynamite"] = Dynamite;
     
     }
     private void ChangeFlashLightButton(InputField inputF)
     {
     if (Enum.IsDefined(typeof(KeyCode), inputF.text))
     {
         Flashlight = (KeyCode)Enum.Parse(typeof(KeyCode), inputF.text);
     }
     else if (Enum.IsDefined(typeof(KeyCode), inputF.text.ToUpper()))
     {
         Flashlight = (KeyCode)Enum.Parse(typeof(KeyCode), inputF.text.ToUpper());
     }
     KeyBindings["Flashlight"] = Flashlight;
     }
     private void ChangeKickButton(InputField inputF)
     {
     if (Enum.IsDefined(typeof(KeyCode), inputF.text))
     {
         Kick = (KeyCode)Enum.Parse(typeof(KeyCode), inputF.text);
     }
     else if (Enum.IsDefined(typeof(KeyCode), inputF.text.ToUpper()))
     {
     Kick = (KeyCode)Enum.Parse(typeof(KeyCode), inputF.text.ToUpper());
     }
     KeyBindings["Kick"] = Kick;
     }

//looks for Esc key to pause the game as well as toggle the menu
  private void Update ()
    {
        // The MouseLook is fetched lazily, and ActivateDeactivateMenu skips cursor locking until
        // it is available.
        if (_mouseLook == null && FPC != null)
            _mouseLook = FPC.GetMouseLook;
        if (Input.GetKeyDown(KeyCode.Escape))
        {
         // Escape is ignored once the player's health is below 1.
         if (playerHealth && playerHealth.currentHealth < 1)
           return;
         ActivateDeactivateMenu();
        }
      
     }

    public void ActivateDeactivateMenu()
    {
	// In scene 0 an open menu stays open.
	if (isscene0 && menu.activeSelf)
	return;
    // The time scale is chosen from the state before the toggle: closing gives 1.05 and opening
    // gives 0.001. The lines after the toggle read the new state, so the camera, HUD, cursor lock
    // and listener follow the menu's new state.
    Time.timeScale = menu.activeSelf ? 1.05f : 0.001f;
        // Activate or deactivate the menu or game
        if(menu != null) menu.SetActive(!menu.activeSelf);
        if (gameCamera != null) gameCamera.SetActive(!menu.activeSelf);
        if (HUD != null) HUD.SetActive(!menu.activeSelf);
        
        if (_mouseLook != null)
            _mouseLook.SetCursorLock(!menu.activeSelf);

        if (playeral != null)
            playeral.enabled = !menu.activeSelf ? true : false;
    }

    /// <summary>
    /// Forces the paused state whatever the current state is.
    /// </summary>
    public void ActivateMenu() {
     Time.timeScale = 0.001f;
        if (menu != null) menu.SetActive(true);
        if (gameCamera != null) gameCamera.SetActive(false);
        if (HUD != null) HUD.SetActive(false);
        if (_mouseLook != null)
            _mouseLook.SetCursorLock(false);

        if (playeral != null)
            playeral.enabled = false;	
	}
		
	/// <summary>
	/// Forces the running state, except in scene 0.
	/// </summary>
	public void DeactivateMenu() {
	if (isscene0)
	return;
	Time.timeScale = 1.05f;
        if (menu != null) menu.SetActive(false);
        if (gameCamera != null) gameCamera.SetActive(true);
        if (HUD != null) HUD.SetActive(true);
        if (_mouseLook != null)
            _mouseLook.SetCursorLock(true);

        if (playeral != null)
            playeral.enabled = true;	
	
	}
	
 public void StartNewGame()
    {
     // LoadScene by name requires "Scene1" to be included in the build's scene list.
     SceneManager.LoadScene("Scene1");
    }
	
	public void ExitGame()
    {
     // Application.Quit has no effect in the Unity editor.
     Application.Quit();
    }
}
