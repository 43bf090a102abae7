using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the example host as a user would: options, then its commands; the log and the scene
/// objects are read afterwards. Each test has its own data folder.
/// </summary>
public abstract class Run : IDisposable
{
    protected readonly string data = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid());
    private StringWriter log_ = new StringWriter();

    protected Run()
    {
        Engine.Out = log_;
        UnityEngine.Random.InitState(7);
    }

    public void Dispose()
    {
        Engine.Out = Console.Out;
        if (Directory.Exists(data)) Directory.Delete(data, true);
    }

    protected void Start(params string[] options) { Host.Start(options.Concat(new[] { "--data", data }).ToArray()); }

    protected void Do(params string[] commands)
    {
        foreach (string c in commands) Host.Run(c);
    }

    /// <summary>The log since the last call.</summary>
    protected string Log()
    {
        string text = log_.ToString();
        log_ = new StringWriter();
        Engine.Out = log_;
        return text;
    }

    /// <summary>The object of that name, an active one first.</summary>
    protected static GameObject Find(string name)
    {
        return Engine.objects.Where(g => g.name == name).OrderByDescending(g => g.activeInHierarchy).First();
    }

    /// <summary>The active objects of that name, in creation order (the left team's players first).</summary>
    protected static GameObject[] All(string name) { return Engine.objects.Where(g => g.name == name && g.activeInHierarchy).ToArray(); }

    protected static bool Exists(string name) { return Engine.objects.Any(g => g.name == name); }

    protected static T Get<T>(string name) { return Find(name).GetComponent<T>(); }

    protected static Savedata Save { get { return Get<Savedata>("Savedata"); } }

    /// <summary>A later run: the tutorial already seen, the splash skipped with a key.</summary>
    protected void Menu(params string[] options)
    {
        Start(options);
        Do("wait 1");
        Save.alreadySeenTutorial = true;
        Do("key Space", "wait 30");
        Assert.Equal(2, Application.loadedLevel);
    }

    /// <summary>From the menu to a two-player match.</summary>
    protected void TwoPlayerMatch()
    {
        Menu();
        Do("tap PlayTwoButton", "wait 40");
        Assert.Equal(3, Application.loadedLevel);
    }
}
