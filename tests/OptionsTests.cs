/*
 * Builds a main-menu scene from JSON through small string helpers and checks key rebinding,
 * language switching, applied options, button click sounds and key-name parsing. A second Play on
 * the same Game, after Defaults has reset the static settings, acts as the next start, so any
 * setting it shows must have been read back from what the first run stored. Lookups go through
 * Player.Script.Object because the options panel is created inactive, and GameObject.Find does not
 * reach inactive objects.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;
using Xunit;

public class OptionsTests
{
    static readonly string[] Keys = { "Run", "Reload", "Fire", "Jump", "Dynamite", "Flashlight", "Kick" };

    static string Obj(string name, string comps, string children = "", bool active = true)
    {
        // children must already be comma-joined object texts. Nothing is escaped, so names and
        // texts must not contain quotes.
        return "{\"name\":\"" + name + "\",\"active\":" + (active ? "true" : "false") + ",\"components\":[" + comps + "],\"children\":[" + children + "]}";
    }

    static string Text(string name, string text) { return Obj(name, "{\"type\":\"TextMeshProUGUI\",\"text\":\"" + text + "\"}"); }

    static string Click(string target, string comp, string method)
    {
        // Besides the onClick call, every button gets a ButtonClicks component tied to the Menu
        // object and the 'click' clip; J7 checks that this sound is logged.
        return "{\"type\":\"Button\",\"onClick\":[{\"target\":\"" + target + "\",\"component\":\"" + comp + "\",\"method\":\"" + method + "\"}]},{\"type\":\"ButtonClicks\",\"clickSource\":\"Menu\",\"clickSound\":\"click\"}";
    }

    /// <summary>A main menu as in scene 0: the manager, the menu with its texts, the options panel with its controls and the seven key fields; with a player and a torch when player is set.</summary>
    static string Scene(bool player)
    {
        // Each 'Name:Type' entry becomes an object Name with one component of Type. The seven key
        // fields, each with a KeyListener, follow, and last comes the Apply button, which calls
        // OptionsManager.ApplySettings on Menu/Options.
        var controls = new[] { "Volume:Slider", "Music:Slider", "Sensitivity:Slider", "Quality:Dropdown", "Texture:Dropdown", "AA:Dropdown", "Aniso:Dropdown", "VSync:Toggle" }
            .Select(c => Obj(c.Split(':')[0], "{\"type\":\"" + c.Split(':')[1] + "\"}"))
            .Concat(Keys.Select(k => Obj(k + "Field", "{\"type\":\"InputField\"},{\"type\":\"KeyListener\"}")))
            .Append(Obj("Apply", Click("Menu/Options", "OptionsManager", "ApplySettings")));
        var om = "{\"type\":\"OptionsManager\",\"music\":\"Menu\",\"volumeSlider\":\"Menu/Options/Volume\",\"musicVolumeSlider\":\"Menu/Options/Music\",\"sensitivitySlider\":\"Menu/Options/Sensitivity\",\"qualityDropdown\":\"Menu/Options/Quality\","
            + "\"textureQualityDropdown\":\"Menu/Options/Texture\",\"antialiasingDropdown\":\"Menu/Options/AA\",\"anisotropicDropdown\":\"Menu/Options/Aniso\",\"vsyncToggle\":\"Menu/Options/VSync\"}";
        // The FPC link is added only when there is a player, so Scene(false) builds the manager
        // without one.
        var im = "{\"type\":\"InputManager\",\"menu\":\"Menu\"" + (player ? ",\"FPC\":\"Player\"" : "") + string.Concat(Keys.Select(k => ",\"" + k.ToLower() + "InputField\":\"Menu/Options/" + k + "Field\"")) + "}";
        // Options is the last child of the menu and the only one created inactive.
        var menu = Obj("Menu", "{\"type\":\"MainMenu\"},{\"type\":\"AudioSource\"}",
            Obj("NewGame", Click("Manager", "InputManager", "StartNewGame"), Text("Text", "new game")) + "," + Text("Version", "Version 1.0") + ","
            + Obj("Options", om, string.Join(",", controls), false));
        var fpc = Obj("Player", "{\"type\":\"FirstPersonController\",\"m_Camera\":\"Player/Camera\",\"m_AudioSource\":\"Player\"}",
            Obj("Camera", "{\"type\":\"Camera\"}") + "," + Obj("Torch", "{\"type\":\"Light\"},{\"type\":\"AudioSource\"},{\"type\":\"flashlight\"}"));
        return "{\"objects\":[" + Obj("Manager", im) + "," + menu + (player ? "," + fpc : "") + "]}";
    }

    static T Control<T>(string name) where T : Component { return Player.Script.Object("Menu/Options/" + name).GetComponent<T>(); }

    // What a fresh process starts with.
    static void Defaults()
    {
        InputManager.Flashlight = KeyCode.F; InputManager.Jump = KeyCode.Space;
        // Quality 5 and vSync 1 are what J6 first sees as dropdown value 5 and a ticked toggle.
        QualitySettings.SetQualityLevel(5); AudioListener.volume = 1f; QualitySettings.vSyncCount = 1;
    }

    [Fact]
    public void J4_TypedKeyRebindsFlashlightAndComesBackNextStart()
    {
        Defaults();
        var game = new Game(Scene(true));
        // Typing 'h' into the flashlight field and pressing Apply stores the binding. Defaults
        // then puts F back in the static, so only the stored binding can change it.
        game.Play("frames 2\ntype Menu/Options/FlashlightField h\nclick Menu/Options/Apply");
        Defaults();
        var log = game.Play("frames 2\npress F\nwait 0.5");
        Assert.DoesNotContain("Audio Torch: play", log);
        Assert.Equal("H", Control<InputField>("FlashlightField").text);
        Assert.Contains("Audio Torch: play", game.Then("press H\nwait 0.5"));
    }

    [Fact]
    public void J5_LanguageRelabelsMenuKeepsUnknownTextsAndIsRemembered()
    {
        var game = new Game(Scene(false));
        // After switching to 'xx', 'new game' reads 'New Game', while 'Version 1.0' stays as it
        // was.
        game.Play("frames 1\ncall Manager InputManager ChangeLanguage xx");
        Assert.Equal("New Game", Player.Script.Object("Menu/NewGame/Text").GetComponent<TMPro.TextMeshProUGUI>().text);
        Assert.Equal("Version 1.0", Player.Script.Object("Menu/Version").GetComponent<TMPro.TextMeshProUGUI>().text);
        // The chosen language is saved under the PlayerPrefs key CurrentLanguage, and the next run
        // relabels the menu with it again.
        game.Play("frames 1");
        Assert.Equal("xx", PlayerPrefs.GetString("CurrentLanguage"));
        Assert.Equal("New Game", Player.Script.Object("Menu/NewGame/Text").GetComponent<TMPro.TextMeshProUGUI>().text);
        // A language file's escaped characters and numbers come through as their text.
        var file = Path.Combine(System.AppContext.BaseDirectory, "Resources", "Languages", "te.json");
        // The file's keys are the upper-cased texts. The JSON escapes \" and \\ decode to a quote
        // and a backslash, and the number 12 comes through as the text "12".
        File.WriteAllText(file, "{\"NEW GAME\": \"Say \\\"new\\\" \\\\ game\", \"VERSION 1.0\": 12}");
        game.Then("call Manager InputManager ChangeLanguage te");
        File.Delete(file);
        Assert.Equal("Say \"new\" \\ game", Player.Script.Object("Menu/NewGame/Text").GetComponent<TMPro.TextMeshProUGUI>().text);
        Assert.Equal("12", Player.Script.Object("Menu/Version").GetComponent<TMPro.TextMeshProUGUI>().text);
        game.Then("call Manager InputManager ChangeLanguage en");
    }

    [Fact]
    public void J6_AppliedOptionsAreSavedShownAndLoadedAtNextStart()
    {
        Defaults();
        var game = new Game(Scene(false));
        game.Play("frames 1");
        Assert.Equal(5, Control<Dropdown>("Quality").value);
        Assert.True(Control<Toggle>("VSync").isOn);
        game.Then("call Menu/Options/Quality Dropdown set_value 2\ncall Menu/Options/Volume Slider set_value 0.3\ncall Menu/Options/VSync Toggle set_isOn false\nclick Menu/Options/Apply");
        Defaults();
        game.Play("frames 1");
        // After Defaults, the next run reads back quality 2, vSync count 0 and volume 0.3, and the
        // volume slider and vSync toggle show the same values.
        Assert.Equal(2, QualitySettings.GetQualityLevel());
        Assert.Equal(0, QualitySettings.vSyncCount);
        Assert.Equal(0.3f, AudioListener.volume);
        Assert.Equal(0.3f, Control<Slider>("Volume").value);
        Assert.False(Control<Toggle>("VSync").isOn);
    }

    [Fact]
    public void J7_ClickingAButtonPlaysTheClickSound()
    {
        var game = new Game(Scene(false));
        Assert.Contains("Audio Menu: one shot click", game.Play("frames 1\nclick Menu/NewGame"));
    }

    [Fact]
    public void KeyNamesMatchExactlyOrInUpperCaseAndUnknownNamesKeepTheKey()
    {
        Defaults();
        // Run is set first, so its expected value does not depend on what earlier tests left in
        // the static.
        InputManager.Run = KeyCode.LeftShift;
        var game = new Game(Scene(false));
        // Upper-cased, 'j' names key J, while 'Spaceship' names no key, so the flashlight keeps F
        // both in the static and in the KeyBindings table.
        game.Play("frames 1\ntype Menu/Options/RunField leftshift\ntype Menu/Options/JumpField j\ntype Menu/Options/FlashlightField Spaceship");
        Assert.Equal(KeyCode.LeftShift, InputManager.Run);
        Assert.Equal(KeyCode.J, InputManager.Jump);
        Assert.Equal(KeyCode.F, InputManager.Flashlight);
        Assert.Equal(KeyCode.F, InputManager.KeyBindings["Flashlight"]);
    }

    [Fact]
    public void SavedSensitivityReachesThePlayersMouseLookAndAnUnreadableFileBreaksNothing()
    {
        var game = new Game(Scene(true));
        // Sensitivity 5 is applied, and the next Play hands it to the player's mouse look for both
        // axes.
        game.Play("frames 1\ncall Menu/Options/Sensitivity Slider set_value 5\nclick Menu/Options/Apply");
        game.Play("frames 1");
        var look = Object.FindObjectOfType<FirstPersonController>().GetMouseLook;
        Assert.Equal(5f, look.XSensitivity);
        Assert.Equal(5f, look.YSensitivity);

        // With a garbage options file in the data folder, the next run still rebinds typed keys,
        // and the quality dropdown shows the level 5 that Defaults set.
        File.WriteAllText(Path.Combine(game.Data, "options.gd"), "not an options file");
        Defaults();
        game.Play("frames 1\ntype Menu/Options/FlashlightField H");
        Assert.Equal(KeyCode.H, InputManager.Flashlight);
        Assert.Equal(5, Control<Dropdown>("Quality").value);
    }
}
