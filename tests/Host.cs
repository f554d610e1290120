using UnityEngine;
using Xunit;

// The engine stand-in's state is static: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the example's scenes with the example's own commands.</summary>
static class Host
{
    /// <summary>Resets the engine, then loads the scene as the example's load command does.</summary>
    public static void Load(string scene)
    {
        Engine.Reset();
        Scenes.Install();
        Program.Execute("load " + scene);
    }

    public static void Do(params string[] commands)
    {
        foreach (string command in commands) Program.Execute(command);
    }

    public static GameObject Find(string name) => GameObject.Find(name);
    public static string Text(string name) => Find(name).GetComponent<UnityEngine.UI.Text>().text;
    public static void Near(Vector3 want, Vector3 got, float within = 0.02f) =>
        Assert.True((want - got).magnitude < within, want + " != " + got);
}
