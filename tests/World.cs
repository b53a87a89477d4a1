using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from a cleared world with the example's scenes registered.
public abstract class World
{
    protected readonly StringWriter output = new StringWriter();

    protected World()
    {
        Engine.Reset();
        foreach (FieldInfo f in typeof(Entity).GetFields()) f.SetValue(null, Activator.CreateInstance(f.FieldType));
        GlobalValue.UITpyeAppear = GlobalValue.VideoAppear = 0;
        Scenes.Register();
        Console.SetOut(output);
    }

    // Loads the "playing" scene; setup changes its objects before they wake, as another scene file would.
    protected static void LoadPlaying(Action setup = null)
    {
        Engine.AddScene(2, "playing", () => { Scenes.PlayingScene(); setup?.Invoke(); });
        Engine.Load(2);
    }

    protected static void Run(string line) { Program.Execute(line); }
    protected static GameObject Find(string path) { return Program.Find(path); }
    protected static GameObject Child(string path, string child) { return Find(path).transform.Find(child).gameObject; }
}
