/*
 * Loads a scene from a clean state, replays text commands through Program.Execute and looks up
 * scene objects by name for the tests' asserts. Start has to come first, because it resets the
 * engine and loads the scene that the commands act on.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Loads the Player's scenes and drives them with the Player's own commands.</summary>
static class Game
{
    /// <summary>
    /// A static constructor runs before the first use of any Game member, so the scenes are
    /// registered before any Start.
    /// </summary>
    static Game() { Scenes.Register(); }

    public static void Start(string scene, bool keepPrefs = false)
    {
        if (!keepPrefs) File.Delete("PlayerPrefs.txt");
        Engine.Reset();
        Engine.Load(scene);
        Engine.Frame();
    }

    public static void Run(params string[] commands)
    {
        foreach (string command in commands) Program.Execute(command);
        // This check runs after every command has executed, so a command that names a missing
        // object fails the test even when the test has no assert of its own.
        Assert.DoesNotContain(Engine.Output, line => line.StartsWith("Exception") || line.StartsWith("no object"));
    }

    public static T Get<T>(string name) where T : Component { return Engine.Find(name).GetComponent<T>(); }
    public static bool Active(string name) { return Engine.Find(name).activeInHierarchy; }
    public static Vector3 Position(string name) { return Engine.Find(name).transform.position; }
    public static string Parent(string name) { return Engine.Find(name).transform.parent.name; }
    public static bool Printed(string text) { return Engine.Output.Any(line => line.Contains(text)); }
}
