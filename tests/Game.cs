using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine stand-in keeps scenes, input, time and the save folder in static state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The example's host on a temporary save folder, driven by its commands.</summary>
public sealed class Game : IDisposable
{
    public readonly string Folder = Path.Combine(Path.GetTempPath(), "minion-tests-" + Guid.NewGuid().ToString("N"));
    public Host Host;

    public Game()
    {
        Console.SetError(TextWriter.Null);
        Restart();
    }

    public void Restart() => Host = new Host(Folder);

    /// <summary>Runs the commands; a command's complaint fails the test.</summary>
    public void Run(params string[] commands)
    {
        foreach (var command in commands) Assert.Equal("", Host.Run(command));
    }

    public string Show() => Host.Run("show");

    public T Get<T>(string name, int n = 1) => Host.Find(name, n).GetComponent<T>();

    public int Count(string name) => Host.Shown().Count(s => s.gameObject.name == name);

    public void NewProfile(string name) => Run("click NewProfile", "type NameInput " + name, "click Create");

    /// <summary>The row of the profile with that name in the menu's list, from 1.</summary>
    public int Row(string name) => Host.Shown().Where(s => s.gameObject.name == "ProfileName").Select(s => s.gameObject.GetComponent<UnityEngine.UI.Text>().text).ToList().IndexOf(name) + 1;

    /// <summary>A new profile, selected: the World scene, after its first frames.</summary>
    public Game Play()
    {
        NewProfile("Ash");
        Run("click Select", "wait 0.1");
        return this;
    }

    public Trainer Trainer => Get<Trainer>("Player");

    public static void Set(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
    }

    public void Dispose()
    {
        if (Directory.Exists(Folder)) Directory.Delete(Folder, true);
    }
}
