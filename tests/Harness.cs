using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test: a fresh engine and empty prefs, the example's scenes, commands as the host takes them.</summary>
public abstract class Harness : IDisposable
{
    protected readonly string PrefsFile = Path.Combine(Path.GetTempPath(), "mahluk-test-" + Guid.NewGuid() + ".prefs.json");

    protected void Start(string scene = "Intro") { Game.Start(PrefsFile, scene); }

    protected static void Run(params string[] commands) { foreach (string c in commands) Game.Execute(c); }

    protected static GameObject Find(string name) { return Game.Find(name); }

    protected static T Get<T>(string name) where T : Component { return Game.Find(name).GetComponent<T>(); }

    public void Dispose()
    {
        if (File.Exists(PrefsFile)) File.Delete(PrefsFile);
    }
}
