/*
 * Exercises saving and loading across a menu scene and a level scene: checkpoint autosaves with
 * weapon state, save slots and their labels, loading from both menus, damage, pickups, death,
 * respawn, hazards, empty slots and a save file holding an unexpected type. NewGame clears the
 * static save list and ammo before building the Game, because statics outlive it. A later Play,
 * after these statics are cleared again, is a new run that must read the save file back.
 * saveload.SavedGames[0] lists saves by slot, and each slot button shows the save's name or an
 * upper-case default such as LOAD3, or AUTOSAVE for slot 0.
 */
using System.Collections;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using TMPro;
using UnityEngine;
using Xunit;

public class SavesTests
{
    static string J(string s) { return s.Replace('\'', '"'); }
    /// <summary>
    /// Lower-case binding names; each gives an InputManager property 'nameInputField' and an
    /// input-field object of that name under Menu.
    /// </summary>
    static readonly string[] Keys = { "run", "reload", "fire", "jump", "dynamite", "flashlight", "kick" };
    static string Fields() { return string.Join(",", Keys.Select(k => "'" + k + "InputField':'Menu/" + k + "'")); }
    static string Menu(params string[] kinds)
    {
        var items = Keys.Select(k => "{'name':'" + k + "','components':[{'type':'InputField'}]}").ToList();
        // Each kind adds five buttons, Load0 to Load4 for example. A click calls saveload's
        // LoadGame or SaveGame with the slot number, and the button's Label child shows the slot's
        // text.
        foreach (var kind in kinds)
            for (int i = 0; i < 5; i++)
                items.Add("{'name':'" + kind + i + "','components':[{'type':'Button','onClick':[{'target':'Manager','component':'saveload','method':'" + kind + "Game','arg':" + i + "}]}],'children':[{'name':'Label','components':[{'type':'TextMeshProUGUI'}]}]}");
        return string.Join(",", items);
    }
    /// <summary>
    /// A JSON array of the five button paths of one kind, in slot order.
    /// </summary>
    static string List(string kind) { return "[" + string.Join(",", Enumerable.Range(0, 5).Select(i => "'Menu/" + kind + i + "'")) + "]"; }

    // Scene0: the main menu with the load buttons.
    static readonly string Scene0 = J("{'objects':[{'name':'Manager','tag':'Manager','components':[{'type':'InputManager','isscene0':true,'menu':'Menu'," + Fields() + "},"
        + "{'type':'saveload','LoadButtons':" + List("Load") + ",'SaveButtons':[null,null,null,null,null]},{'type':'CheckPointsManager'},{'type':'WeaponSaveManager'}]},"
        + "{'name':'Menu','children':[" + Menu("Load") + "]}]}");

    // Scene1: a level: player, weapons, checkpoints, closed pause menu, pickups, hazards.
    static readonly string Scene1 = J("{'objects':[{'name':'Manager','tag':'Manager','components':[{'type':'InputManager','menu':'Menu','FPC':'Player','HUD':'HUD'," + Fields() + "},"
        + "{'type':'saveload','Player':'Player','LoadButtons':" + List("Load") + ",'SaveButtons':" + List("Save") + "},"
        + "{'type':'CheckPointsManager','CheckPoints':['CP0','CP1'],'FPC':'Player','s1':'Story'},{'type':'WeaponSaveManager','PS2':'Player/Gun2/PS2','PS3':'Player/Gun3/PS3'}]},"
        + "{'name':'Menu','active':false,'children':[" + Menu("Load", "Save") + "]},"
        + "{'name':'HUD','children':[{'name':'HP','components':[{'type':'RectTransform'},{'type':'hpmasking','mask':'HUD/HP'}]},{'name':'Damage','components':[{'type':'Image'}]},{'name':'Overlay'}]},"
        + "{'name':'Player','tag':'Player','position':[0,1,0],'components':[{'type':'CharacterController'},{'type':'AudioSource'},{'type':'FirstPersonController','m_Camera':'Player/Cam','m_AudioSource':'Player'},"
        + "{'type':'PlayerHealth','healthHud':'HUD/HP','damageImage':'HUD/Damage','healthoverlay':'HUD/Overlay','maincamera':'Player/Cam','deathcamera':'Player/DeathCam','playerAudio':'Player','deathClip':'death','FPC':'Player'}],"
        + "'children':[{'name':'Cam','components':[{'type':'Camera'}]},{'name':'DeathCam','components':[{'type':'Camera'}]},"
        + "{'name':'Gun2','children':[{'name':'PS2','active':false,'components':[{'type':'PlayerShooting2'}]}]},{'name':'Gun3','active':false,'children':[{'name':'PS3','active':false,'components':[{'type':'PlayerShooting3'}]}]}]},"
        + "{'name':'CP0','position':[0,1,-50],'components':[{'type':'BoxCollider','isTrigger':true},{'type':'checkpoint'}]},"
        + "{'name':'CP1','position':[0,1,20],'components':[{'type':'BoxCollider','isTrigger':true},{'type':'checkpoint','Identifier':1}]},"
        + "{'name':'Story','active':false,'components':[{'type':'story1','start4':'Start4'}]},{'name':'Start4','active':false},"
        + "{'name':'Ammo','position':[10,1,0],'children':[{'name':'Box','components':[{'type':'BoxCollider','isTrigger':true},{'type':'AudioSource'},{'type':'ammo2','ammoaudio':'Ammo/Box'}]}]},"
        + "{'name':'Medkit','position':[-10,1,0],'components':[{'type':'BoxCollider','isTrigger':true},{'type':'AudioSource'},{'type':'health','healthaudio':'Medkit'}]},"
        + "{'name':'Spikes','position':[0,1,10],'components':[{'type':'BoxCollider','isTrigger':true},{'type':'damageplayer'}]},"
        + "{'name':'Pit','position':[30,1,0],'components':[{'type':'BoxCollider','isTrigger':true},{'type':'colliderdeath'}]},"
        + "{'name':'Rocket','position':[100,1,0],'components':[{'type':'BoxCollider','isTrigger':true},{'type':'rocket'}]},"
        + "{'name':'Fireball','position':[110,1,0],'components':[{'type':'BoxCollider','isTrigger':true},{'type':'fireball'}]},"
        + "{'name':'Wave','position':[120,1,0],'components':[{'type':'SphereCollider','isTrigger':true},{'type':'shockwave'}]},"
        + "{'name':'Statue','position':[130,1,0],'components':[{'type':'BoxCollider','isTrigger':true},{'type':'naberiusstatuedamage'}]},"
        + "{'name':'Egg','position':[140,1,0],'components':[{'type':'BoxCollider','isTrigger':true},{'type':'eggthrowpop','eggpop':'Fx'}]},"
        + "{'name':'Blast','position':[150,1,0],'components':[{'type':'BoxCollider','isTrigger':true},{'type':'explosiondamageplayer'}]},"
        + "{'name':'Wall','position':[160,1,0],'components':[{'type':'BoxCollider','isTrigger':true},{'type':'lightningwallplayerdie'}]},"
        + "{'name':'Lava','position':[170,1,0],'components':[{'type':'BoxCollider','isTrigger':true},{'type':'s2playerdiereload','sl':'Manager'}]},"
        + "{'name':'Body','position':[170,1,30],'components':[{'type':'BoxCollider'},{'type':'Rigidbody'}]}],"
        + "'prefabs':[{'name':'Fx'}]}");

    static Game NewGame()
    {
        saveload.SavedGames = null; saveload._loadGameOnStart = false; saveload._saveToLoad = 0;
        PlayerShooting2.ammo2 = 0; PlayerShooting2.clip = 0; PlayerShooting3.ammo3 = 0;
        return new Game(Scene0, Scene1);
    }
    /// <summary>
    /// global:: is needed because this class's own Player method hides the Player type.
    /// </summary>
    static string Label(string button) { return global::Player.Script.Object(button + "/Label").GetComponent<TextMeshProUGUI>().text; }
    static GameObject Player() { return GameObject.Find("Player"); }
    static PlayerHealth Health() { return Player().GetComponent<PlayerHealth>(); }
    static string SaveFile(Game g) { return Path.Combine(g.Data, "saveGames.gd"); }
    /// <summary>
    /// Reads the non-public 'listeners' field of the static checkpoint.OnCheckPointActivated event
    /// by reflection and counts its entries, the handlers subscribed to it.
    /// </summary>
    static int CheckPointListeners()
    {
        var listeners = typeof(UnityEngine.Events.UnityEvent<CheckPointInfo>).GetField("listeners", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
        return ((IList)listeners.GetValue(checkpoint.OnCheckPointActivated)).Count;
    }

    [Fact]
    public void J8_CheckpointAutosavesTheWeaponsAndLabelsTheSlot()
    {
        var game = NewGame();
        // The count is taken before the run, so the final check measures only what this run
        // subscribed.
        int listeners = CheckPointListeners();
        game.Play("call Manager InputManager StartNewGame\nframes 3");
        // These values are set after the new game starts and before checkpoint 1 is reached, so
        // the autosave captures 40 ammo and clip 7.
        PlayerShooting2.ammo2 = 40; PlayerShooting2.clip = 7;
        game.Then("move Player 0 1 20\nframes 3");
        var autosave = saveload.SavedGames[0].Single();
        Assert.Equal("Autosave", autosave.SaveType);
        Assert.Equal(1, autosave.Info.Identifier);
        // Weapon 2 carries the set values and is enabled; weapon 3's object starts inactive, which
        // gives 0, 0 and False.
        Assert.Equal(new[] { "2:40:7:True", "3:0:0:False" }, autosave.Weapons.Select(w => w.Identifier + ":" + w.Ammo + ":" + w.Clip + ":" + w.IsEnabled));
        Assert.Equal(autosave.Name, Label("Menu/Load0"));
        Assert.True(System.IO.File.Exists(SaveFile(game)));
        // Only the running scene's saveload autosaves, once a checkpoint.
        Assert.Equal(listeners + 1, CheckPointListeners());
    }

    [Fact]
    public void J9_SaveToSlotsAndDeleteTheLast()
    {
        var game = NewGame();
        // Reaching CP1 autosaves into slot 0; Escape then opens the pause menu, and two saves go
        // to slots 1 and 2.
        game.Play("call Manager InputManager StartNewGame\nframes 3\nmove Player 0 1 20\nframes 3\npress Escape\nclick Menu/Save1\nclick Menu/Save2");
        Assert.Equal(new[] { "Autosave", "Save 1", "Save 2" }, saveload.SavedGames[0].Select(s => s.SaveType));
        Assert.Equal(saveload.SavedGames[0][2].Name, Label("Menu/Save2"));
        // An unused slot keeps its upper-case default label.
        Assert.Equal("SAVE3", Label("Menu/Save3"));
        game.Then("call Manager saveload DeleteGame 0 1");
        // Deleting slot 1, which is not the last, leaves the count at 3. Deleting slot 2, the
        // last, then shrinks the list to 2 and relabels both of that slot's buttons.
        Assert.Equal(3, saveload.SavedGames[0].Count);
        game.Then("call Manager saveload DeleteGame 0 2");
        Assert.Equal(2, saveload.SavedGames[0].Count);
        Assert.Equal("SAVE2", Label("Menu/Save2"));
        Assert.Equal("LOAD2", Label("Menu/Load2"));
        // A save past the last one keeps its slot; the slots between stay empty.
        game.Then("click Menu/Save4");
        Assert.Equal("Save 4", saveload.SavedGames[0][4].SaveType);
        Assert.Equal(saveload.SavedGames[0][4].Name, Label("Menu/Load4"));
        Assert.Equal("LOAD3", Label("Menu/Load3"));
    }

    [Fact]
    public void J10_LoadFromTheMenuAndFromThePauseMenuInANewRun()
    {
        var game = NewGame();
        // The ammo box at x 10 is picked up after the autosave, so slot 1 holds 12 ammo while the
        // autosave holds 0.
        game.Play("call Manager InputManager StartNewGame\nframes 3\nmove Player 0 1 20\nframes 3\nmove Player 10 1 0\nframes 3\npress Escape\nclick Menu/Save1");
        Assert.Equal(12, PlayerShooting2.ammo2);
        // Clearing the list and the ammo makes the next Play a new run, which must read slot 1
        // back from the file.
        saveload.SavedGames = null; PlayerShooting2.ammo2 = 0;
        game.Play("frames 1");
        Assert.Equal("Save 1", saveload.SavedGames[0][1].SaveType);
        Assert.Equal(saveload.SavedGames[0][1].Name, Label("Menu/Load1"));
        game.Then("click Menu/Load1\nframes 3\nmove Player 0 1 10\nframes 3");
        Assert.Equal(12, PlayerShooting2.ammo2);
        // Stepping on the spikes at z 10 costs 25 of the 1000 health, and Start4 is active after
        // the load.
        Assert.Equal(975, Health().currentHealth);
        Assert.True(GameObject.Find("Start4").activeSelf);
        // The load put the player on checkpoint 1, whose trigger autosaved again (ammo 12).
        PlayerShooting2.ammo2 = 5;
        // Loading from the pause menu restores the autosave's ammo, its position and full health,
        // and leaves no active Menu.
        game.Then("press Escape\nclick Menu/Load0\nframes 3");
        Assert.Equal(12, PlayerShooting2.ammo2);
        Assert.Equal(new Vector3(0, 1, 20), Player().transform.position);
        Assert.Equal(1000, Health().currentHealth);
        Assert.Null(GameObject.Find("Menu"));
        Assert.Equal(1.05f, Time.timeScale);
    }

    [Fact]
    public void J11_DamageFlashMaskPickupDeathAndRespawn()
    {
        var game = NewGame();
        game.Play("call Manager InputManager StartNewGame\nframes 3\nmove Player 0 1 20\nframes 3\nmove Player 0 1 10\nframes 3");
        // The spikes take 25, leaving 975. The HP mask height becomes 15 + 161 × 975/1000 =
        // 171.975, the damage image turns red and the overlay shows.
        Assert.Equal(975, Health().currentHealth);
        Assert.True(GameObject.Find("HUD/Overlay").activeSelf);
        Assert.Equal(15 + 161 * 0.975f, ((RectTransform)GameObject.Find("HUD/HP").transform).sizeDelta.y, 3);
        Assert.True(GameObject.Find("HUD/Damage").GetComponent<UnityEngine.UI.Image>().color.r > 0.5f);
        // After 1.1 s, the medkit at x -10 tops health back up to 1000, is used up, and the
        // overlay hides.
        game.Then("wait 1.1\nmove Player -10 1 0\nframes 3");
        Assert.Null(GameObject.Find("HUD/Overlay"));
        Assert.Equal(1000, Health().currentHealth);
        Assert.Null(GameObject.Find("Medkit"));
        // The pit kills the player: the death sound plays, the death camera turns on and the main
        // camera turns off.
        var log = game.Then("move Player 30 1 0\nframes 3");
        Assert.Contains("Audio Player: one shot death", log);
        Assert.NotNull(GameObject.Find("Player/DeathCam"));
        Assert.Null(GameObject.Find("Player/Cam"));
        game.Then("wait 10");
        // Ten seconds later, the player respawns at checkpoint 1 with the cameras swapped back.
        Assert.Equal(new Vector3(0, 1, 20), Player().transform.position);
        Assert.False(Health().isDead);
        Assert.NotNull(GameObject.Find("Player/Cam"));
        Assert.Null(GameObject.Find("Player/DeathCam"));
    }

    [Fact]
    public void EachHazardDealsItsDamageAndALavaReloadRespawns()
    {
        var game = NewGame();
        game.Play("call Manager InputManager StartNewGame\nframes 3\nmove Player 0 1 20\nframes 3");
        // Each entry is 'x:expected health' after touching the hazard at that x: the rocket takes
        // 75, the fireball 100, the shockwave 100, the statue 150, the egg 15 and the blast 50,
        // and the lightning wall takes health down to 0.
        foreach (var hazard in new[] { "100:925", "110:825", "120:725", "130:575", "140:560", "150:510", "160:0" })
        {
            var p = hazard.Split(':');
            game.Then("move Player " + p[0] + " 1 0\nframes 2");
            Assert.Equal(int.Parse(p[1]), Health().currentHealth);
        }
        // Pushing the Body rigidbody into the lava at x 170 and waiting 5.1 s brings the player
        // back to checkpoint 1 with full health.
        game.Then("move Body 170 1 0\nframes 2\nwait 5.1");
        Assert.Equal(1000, Health().currentHealth);
        Assert.Equal(new Vector3(0, 1, 20), Player().transform.position);
    }

    [Fact]
    public void HealthPickupIsLeftAtFullHealthAndCapsAtFull()
    {
        var game = NewGame();
        // At full health the medkit is left lying; after the spikes (975), it restores health only
        // up to 1000.
        game.Play("call Manager InputManager StartNewGame\nframes 3\nmove Player -10 1 0\nframes 3");
        Assert.NotNull(GameObject.Find("Medkit"));
        game.Then("move Player 0 1 10\nframes 3\nmove Player -10 1 0\nframes 3");
        Assert.Equal(1000, Health().currentHealth);
    }

    [Fact]
    public void LoadingAnEmptySlotStaysInTheMenu()
    {
        var game = NewGame();
        // Slot 3 has no save, so the click leaves scene 0 active and the label unchanged.
        game.Play("click Menu/Load3\nframes 3");
        Assert.Equal(0, UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
        Assert.Equal("LOAD3", Label("Menu/Load3"));
    }

    [Fact]
    public void AForeignTypeInTheSaveFileIsRejected()
    {
        var game = NewGame();
        // The save file holds a Hashtable instead of the expected saves; the next run logs the
        // unexpected type, and slot 0 keeps its empty AUTOSAVE label.
        using (var f = System.IO.File.Create(SaveFile(game)))
            new BinaryFormatter().Serialize(f, new Hashtable { { 0, "x" } });
        var log = game.Play("frames 1");
        Assert.Contains("Unexpected type in save file: System.Collections.Hashtable", log);
        Assert.Equal("AUTOSAVE", Label("Menu/Load0"));
    }
}
