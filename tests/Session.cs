using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the example host the way a user does, with typed commands, on a fresh engine and empty
/// prefs kept in a file of the tests' own; Do returns what those commands printed.
/// </summary>
public class Session
{
    static Session()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId + ".prefs"));
    }

    readonly Host host = new Host();

    public Session()
    {
        Engine.Reset();
        PlayerPrefs.Reload();
        PlayerPrefs.DeleteAll();
        PlayerData.sceneLoadState = string.Empty;
        PlayerData.currency = 0;
    }

    /// <summary>A stored value as an earlier run of the game would have left it.</summary>
    public Session Pref(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
        return this;
    }

    /// <summary>Loads the scene, runs its first frame, then the commands.</summary>
    public Session Load(string scene, params string[] commands)
    {
        Do("load " + scene, "frames 1");
        Do(commands);
        return this;
    }

    public string Do(params string[] commands)
    {
        return Raise(() => { foreach (string command in commands) host.Execute(command); });
    }

    /// <summary>What the action printed: for what only a test may do, such as raising a store's callback.</summary>
    public string Raise(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    /// <summary>The line `show Object` prints for that object's component of that type.</summary>
    public string State(string objectName, string component)
    {
        return Do("show " + objectName).Split('\n').Select(l => l.Trim()).FirstOrDefault(l => l.StartsWith(component + ":") || l.StartsWith(component + " (")) ?? "";
    }

    public bool Active(string objectName)
    {
        return Engine.FindAny(objectName).activeInHierarchy;
    }
}
