using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is one shared world.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from fresh settings, loads a scene of the start and reads what the game printed;
// a script exception fails it.
public abstract class GameTest : IDisposable
{
    readonly StringWriter output = new StringWriter();

    protected GameTest()
    {
        // The hero's fire and throw cooldowns count from the game's start, which the menus pass in a real run.
        if (Time.time < 1) Engine.Run(1);
        Console.SetOut(output);
        UnityEngine.Random.InitState(1);
        PlayerPrefs.DeleteAll();
        AudioListener.volume = 1;
        Engine.SetAxis("Horizontal", 0);
        Engine.SetAxis("Vertical", 0);
        Scenes.Register();
    }

    public void Dispose() { Assert.DoesNotContain("exception:", Output); }

    protected string Output { get { return output.ToString(); } }

    protected int Count(string line) { return Output.Split(line + "\n").Length - 1; }

    protected static void Do(params string[] commands) { foreach (string c in commands) Program.Execute(c); }

    protected static GameObject Find(string name) { return GameObject.Find(name); }

    protected static T Get<T>(string name) { return Find(name).GetComponent<T>(); }

    protected static GameObject Hero { get { return Find("Hero"); } }

    protected static PlayerController Player { get { return Get<PlayerController>("Hero"); } }

    protected static void Teleport(float x)
    {
        Hero.transform.position = new Vector3(x, 1);
        Find("Main Camera").transform.position = new Vector3(x, 2, -10);
    }

    protected static GameObject WaitFor(string name, float seconds)
    {
        for (int i = 0; i < seconds * 50 && Find(name) == null; i++) Engine.Frame();
        return Find(name);
    }
}
