using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is static: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts a scene the way the start program does, in a fresh data folder, and keeps what it prints.
/// </summary>
public sealed class GameSession : IDisposable
{
    public readonly List<string> Lines = new List<string>();
    public readonly string DataDir;

    /// <param name="prepare">runs in the fresh data folder before the scene is built (saved progress, level files...)</param>
    public GameSession(string scene, Action<GameSession> prepare = null)
    {
        Engine.Reset();
        Time.timeScale = 1;
        DataDir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(DataDir);
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", DataDir);
        Engine.Output = Lines.Add;
        prepare?.Invoke(this);
        Program.Run(new[] { scene }, new StringReader(""));
    }

    /// <summary>Runs start-program commands ("frames 30", "press X Y", "click 1 2", ...).</summary>
    public GameSession Run(params string[] commands)
    {
        foreach (var command in commands)
            Program.Execute(command);
        return this;
    }

    public string Output => string.Join("\n", Lines);

    /// <summary>Lines printed since the given count of lines.</summary>
    public IEnumerable<string> Since(int count) => Lines.Skip(count);

    /// <summary>Text of the active object with that name, as `show` prints it.</summary>
    public string Text(string objectName) =>
        Engine.SceneObjects.First(o => o.name == objectName && o.activeInHierarchy).GetComponent<UnityEngine.UI.Text>().text;

    public GameObject Object(string name) => Engine.SceneObjects.FirstOrDefault(o => o.name == name);

    public static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();

    public static T Field<T>(object target, string name) => Inspector.Get<T>(target, name);

    public void Dispose()
    {
        Engine.Reset();
        Engine.Output = Console.WriteLine;
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", null);
        try { Directory.Delete(DataDir, true); } catch (IOException) { }
    }
}
