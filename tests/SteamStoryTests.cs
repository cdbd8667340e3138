/*
 * Plays scripted scenes for the third story stage and checks what its triggers, timed end sequence
 * and checkpoints leave in the scene. Every test builds its JSON scene through Scene, which places
 * the Manager object ahead of a Player that carries the story3 component. Each test then drives
 * the scene with Game.Play and Game.Then scripts. The checks read the returned log, the
 * achievements file under game.Data, or GameObject.Find results.
 */
using System.IO;
using BeautifulDissolves;
using UnityEngine;
using Xunit;

public class SteamStoryTests
{
    /// <summary>
    /// The trailing comma lets Scene put the Player object straight after this one. The s3 field
    /// points the checkpoint manager at the Player, which holds the story3 component.
    /// </summary>
    const string Manager = @"{ ""name"": ""Manager"", ""tag"": ""Manager"", ""components"": [ { ""type"": ""SteamHandler"" }, { ""type"": ""CheckPointsManager"", ""s3"": ""Player"" } ] },";

    /// <summary>
    /// A trigger box named after the story field it fills, placed at (x, 1, 0). The player starts
    /// at (0, 1, 0), so moving it to x = 10 walks it into a trigger built with x = 10.
    /// </summary>
    static string Trigger(string name, int x) { return @"{ ""name"": """ + name + @""", ""position"": [" + x + @", 1, 0], ""components"": [ { ""type"": ""BoxCollider"", ""isTrigger"": true } ] }"; }

    /// <summary>
    /// story3 is spliced inside the story3 component, so it must be empty or begin with a comma.
    /// objects follows the Player object and so must not start with a comma.
    /// </summary>
    static string Scene(string story3, string objects)
    {
        return @"{ ""objects"": [ " + Manager + @"
            { ""name"": ""Player"", ""tag"": ""Player"", ""position"": [0, 1, 0], ""components"": [ { ""type"": ""CharacterController"" }, { ""type"": ""story3"" " + story3 + @" } ] },
            " + objects + " ] }";
    }

    [Fact]
    public void J27_StoryTriggerUnlocksAchievementKeptUntilReset()
    {
        var game = new Game(Scene("", Trigger("a30", 10)));
        Assert.Contains("achievement unlocked: a30", game.Play("wait 0.2\nmove Player 10 1 0\nwait 0.2"));
        var file = Path.Combine(game.Data, "SteamAchievements.txt");
        // The unlock is written to the file as one line per achievement name.
        Assert.Equal(new[] { "a30" }, File.ReadAllLines(file));

        // A new Play still reports the stored achievement. Only ResetSteamStats empties the file.
        Assert.Contains("achievements: a30", game.Play("wait 0.2"));
        game.Then("call Manager SteamHandler ResetSteamStats");
        Assert.Empty(File.ReadAllLines(file));
    }

    [Fact]
    public void J26_NabDeathClipLeadsThroughTheDissolvesToTheCredits()
    {
        // Every player dissolve field names PD and every Naberius dissolve field names ND, so one
        // Dissolve component on each side stands in for all of its stages.
        var game = new Game(Scene(@", ""credits"": ""Credits"", ""endcam"": ""EndCam"", ""playermodelS3"": ""Model"",
                ""playermodelS3DISSOLVE"": ""PD"", ""nabmodelS3DISSOLVE"": ""ND"", ""playerdissolve1"": ""PD"", ""playerdissolve2"": ""PD"", ""playerdissolve3"": ""PD"",
                ""playerdissolve4"": ""PD"", ""nabdissolve1"": ""ND"", ""nabdissolve2"": ""ND"", ""nabdissolve3"": ""ND"", ""nabdissolve4"": ""ND"", ""nabdissolve5"": ""ND""",
            Trigger("nabdieclip", 10) + @", { ""name"": ""Credits"" }, { ""name"": ""EndCam"" }, { ""name"": ""Model"" },
            { ""name"": ""PD"", ""components"": [ { ""type"": ""Dissolve"" } ] }, { ""name"": ""ND"", ""components"": [ { ""type"": ""Dissolve"" } ] }"));
        game.Play("wait 0.2\nmove Player 10 1 0\nwait 8");
        Assert.NotNull(GameObject.Find("EndCam"));
        Assert.NotNull(GameObject.Find("Model"));

        // GameObject.Find skips inactive objects, so a null result means hidden or destroyed.
        // Counted from the move, the checks fall at about 8, 30 and 41 seconds. By 30 seconds the
        // model is gone, PD has reached amount 1 while ND is still at 0, and the credits are not
        // yet shown. By 41 seconds the credits show and EndCam and ND are gone.
        game.Then("wait 22");
        Assert.Null(GameObject.Find("Model"));
        Assert.Equal(1f, GameObject.Find("PD").GetComponent<Dissolve>().amount);
        Assert.Equal(0f, GameObject.Find("ND").GetComponent<Dissolve>().amount);
        Assert.Null(GameObject.Find("Credits"));

        game.Then("wait 11");
        Assert.NotNull(GameObject.Find("Credits"));
        Assert.Null(GameObject.Find("EndCam"));
        Assert.Null(GameObject.Find("ND"));
    }

    [Fact]
    public void CheckpointsRestoreTheirStageAndTheStoryGoesOnFromThere()
    {
        // Each stone is a parent holding a child named stone with 500 health, so TakeDamage 500 on
        // stone1/stone brings it to zero.
        string stone(string n) { return @"{ ""name"": """ + n + @""", ""children"": [ { ""name"": ""stone"", ""components"": [ { ""type"": ""EnemyHealth"", ""currentHealth"": 500 }, { ""type"": ""stone"" } ] } ] }"; }
        var game = new Game(Scene(@", ""start1"": ""start1"", ""field1"": ""field1"", ""field2"": ""field2"", ""field3"": ""field3"", ""start1stone1"": ""stone1"",
                ""start1stone2"": ""stone2"", ""spawns1"": ""spawns1"", ""spawns2"": ""spawns2""",
            stone("stone1") + "," + stone("stone2") + @", { ""name"": ""start1"" }, { ""name"": ""field1"" }, { ""name"": ""field2"" }, { ""name"": ""field3"" },
            { ""name"": ""spawns1"" }, { ""name"": ""spawns2"" }"));

        // Checkpoint 21 shows only stone1, field2 and spawns1. Killing stone1 then brings in
        // stone2 and field3 and takes field2 away.
        game.Play("frames 2\ncall Manager CheckPointsManager LoadCheckPoint 21\nframes 2");
        foreach (var n in new[] { "stone1", "field2", "spawns1" }) Assert.NotNull(GameObject.Find(n));
        foreach (var n in new[] { "start1", "field1", "stone2", "field3" }) Assert.Null(GameObject.Find(n));
        game.Then("call stone1/stone EnemyHealth TakeDamage 500\nframes 3");
        foreach (var n in new[] { "stone2", "field3" }) Assert.NotNull(GameObject.Find(n));
        Assert.Null(GameObject.Find("field2"));

        // Checkpoint 22, loaded in a new run, restores the next stage directly and leaves the
        // earlier objects hidden.
        game.Play("frames 2\ncall Manager CheckPointsManager LoadCheckPoint 22\nframes 2");
        foreach (var n in new[] { "stone2", "field3", "spawns2" }) Assert.NotNull(GameObject.Find(n));
        foreach (var n in new[] { "start1", "field1", "field2", "stone1", "spawns1" }) Assert.Null(GameObject.Find(n));
    }
}
