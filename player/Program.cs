// The console player: starts at the first scene and runs the typed commands, one a line, from
// standard input until quit or its end (see README).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Vuforia;

public static class Program
{
    /// <summary>
    /// Registers every scene builder, loads the first scene and runs one frame before any command
    /// is read; the loop ends when Run returns false for quit or when ReadLine gives null at the
    /// end of input.
    /// </summary>
    public static void Main()
    {
        Scenes.Register();
        Host.LoadScene(Scenes.First);
        Host.Frame();
        var player = new Commands(Console.Out);
        string line;
        while ((line = Console.ReadLine()) != null && player.Run(line)) { }
    }
}

/// <summary>The player's commands; each prints what it did and what happened.</summary>
public class Commands
{
    readonly TextWriter output;
    /// <summary>
    /// Last write time, in UTC, seen for each photo file path; a file is printed again only when
    /// that time changes, and entries for deleted files stay.
    /// </summary>
    readonly Dictionary<string, DateTime> photos = new Dictionary<string, DateTime>();
    /// <summary>
    /// False until the first scan ends, so files already in the folder at that point are recorded
    /// but never printed.
    /// </summary>
    bool photosKnown;

    public Commands(TextWriter output) { this.output = output; }

    /// <summary>Runs one command line; false on quit.</summary>
    public bool Run(string line)
    {
        // Only the space character separates words, and runs of spaces count as one, so "tap  10
        // 20" gives tap, 10 and 20.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Blank lines and comments return before NewPhotos, as quit does below, so none of them
        // prints photos.
        if (words.Length == 0 || words[0].StartsWith("#")) return true;
        try
        {
            switch (words[0])
            {
                case "quit": return false;
                // A missing count throws IndexOutOfRangeException and a non-number throws
                // FormatException; the catch below turns both into bad command.
                case "frames": Host.Frames(int.Parse(words[1])); break;
                // The press and the lift fall in separate frames; tap 500 380 presses finger 0 at
                // engine point (500, 220), since Point flips y on the 600-high screen.
                case "tap":
                    Input.Press(0, Point(words[1], words[2]));
                    Host.Frame();
                    Input.Lift(0);
                    Host.Frame();
                    break;
                case "touch": Input.Press(int.Parse(words[1]), Point(words[2], words[3])); Host.Frame(); break;
                case "release": Input.Lift(int.Parse(words[1])); Host.Frame(); break;
                case "card":
                    // Any second word but seen, such as lost, reports NOT_FOUND; a count of zero
                    // from Report is taken to mean there is no card of that name.
                    var status = words[2] == "seen" ? TrackableBehaviour.Status.TRACKED : TrackableBehaviour.Status.NOT_FOUND;
                    if (TrackableBehaviour.Report(words[1], status) == 0) output.WriteLine($"no card {words[1]} in this scene");
                    break;
                case "send": Send(words[1], words[2]); break;
                case "screen":
                    foreach (var d in GUI.LastFrame) output.WriteLine(d);
                    break;
                case "show": Show(words[1]); break;
                default: output.WriteLine($"unknown command: {words[0]}"); break;
            }
        }
        catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException)
        {
            output.WriteLine($"bad command: {line}");
        }
        NewPhotos();
        return true;
    }

    /// <summary>A point typed with the origin top-left, as `screen` prints; the engine's is bottom-left.</summary>
    static Vector2 Point(string x, string y) => new Vector2(float.Parse(x), Screen.height - float.Parse(y));

    /// <summary>
    /// Returns the first game object with exactly that name among all Transforms, or null; when
    /// names repeat, which one wins depends on the order FindObjectsOfType gives.
    /// </summary>
    public static GameObject Find(string name) => UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).FirstOrDefault(g => g.name == name);

    void Send(string objectName, string method)
    {
        var go = Find(objectName);
        // Takes the first MonoBehaviour in the object or its children whose type has a public
        // parameterless method of that name; GetMethod without binding flags ignores private
        // methods, so a private Start cannot be sent.
        var target = go?.GetComponentsInChildren<MonoBehaviour>().FirstOrDefault(b => b.GetType().GetMethod(method, Type.EmptyTypes) != null);
        if (target == null) { output.WriteLine($"nothing named {objectName} has {method}"); return; }
        // An exception inside the called method arrives wrapped in TargetInvocationException,
        // which the catch in Run does not take.
        target.GetType().GetMethod(method, Type.EmptyTypes).Invoke(target, null);
    }

    void Show(string name)
    {
        var go = Find(name);
        if (go == null) { output.WriteLine($"no object {name}"); return; }
        var t = go.transform;
        output.WriteLine($"{name}: position {t.localPosition} angles {t.localEulerAngles} scale {t.localScale}");
        // Only these fixed clip names are checked, so a clip playing under another name shows as
        // nothing.
        var animation = go.GetComponent<Animation>();
        if (animation != null)
            output.WriteLine($"  playing: {string.Join(", ", new[] { "enter", "wait", "walk", "size", "roar", "eat", "ani01", "start", "help", "event_wait", "step" }.Where(animation.IsPlaying).DefaultIfEmpty("nothing"))}");
        var audio = go.GetComponent<AudioSource>();
        if (audio != null)
            output.WriteLine($"  sound: {(audio.clip ? audio.clip.name : "none")} {(audio.isPlaying ? "playing" : "stopped")}{(audio.loop ? " loop" : "")}");
        var particles = go.GetComponentsInChildren<ParticleSystem>(true);
        if (particles.Length > 0)
            output.WriteLine($"  particles: {string.Join(", ", particles.Select(p => $"{p.gameObject.name} {(p.isPlaying ? "playing" : "stopped")}"))}");
        var renderers = go.GetComponentsInChildren<Renderer>(true);
        if (renderers.Length > 0)
            output.WriteLine($"  renderers: {string.Join(", ", renderers.Select(r => $"{r.gameObject.name} {(r.enabled ? "on" : "off")}"))}");
    }

    /// <summary>Prints the photos that the scripts wrote since the last command.</summary>
    void NewPhotos()
    {
        // Reads the private static PHOTO_PATH of BasebuttonScript by reflection; if that field is
        // missing or is not a string, nothing is ever reported.
        var folder = typeof(BasebuttonScript).GetField("PHOTO_PATH", BindingFlags.NonPublic | BindingFlags.Static)?.GetValue(null) as string;
        if (folder == null || !Directory.Exists(folder)) return;
        foreach (var file in Directory.GetFiles(folder))
        {
            var written = File.GetLastWriteTimeUtc(file);
            if (photos.TryGetValue(file, out var seen) && seen == written) continue;
            photos[file] = written;
            if (photosKnown) output.WriteLine($"[file] {file} ({new FileInfo(file).Length} bytes)");
        }
        photosKnown = true;
    }
}
