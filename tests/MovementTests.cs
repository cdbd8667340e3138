/*
 * Drives first-person movement, mouse look, the pause cursor, leg kicks, the flashlight and zoom
 * through scenes built from JSON, scripted input lines and the log text that Play and Then return.
 * Then continues the run that Play started, and its text still holds that run's earlier lines, so
 * a check after a wait can still see sounds played before it.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;
using Xunit;

public class MovementTests
{
    /// <summary>
    /// A manager and a player that walks at 5 and runs at 10 units per second. Components name
    /// other objects by slash paths from the root. The foot's trigger sphere starts disabled, so
    /// the kick test can see the kick switch it on.
    /// </summary>
    const string Player = @"
        { ""name"": ""Manager"", ""tag"": ""Manager"" },
        { ""name"": ""Player"", ""tag"": ""Player"", ""position"": [0, 1, 0], ""components"": [
            { ""type"": ""CharacterController"" }, { ""type"": ""AudioSource"" }, { ""type"": ""PlayerHealth"" },
            { ""type"": ""FirstPersonController"", ""m_WalkSpeed"": 5, ""m_RunSpeed"": 10, ""m_RunstepLenghten"": 0.7, ""m_JumpSpeed"": 10,
              ""m_StickToGroundForce"": 10, ""m_GravityMultiplier"": 2, ""m_UseFovKick"": true, ""m_UseHeadBob"": true, ""m_StepInterval"": 5,
              ""m_FootstepSounds"": [""step1"", ""step2""], ""m_FootWaterSounds"": [""splash1"", ""splash2""], ""m_JumpSound"": ""jump"",
              ""m_LandSound"": ""land"", ""m_Camera"": ""Player/Camera"", ""m_AudioSource"": ""Player"" } ],
          ""children"": [ { ""name"": ""Camera"", ""position"": [0, 0.8, 0], ""components"": [ { ""type"": ""Camera"", ""fieldOfView"": 60 } ],
            ""children"": [ { ""name"": ""Legs"", ""components"": [ { ""type"": ""Animator"" }, { ""type"": ""AudioSource"" },
                { ""type"": ""Rigidbody"", ""isKinematic"": true },
                { ""type"": ""legs"", ""kick"": ""kick"", ""kickdoor"": ""kickdoor"", ""SphereCollider1"": ""Player/Camera/Legs/Foot"" } ],
              ""children"": [ { ""name"": ""Foot"", ""position"": [0, -1, 0.5], ""components"": [ { ""type"": ""SphereCollider"", ""isTrigger"": true, ""enabled"": false } ] } ] } ] } ] }";

    /// <summary>
    /// A non-empty more is pasted after the player inside the objects array, so it must begin with
    /// a comma. Key bindings are static and are reset here because other tests rebind them.
    /// </summary>
    static Game Scene(string more = "")
    {
        InputManager.Run = KeyCode.LeftShift; InputManager.Jump = KeyCode.Space; InputManager.Kick = KeyCode.Z; InputManager.Flashlight = KeyCode.F;
        return new Game(@"{ ""objects"": [" + Player + more + "] }");
    }

    static int Count(string log, string what) { return Regex.Matches(log, Regex.Escape(what)).Count; }

    [Fact]
    public void J12_PlayerWalksRunsJumpsAndLandsWithFootsteps()
    {
        var game = Scene();
        var log = game.Play("frames 10\nhold W\nwait 1");
        var player = GameObject.Find("Player").transform;
        Assert.Equal(5f, player.position.z, 0.3f);
        Assert.Contains("one shot step", log);
        game.Then("hold LeftShift\nwait 1");
        // A second of running at 10 adds about 10 to the 5 already walked, giving z ≈ 15, and the
        // FOV kick widens the 60-degree camera past 62.
        Assert.Equal(15f, player.position.z, 0.4f);
        Assert.True(GameObject.Find("Player/Camera").GetComponent<Camera>().fieldOfView > 62f);
        game.Then("release W\nrelease LeftShift\nframes 5\npress Space\nwait 0.3");
        // From rest at y 1, the jump at speed 10 lifts the player above 2 within 0.3 s, and 1.5 s
        // later it is back at 1.
        Assert.True(player.position.y > 2f);
        log = game.Then("wait 1.5");
        Assert.Equal(1f, player.position.y, 0.01f);
        // Only the 'Audio Player: play' lines are joined, so the last two must be jump and then
        // land; Aggregate throws if there are none.
        Assert.EndsWith("play jump\nAudio Player: play land", log.Split('\n').Where(l => l.StartsWith("Audio Player: play")).Aggregate((a, b) => a + "\n" + b));
    }

    [Fact]
    public void J12_FootstepsSplashInAPoolAndWalkingShovesABody()
    {
        // The 6×2×6 trigger centred at y 0.5 spans y -0.5 to 1.5 around the origin, so the player
        // at y 1 starts inside the pool; the crate sits 1.2 ahead in the walking path.
        var game = Scene(@",{ ""name"": ""Pool"", ""tag"": ""Pool"", ""position"": [0, 0.5, 0], ""components"": [ { ""type"": ""BoxCollider"", ""isTrigger"": true, ""size"": [6, 2, 6] } ] },
            { ""name"": ""Crate"", ""position"": [0, 0.5, 1.2], ""components"": [ { ""type"": ""BoxCollider"" }, { ""type"": ""Rigidbody"" } ] }");
        var log = game.Play("frames 10\nhold W\nwait 0.5");
        Assert.Contains("one shot splash", log);
        Assert.DoesNotContain("one shot step", log);
        Assert.True(GameObject.Find("Crate").GetComponent<Rigidbody>().velocity.z > 0f);
    }

    [Fact]
    public void J12_MouseTurnsBodyAndCameraAndThePauseMenuFreesTheCursor()
    {
        var fields = new[] { "run", "reload", "fire", "jump", "dynamite", "flashlight", "kick" };
        // Each name f becomes a property 'fInputField' that points at an object named f carrying
        // an InputField; the menu starts inactive.
        var game = Scene(@",{ ""name"": ""Menu"", ""active"": false }, { ""name"": ""Input"", ""components"": [ { ""type"": ""InputManager"", ""menu"": ""Menu"", ""FPC"": ""Player"" "
            + string.Concat(fields.Select(f => ", \"" + f + "InputField\": \"" + f + "\"")) + " } ] }"
            + string.Concat(fields.Select(f => ", { \"name\": \"" + f + "\", \"components\": [ { \"type\": \"InputField\" } ] }")));
        game.Play("frames 10\naxis Mouse X 10\naxis Mouse Y 5\nframes 1\naxis Mouse X 0\naxis Mouse Y 0\nframes 5");
        // One frame of Mouse X 10 yaws the body to 20, and Mouse Y 5 pitches the camera up to 350
        // (−10), so here one axis unit turns 2 degrees on each axis.
        Assert.Equal(20f, GameObject.Find("Player").transform.eulerAngles.y, 0.1f);
        Assert.Equal(350f, GameObject.Find("Player/Camera").transform.localEulerAngles.x, 0.1f);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        game.Then("press Escape");
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        Assert.True(Cursor.visible);
    }

    [Fact]
    public void J13_LegsWalkWhileMovingAndKickWithHitSpheresAndSounds()
    {
        // The foot sits at local (0,-1,0.5) under the camera at (0,0.8,0) under the player at
        // (0,1,0), which puts it near world (0,0.8,0.5), inside this unit door box at (0,0.5,0.6).
        var game = Scene(@",{ ""name"": ""Door"", ""tag"": ""Doorwood"", ""position"": [0, 0.5, 0.6], ""components"": [ { ""type"": ""BoxCollider"" } ] }");
        var log = game.Play("frames 10\nhold W\nframes 3\nrelease W\nframes 2");
        var legs = GameObject.Find("Player/Camera/Legs");
        Assert.Contains("Animator Legs: play Walk", log);
        Assert.False(legs.GetComponent<Animator>().enabled);
        log = game.Then("press Z\nframes 3");
        Assert.True(legs.GetComponentInChildren<SphereCollider>().enabled);
        // The Kick trigger is logged before the kick sound, and the hit on the Doorwood-tagged
        // door adds the kickdoor sound.
        Assert.Contains("Animator Legs: trigger Kick\nAudio Legs: one shot kick\n", log);
        Assert.Contains("Audio Legs: one shot kickdoor", log);
        game.Then("wait 0.6");
        Assert.False(legs.GetComponentInChildren<SphereCollider>().enabled);
    }

    [Fact]
    public void J14_FlashlightTogglesAndRightClickZooms()
    {
        var game = Scene(@",{ ""name"": ""Torch"", ""components"": [ { ""type"": ""Light"" }, { ""type"": ""AudioSource"", ""clip"": ""click"" }, { ""type"": ""flashlight"" } ] },
            { ""name"": ""Gun"", ""components"": [ { ""type"": ""Camera"", ""fieldOfView"": 60 }, { ""type"": ""zoom"", ""cam"": ""Gun"", ""normal"": 60 } ] }");
        // F toggles the torch light with its click sound, and Mouse1 zooms the gun camera from 60
        // to 25; the second round restores both.
        var log = game.Play("press F\nwait 0.5\npress Mouse1\nwait 1");
        Assert.False(GameObject.Find("Torch").GetComponent<Light>().enabled);
        Assert.Contains("Audio Torch: play click", log);
        Assert.Equal(25f, GameObject.Find("Gun").GetComponent<Camera>().fieldOfView, 0.1f);
        game.Then("press F\nwait 0.5\npress Mouse1\nwait 1");
        Assert.True(GameObject.Find("Torch").GetComponent<Light>().enabled);
        Assert.Equal(60f, GameObject.Find("Gun").GetComponent<Camera>().fieldOfView, 0.1f);
    }
}
