using System;
using System.IO;
using System.Linq;
using UnityEngine.StandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays scene files and an input script with the player, in a fresh data folder.</summary>
public class Game
{
    public readonly string Dir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
    public string Data { get { return Path.Combine(Dir, "data"); } }

    /// <summary>Writes the scenes (Scene0, Scene1, ... in order) to a new folder.</summary>
    public Game(params string[] scenes)
    {
        Directory.CreateDirectory(Path.Combine(Dir, "scenes"));
        Directory.CreateDirectory(Data);
        for (int i = 0; i < scenes.Length; i++) File.WriteAllText(Path.Combine(Dir, "scenes", "Scene" + i + ".json"), scenes[i]);
    }

    /// <summary>Starts the game afresh (a new run on the same data folder) and plays the script; returns the log.</summary>
    public string Play(string script)
    {
        Engine.Reset();
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", Data);
        Engine.Output = TextWriter.Null;
        Player.Script.Play(Path.Combine(Dir, "scenes"), new StringReader(script));
        return string.Join("\n", Engine.Lines);
    }

    /// <summary>Runs more script lines in the running game; returns the whole log.</summary>
    public string Then(string script)
    {
        foreach (var line in script.Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0)) Player.Script.Run(line);
        return string.Join("\n", Engine.Lines);
    }
}
