/*
 * Tests menu, splash and pause behaviour using scenes written as compact JSON with single quotes.
 * The Scene helper builds a Manager carrying InputManager and save components, plus a Menu with a
 * shared key InputField and a hidden loading bar. The Game and Buttons fragments add a player with
 * camera and health, and New/Quit buttons wired to InputManager. Tests chain Play and Then on one
 * run, so each assertion sees the time and scene state left by earlier steps.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// Lets scene JSON be written with single quotes inside C# strings; every apostrophe becomes a
    /// double quote, so names must not contain one.
    /// </summary>
    static string J(string s) { return s.Replace('\'', '"'); }
    static GameObject O(string path) { return Player.Script.Object(path); }
    /// <summary>
    /// Reads the alpha that fades apply to an Image's canvas renderer, so the object at the path
    /// must carry an Image.
    /// </summary>
    static float Alpha(string path) { return O(path).GetComponent<Image>().canvasRenderer.GetAlpha(); }

    // A Manager with the InputManager (its seven key fields share one InputField) and a Menu.
    static string Scene(bool scene0, string menuChildren, string more = "")
    {
        string keys = "";
        // For "run" this appends ,'runInputField':'Menu/Key'; all seven fields point to the same
        // Menu/Key object.
        foreach (var k in new[] { "run", "reload", "fire", "jump", "dynamite", "flashlight", "kick" }) keys += ",'" + k + "InputField':'Menu/Key'";
        // Non-zero scenes also reference Player/Camera, HUD and Player, which exist only when the
        // Game fragment is passed as more. The saveload arrays hold five null save and load
        // buttons.
        return J("{'objects':[{'name':'Manager','tag':'Manager','components':[{'type':'InputManager','isscene0':" + (scene0 ? "true" : "false")
            + ",'menu':'Menu'" + keys + (scene0 ? "" : ",'gameCamera':'Player/Camera','HUD':'HUD','playeral':'Player/Camera','FPC':'Player'")
            + "},{'type':'WeaponSaveManager'},{'type':'CheckPointsManager'},{'type':'saveload','SaveButtons':[null,null,null,null,null],'LoadButtons':[null,null,null,null,null]}]},"
            + "{'name':'Menu','components':[{'type':'MainMenu','loadingBar':'Menu/Bar'}],'children':[{'name':'Key','components':[{'type':'InputField'}]},"
            + "{'name':'Bar','active':false,'components':[{'type':'Image'}]}" + menuChildren + "]}" + more + "]}");
    }

    /// <summary>
    /// Starts with a comma because it is spliced into the objects array after Menu. Hurt is the
    /// Image that PlayerHealth uses as its damage image.
    /// </summary>
    const string Game = ",{'name':'HUD'},{'name':'Hurt','components':[{'type':'Image'}]},{'name':'Player','components':[{'type':'FirstPersonController','m_Camera':'Player/Camera','m_AudioSource':'Player'},"
        + "{'type':'PlayerHealth','damageImage':'Hurt'}],'children':[{'name':'Camera','components':[{'type':'Camera'},{'type':'AudioListener'}]}]}";
    /// <summary>
    /// Also starts with a comma, since it is appended to Menu's children after Bar.
    /// </summary>
    const string Buttons = ",{'name':'New','components':[{'type':'Button','onClick':[{'target':'Manager','component':'InputManager','method':'StartNewGame'}]}]}"
        + ",{'name':'Quit','components':[{'type':'Button','onClick':[{'target':'Manager','component':'InputManager','method':'ExitGame'}]}]}";

    [Fact]
    public void J1_SplashesFadeInAndOutOneAfterAnotherThenTheContainer()
    {
        var game = new Game(J(@"{'objects':[{'name':'Menu','components':[{'type':'MainMenu','useSplashScreen':true,'splashesContent':'Splashes','splashStayDiration':1,'splashCrossFadeTime':0.5}]},
            {'name':'Splashes','active':false,'components':[{'type':'Image'}],'children':[
              {'name':'A','active':false,'components':[{'type':'Image'}]},{'name':'B','active':false,'components':[{'type':'Image'}]}]}]}"));
        // At 0.6 seconds the 0.5-second cross-fade in has finished, so A is fully opaque while B
        // has not started.
        game.Play("wait 0.6");
        Assert.Equal(1f, Alpha("Splashes/A"));
        Assert.False(O("Splashes/B").activeSelf);
        // At 1.8 seconds in total, A has passed its one-second stay and is partway through fading
        // out.
        game.Then("wait 1.2");
        Assert.True(Alpha("Splashes/A") < 0.5f);
        // At 2.2 seconds A has been switched off and B shown, while the container itself stays
        // fully opaque.
        game.Then("wait 0.4");
        Assert.False(O("Splashes/A").activeSelf);
        Assert.True(O("Splashes/B").activeSelf);
        Assert.Equal(1f, Alpha("Splashes"));
        // At 4.3 seconds the container is fading but still active; at 4.8 it has been switched
        // off.
        game.Then("wait 2.1");
        Assert.True(O("Splashes").activeSelf);
        Assert.True(Alpha("Splashes") < 1f);
        game.Then("wait 0.5");
        Assert.False(O("Splashes").activeSelf);
    }

    [Fact]
    public void J1_SplashScreenHidesTheMenuOnceAndBringsItBack()
    {
        // The flag is static and outlives a run, so it is cleared first for the splash to show in
        // scene 0.
        splash.IsSplashShowed = false;
        // Scene 0 runs at time scale 0.001, so a ShowTime of 0.002 lasts two seconds.
        var game = new Game(Scene(true, "", ",{'name':'Splash','components':[{'type':'splash','SplashScreen':'Shown','InputManager':'Manager','Menu':'Menu','ShowTime':0.002}]},{'name':'Shown','active':false}"),
            Scene(true, "", ",{'name':'Splash','components':[{'type':'splash','SplashScreen':'Shown','InputManager':'Manager','Menu':'Menu'}]},{'name':'Shown','active':false}"));
        game.Play("frames 2");
        Assert.False(O("Menu").activeSelf);
        Assert.True(O("Shown").activeSelf);
        game.Then("wait 2.1");
        Assert.True(O("Menu").activeSelf);
        Assert.False(O("Shown").activeSelf);
        // Scene 1's splash has no ShowTime, yet the menu stays visible because the flag set by the
        // first splash keeps it from showing again.
        SceneManager.LoadScene(1);
        game.Then("frames 2");
        Assert.True(O("Menu").activeSelf);
        Assert.False(O("Shown").activeSelf);
    }

    [Fact]
    public void J2_MenuStartsANewGameLoadsALevelBehindTheBarAndQuits()
    {
        // Scene 2 is a bare level menu whose Chapter button calls LoadLevel with 1, and its bar
        // has a Fill image whose alpha is checked.
        var game = new Game(Scene(true, Buttons), Scene(false, Buttons, Game), J(@"{'objects':[{'name':'Menu','components':[{'type':'MainMenu','loadingBar':'Menu/Bar'}],'children':[
            {'name':'Bar','active':false,'components':[{'type':'Image'}],'children':[{'name':'Fill','components':[{'type':'Image'}]}]},
            {'name':'Chapter','components':[{'type':'Button','onClick':[{'target':'Menu','component':'MainMenu','method':'LoadLevel','arg':1}]}]} ]}]}"));
        Assert.Contains("Loading scene Scene1 (1)", game.Play("click Menu/New\nframes 1"));
        SceneManager.LoadScene(2);
        game.Then("frames 1\nclick Menu/Chapter\nwait 0.25");
        Assert.True(O("Menu/Bar").activeSelf);
        // A quarter second into the load, the bar is visible and its fill is partly faded, while
        // scene 2 is still active.
        Assert.InRange(Alpha("Menu/Bar/Fill"), 0.3f, 0.7f);
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        game.Then("wait 0.3");
        // After 0.55 seconds in total, the load has switched the active scene to build index 1.
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.EndsWith("Quit", game.Then("click Menu/Quit"));
    }

    [Fact]
    public void J3_EscapeOpensAndClosesThePauseMenuInAGameScene()
    {
        var game = new Game(Scene(true, Buttons), Scene(false, Buttons, Game));
        game.Play("click Menu/New\nframes 2");
        // The loaded game scene closes the menu its file starts with.
        Assert.False(O("Menu").activeSelf);
        // 1.05 is the running time scale in a game scene; the pause menu drops it to 0.001.
        Assert.Equal(1.05f, Time.timeScale);
        var cam = O("Player/Camera");
        game.Then("press Escape");
        Assert.True(O("Menu").activeSelf);
        Assert.Equal(0.001f, Time.timeScale);
        Assert.False(cam.activeSelf);
        Assert.False(O("HUD").activeSelf);
        // Pausing hides the camera and HUD and also disables the listener, so the second Escape
        // must restore all three.
        Assert.False(cam.GetComponent<AudioListener>().enabled);
        game.Then("press Escape");
        Assert.False(O("Menu").activeSelf);
        Assert.Equal(1.05f, Time.timeScale);
        Assert.True(cam.activeSelf);
        Assert.True(O("HUD").activeSelf);
        Assert.True(cam.GetComponent<AudioListener>().enabled);
    }

    [Fact]
    public void J3_EscapeKeepsScene0sMenuOpenAndDoesNothingWhileDead()
    {
        var game = new Game(Scene(true, Buttons), Scene(false, Buttons, Game));
        // In scene 0 Escape leaves the menu open and time at 0.001.
        game.Play("frames 1\npress Escape\nframes 1");
        Assert.True(O("Menu").activeSelf);
        Assert.Equal(0.001f, Time.timeScale);
        // After Death is called on PlayerHealth, Escape no longer opens the menu, so the game
        // keeps its 1.05 scale.
        game.Then("click Menu/New\nframes 2\ncall Player PlayerHealth Death\npress Escape");
        Assert.False(O("Menu").activeSelf);
        Assert.Equal(1.05f, Time.timeScale);
    }
}
