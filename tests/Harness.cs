using System;
using System.IO;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test: a fresh engine and empty prefs, the example's scenes, commands as the host takes them.</summary>
public abstract class Harness : IDisposable
{
    protected readonly string PrefsFile = Path.Combine(Path.GetTempPath(), "mahluk-test-" + Guid.NewGuid() + ".prefs.json");

    protected void Start(string scene = "Intro") { Game.Start(PrefsFile, scene); }

    /// <summary>Story mode in Oyun past the tutorial, on the given saved values, with a fixed seed.</summary>
    protected void Story(params (string key, int value)[] saved)
    {
        Start();
        UnityEngine.Random.seed = 5;
        ObscuredPrefs.SetInt("Egitim", 1);
        foreach (var (key, value) in saved) ObscuredPrefs.SetInt(key, value);
        Engine.LoadScene("Oyun");
        Run("wait 0.1");
    }

    /// <summary>An enemy copied from its prefab, at z on the player's forward line.</summary>
    protected static GameObject Place(GameObject prefab, float z, string name = null)
    {
        var go = (GameObject)UnityEngine.Object.Instantiate(prefab, new Vector3(0, 0, z), Quaternion.identity);
        if (name != null) go.name = name;
        return go;
    }

    protected static void Run(params string[] commands) { foreach (string c in commands) Game.Execute(c); }

    protected static GameObject Find(string name) { return Game.Find(name); }

    protected static T Get<T>(string name) where T : Component { return Game.Find(name).GetComponent<T>(); }

    public void Dispose()
    {
        if (File.Exists(PrefsFile)) File.Delete(PrefsFile);
    }
}
