using System;
using System.IO;
using UnityEngine;
using Vuforia;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the app as the player does: scenes built by the player's own code, frames run by the
/// engine stand-in. The engine is one per process, so the tests run one at a time.
/// </summary>
public static class App
{
    public static StringWriter Output;

    /// <summary>Starts a scene afresh (fingers lifted, prefs cleared), with output captured.</summary>
    public static void Open(string scene)
    {
        Input.Lift(0);
        Input.Lift(1);
        Host.Frame();
        Scenes.Register();
        PlayerPrefs.DeleteAll();
        Host.Errors.Clear();
        Host.Out = Output = new StringWriter();
        Host.LoadScene(scene);
        Host.Frame();
    }

    public static void Run(string commands)
    {
        var player = new Commands(Output);
        foreach (var line in commands.Split('\n')) player.Run(line.Trim());
    }

    public static GameObject Find(string name) => Commands.Find(name);

    public static T Get<T>(string name) => Find(name).GetComponent<T>();

    public static bool Playing(string name, string clip) => Find(name).GetComponent<Animation>().IsPlaying(clip);

    public static bool Drawn(string texture) =>
        System.Linq.Enumerable.Any(GUI.LastFrame, d => d.Texture && d.Texture.name == texture);

    /// <summary>The one thing drawn last frame with this texture.</summary>
    public static UnityEngine.Drawn Drawing(string texture) =>
        System.Linq.Enumerable.Single(GUI.LastFrame, d => d.Texture && d.Texture.name == texture);
}
