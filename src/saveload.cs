/*
 * Keeps a table of save slots per level, writes it to a binary file in the persistent data folder,
 * and applies a chosen slot to the player. The table is static and keyed by region index, which is
 * the active scene's build index minus one, so it outlives scene loads. Checkpoint activation
 * autosaves into slot 0, while SaveGame and DeleteGame edit one region's list, refresh the five
 * save and load button labels, and rewrite the file. Loading a slot first reloads the region's
 * scene and carries the slot in static fields, and the new scene's Start then applies its weapons,
 * position and checkpoint.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System;
using System.Linq;
using UnityEngine.SceneManagement;
using TMPro;
using UnityEngine.Events;
using UnityEngine.UI;

public class saveload : MonoBehaviour 
{ 
    /// <summary>
    /// Last activated checkpoint, static so it survives scene loads; every SaveGame call stores
    /// this value as the save's position.
    /// </summary>
    private static CheckPointInfo _currentCheckPointInfo;

    private static string _savePath;
    private WeaponSaveManager _weaponSaveManager;
    private InputManager _inputManager;
    private CheckPointsManager _checkPointManager;
    public GameObject Player;

    /// <summary>
    /// Region index to slot list, where slot 0 is the autosave and skipped slots hold null.
    /// LoadFromFile builds it, so it must run before SaveGame, LoadGame or the button update touch
    /// it.
    /// </summary>
    public static Dictionary<int, List<SaveGame>> SavedGames = null;
    private int _currentRegionIndex;
    /// <summary>
    /// Slot and flag carried across the scene reload that LoadGame triggers; Start consumes them
    /// and resets them.
    /// </summary>
    public static int _saveToLoad;
    public static bool _loadGameOnStart;
    void OnSceneloaded(Scene scene, LoadSceneMode mode)
    {
        // Re-fetches the managers and rereads the file on each scene load, so the references point
        // at the newly loaded scene's Manager object.
        Init();
        if (!_inputManager.isscene0)
        {
            _inputManager.DeactivateMenu();
        }
    }
    void OnEnable()
    {
        SceneManager.sceneLoaded += OnSceneloaded;
        checkpoint.OnCheckPointActivated.AddListener(OnCheckPointActivated);
    }

    void OnDisable()
    {
        SceneManager.sceneLoaded -= OnSceneloaded;
        checkpoint.OnCheckPointActivated.RemoveListener(OnCheckPointActivated);
    }


    void Start()
    {
        Init();
        // Seeds the checkpoint with the scene's first one, so an autosave made before any
        // activation still records a position; an empty checkpoint list keeps the previous value.
        var firstCheckpoint = _checkPointManager.CheckPoints.FirstOrDefault();
        if (firstCheckpoint != null)
        {
            _currentCheckPointInfo = firstCheckpoint._info;
           
        }
        
        // Second half of a load started earlier: the slot is applied now that the region's scene
        // is running, and the carried values are then cleared so later starts do not load again.
        if (!_inputManager.isscene0 && _loadGameOnStart)
        {
            LoadGame(_saveToLoad);
            _saveToLoad = 0;
            _loadGameOnStart = false;
        }
    }

    /// <summary>
    /// LoadFromFile reads _inputManager, so the manager lookups must come before it.
    /// </summary>
    private void Init()
    {
        _weaponSaveManager = GameObject.FindGameObjectWithTag("Manager").GetComponent<WeaponSaveManager>();
        _inputManager = GameObject.FindGameObjectWithTag("Manager").GetComponent<InputManager>();
        _checkPointManager = GameObject.FindGameObjectWithTag("Manager").GetComponent<CheckPointsManager>();
        _currentRegionIndex = SceneManager.GetActiveScene().buildIndex;
        LoadFromFile();
    }

    private void OnCheckPointActivated(CheckPointInfo info)
    {
        _currentCheckPointInfo = info;
        SaveGame();
    }

   

    // Update is called once per frame
    void Update()
    {
        if (Player != null)
        { 
            // A death that asks for a checkpoint reload loads slot 0, the autosave, of the current
            // region; if that region has no autosave, LoadGame returns and only the flag is
            // cleared.
            if (Player.GetComponent<PlayerHealth>().isLoadCheckPoint)
            {
                _currentRegionIndex = SceneManager.GetActiveScene().buildIndex - 1;
                LoadGame();
                Player.GetComponent<PlayerHealth>().isLoadCheckPoint = false;
            }
        }
    }
    [SerializeField]
    public List<Button> SaveButtons = new List<Button>();
    [SerializeField]
    public List<Button> LoadButtons = new List<Button>();

    public void LoadGame()
    {
        LoadGame(0);
    }

    /// <summary>
    /// Region is build index minus one, e.g. build scene 2 saves into region 1. Slot 0 is labelled
    /// Autosave and any other slot "Save n"; weapons are read from the weapon manager at call time.
    /// </summary>
    public void SaveGame(int identifier = 0)
    {
        var scene = SceneManager.GetActiveScene();
        var currentRegionIndex = scene.buildIndex - 1;
        var games = SavedGames[currentRegionIndex];
        
        var saveGame = new SaveGame()
        {
            Info = _currentCheckPointInfo,
            Time = DateTime.Now.Ticks,
            SaveType = identifier == 0 ? "Autosave" : "Save " + identifier,
            Weapons = _weaponSaveManager.GetCurrentWeapons()
        };
        // With three stored slots, identifier 1 overwrites slot 1 in place, while identifier 3 or
        // higher goes to the else branch.
        if (identifier < games.Count)
        {
            games[identifier] = saveGame;
        }
        else
        {
            // A slot past the end leaves the skipped slots empty, so the save stays at its slot.
            while (games.Count < identifier)
            {
                games.Add(null);
            }
            games.Add(saveGame);
        }
        // The label refresh also sets _currentRegionIndex to this region before the file is
        // rewritten.
        UpdateButtonsValues(currentRegionIndex);
        SaveToFile();
    }

    public void DeleteGame(int regionIndex, int identifier)
    {
        var games = SavedGames[regionIndex];
        // Only the last slot is removed, so no other slot changes index; asking to delete slot 1
        // of three leaves the list unchanged, yet the labels and the file are still rewritten.
        if (games.Count == identifier + 1)
        {
            games.Remove(games[identifier]);
            
        }

        UpdateButtonsValues(regionIndex);
        SaveToFile();
    }

    public void LoadGame(int identifier)
    {
        
        
        // Reads the region last set by UpdateButtonsValues or the death reload in Update, so that
        // region must be chosen before this call.
        var games = SavedGames[_currentRegionIndex];
        if (identifier >= games.Count || games[identifier] == null)
        {
            return;
        }

        // First call: reload the region's scene, whose build index is the region plus one (region
        // 2 loads build scene 3), and carry the slot in static fields; the new scene's Start calls
        // back here with the flag set.
        if (!_loadGameOnStart)
        {
            SceneManager.LoadScene(_currentRegionIndex + 1);
            _saveToLoad = identifier;
            _loadGameOnStart = true;
            return;
        }
        if (games.Count - 1 >= identifier)
        {
            var saveGame = games[identifier];
            if (saveGame.Weapons != null)
            {
                _weaponSaveManager.SetCurrentWeapons(saveGame.Weapons);
            }
            if (Player != null)
            {
                PlayerHealth playerHealth = Player.GetComponent<PlayerHealth>();
                var info = saveGame.Info;
                // Health is set to a fixed 1000, since a save stores no health value.
                playerHealth.currentHealth = 1000;

                playerHealth.healthHud.setHP(playerHealth.currentHealth);
                if (saveGame.Info != null)
                {
                    Player.transform.position = new Vector3(info.Position.X, info.Position.Y, info.Position.Z);
                    // Position and checkpoint come from the saved info; a save with null Info
                    // leaves the player where the scene placed them.
                    _checkPointManager.LoadCheckPoint(info.Identifier);
                    _currentCheckPointInfo = saveGame.Info;
                }
                
                _inputManager.DeactivateMenu();
                playerHealth.isRespawn = true;
                playerHealth.ActivateDeathCamera(false);
            }
        }
    }

    /// <summary>
    /// Overwrites the file with the whole table for every region; does nothing while the table is
    /// not built.
    /// </summary>
    public void SaveToFile()
    {
        if (SavedGames == null)
        {
            return;
        }
        BinaryFormatter bf = new BinaryFormatter();
        FileStream file = File.Create (Application.persistentDataPath + "/saveGames.gd");
        bf.Serialize(file, SavedGames);
        file.Close();
    }

    public void LoadFromFile()
    {
        try
        {
            if (File.Exists (Application.persistentDataPath + "/saveGames.gd"))
            {
                BinaryFormatter bf = new BinaryFormatter();
                // The binder limits which types the stream may name. A refused type throws, the
                // catch below logs it, and SavedGames keeps its previous value.
                bf.Binder = new SaveGameBinder();
                using (FileStream file = File.Open (Application.persistentDataPath + "/saveGames.gd", FileMode.Open))
                {
                    SavedGames = (Dictionary<int, List<SaveGame>>)bf.Deserialize(file);
                }
            }
        }
        catch (Exception ex)
        {
            Debug.Log(ex.Message);
        }
        
        // If the file is missing, unreadable or refused and nothing was loaded before, an empty
        // list is created for each scene in the build settings, keyed 0 to count-1; four scenes
        // give regions 0 to 3.
        if (SavedGames == null)
        {
            SavedGames = new Dictionary<int, List<SaveGame>>();
            for (int i = 0, c = SceneManager.sceneCountInBuildSettings; i < c; i++)
            {
                SavedGames[i] = new List<SaveGame>();
            }

            if (!_inputManager.isscene0)
            {
                _currentRegionIndex = SceneManager.GetActiveScene().buildIndex - 1;
            }
            else
            {
                _currentRegionIndex = 0;
            }
        }

        // The menu scene shows region 0's slots and other scenes show their own, e.g. build index
        // 3 shows region 2; this also resets _currentRegionIndex.
        int regionIndex = _inputManager.isscene0 ? 0 : SceneManager.GetActiveScene().buildIndex - 1;
        UpdateButtonsValues(regionIndex);
    }

    public void UpdateButtonsValues(int regionIndex)
    {
        // Records the region shown, which is also the region LoadGame reads from.
        _currentRegionIndex = regionIndex;
        var games = SavedGames[regionIndex];
        // Five slots, 0 to 4; both button lists need at least five entries, though a null entry is
        // skipped.
        for (int i = 0; i <= 4; i++)
        {
            
            var loadButton = LoadButtons[i];
            var saveButton = SaveButtons[i];
            // A filled slot shows its timestamp label on both buttons.
            if (games.Count - 1 >= i && games[i] != null)
            {
                var savedGame = games[i];
                var gameName = savedGame.Name;
                if (loadButton != null)
                {
                    loadButton.GetComponentInChildren<TextMeshProUGUI>(true).text = gameName;
                }
                if (saveButton != null)
                {
                    saveButton.GetComponentInChildren<TextMeshProUGUI>(true).text = gameName;
                }
            }
            else
            {
                const string loadText = "LOAD";
                const string saveText = "SAVE";
                const string autoSaveText = "AUTOSAVE";
                if (loadButton != null)
                {
                    // An empty slot shows AUTOSAVE for slot 0, and otherwise the text joined to
                    // the index with no space, e.g. LOAD3 and SAVE3.
                    loadButton.GetComponentInChildren<TextMeshProUGUI>(true).text = i == 0 ? autoSaveText : loadText + i;
                }
                if (saveButton != null)
                {
                    saveButton.GetComponentInChildren<TextMeshProUGUI>(true).text = i == 0 ? autoSaveText : saveText + i;
                }
            }
        }
    }

    void LoadCheckpoint()
    {
        
    }

    private sealed class SaveGameBinder : SerializationBinder
    {
        private static readonly HashSet<string> CollectionTypes = new HashSet<string>
        {
            "System.Collections.Generic.List`1",
            "System.Collections.Generic.Dictionary`2",
            "System.Collections.Generic.KeyValuePair`2",
            "System.Collections.Generic.GenericEqualityComparer`1",
            "System.Collections.Generic.ObjectEqualityComparer`1",
            "System.Collections.Generic.EqualityComparer`1+DefaultComparer"
        };

        public override Type BindToType(string assemblyName, string typeName)
        {
            // A name that does not resolve gives null, which IsSaveDataType refuses.
            Type type = Type.GetType(typeName + ", " + assemblyName);
            if (!IsSaveDataType(type))
            {
                throw new SerializationException("Unexpected type in save file: " + typeName);
            }
            return type;
        }

        /// <summary>
        /// Walks the type recursively. For Dictionary&lt;int, List&lt;SaveGame&gt;&gt;,
        /// Dictionary`2 is listed, int is primitive, List`1 is listed and SaveGame is in the game's
        /// assembly, so it passes.
        /// </summary>
        private static bool IsSaveDataType(Type type)
        {
            if (type == null)
            {
                return false;
            }
            if (type.IsArray)
            {
                return IsSaveDataType(type.GetElementType());
            }
            if (type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime))
            {
                return true;
            }
            if (type.IsGenericType)
            {
                Type definition = type.GetGenericTypeDefinition();
                // A generic type passes only if its definition comes from the core library, is in
                // the list, and has allowed arguments.
                if (definition.Assembly != typeof(object).Assembly || !CollectionTypes.Contains(definition.FullName))
                {
                    return false;
                }
                return type.GetGenericArguments().All(IsSaveDataType);
            }
            // Any other type is accepted only from the assembly that defines SaveGame, so types
            // from other libraries are refused.
            return type.Assembly == typeof(SaveGame).Assembly;
        }
    }
}


/// <summary>
/// Marked serializable so BinaryFormatter can write it; the field types CheckPointInfo and
/// WeaponSave must also be serializable, or writing the table throws.
/// </summary>
[System.Serializable]
public class SaveGame
{
    public CheckPointInfo Info;
    public List<WeaponSave> Weapons;
    public long Time;
    public string SaveType;
    /// <summary>
    /// Label built from the stored local ticks: two-digit month, day and year, four spaces, then
    /// 24-hour time. As a property it is not written to the file.
    /// </summary>
    public string Name
    {
        get
        {
            var dt = new DateTime(Time);
            return string.Format("{0:MM/dd/yy    H:mm:ss}", dt);
        }
    }
    
}
