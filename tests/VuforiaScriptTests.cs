/*
 * Tests for the Vuforia scripts and TouchRejectScript, run through an App and Host harness. Each
 * test either opens a named scene or builds one by registering a build action. It then inspects
 * objects with App.Get or App.Find, reads logged output, and requires Host.Errors to be empty.
 * Tests that change global state, such as the platform or the static factory, reset or restore it
 * so the checks see only what the scene itself did.
 */
using System;
using System.Linq;
using UnityEngine;
using Vuforia;
using Xunit;

/// <summary>The Vuforia scripts as the scenes and Vuforia's prefabs hold them; TouchRejectScript.</summary>
public class VuforiaScriptTests
{
    /// <summary>Builds a scene of the given objects, so Awake runs once they all are set, and runs one frame.</summary>
    static void OpenBuilt(Action build)
    {
        // Reusing the "built" key replaces any earlier action, so each call opens the scene just
        // described.
        Host.Scenes["built"] = build;
        App.Open("built");
    }

    [Theory]
    [InlineData(RuntimePlatform.Android, typeof(AndroidUnityPlayer))]
    [InlineData(RuntimePlatform.IPhonePlayer, typeof(IOSUnityPlayer))]
    [InlineData(RuntimePlatform.WindowsEditor, typeof(PlayModeUnityPlayer))]
    [InlineData(RuntimePlatform.LinuxPlayer, typeof(NullUnityPlayer))]
    public void ArCameraPicksPlayerForPlatformAndInstallsFactory(RuntimePlatform platform, Type player)
    {
        // Application.platform is global, so it is saved here and restored in the finally block,
        // keeping later tests on the original platform.
        var saved = Application.platform;
        try
        {
            Application.platform = platform;
            // Clearing the factory first means the type check below proves the scene's camera
            // installed it, rather than one left by an earlier test.
            BehaviourComponentFactory.Instance = null;
            App.Open("Verify");
            var vuforia = App.Get<VuforiaBehaviour>("ARCamera");
            Assert.IsType(player, vuforia.UnityPlayer);
            Assert.IsType<VuforiaBehaviourComponentFactory>(BehaviourComponentFactory.Instance);
            Assert.Contains("[log] Setting BehaviourComponentFactory", App.Output.ToString());
            Assert.Empty(Host.Errors);
        }
        finally { Application.platform = saved; }
    }

    [Fact]
    public void InstanceFollowsSceneAndCardsLoseTheirPlaceholderPlanes()
    {
        App.Open("Verify");
        Assert.Same(App.Get<VuforiaBehaviour>("ARCamera"), VuforiaBehaviour.Instance);
        // A Unity object converts to false when missing or destroyed, so these pass once the
        // marker's placeholder renderer and filter are gone.
        Assert.False(App.Get<MeshRenderer>("FrameMarker01"));
        Assert.False(App.Get<MeshFilter>("FrameMarker01"));

        // Opening a second scene checks that Instance moves to that scene's camera instead of
        // keeping the first one.
        App.Open("globalsmart");
        Assert.Same(App.Get<VuforiaBehaviour>("ARCamera"), VuforiaBehaviour.Instance);
        Assert.False(App.Get<MeshRenderer>("Card7"));
        Assert.False(App.Get<MeshFilter>("Card7"));
        Assert.Empty(Host.Errors);
    }

    [Theory]
    [InlineData(1)]
    [InlineData(3)]
    public void MaskOutDrawsEveryMaterialSlotWithTheMask(int slots)
    {
        var mask = new Material("mask");
        OpenBuilt(() =>
        {
            var go = new GameObject("Occluder");
            // With slots = 3 the renderer starts with own0, own1 and own2.
            go.AddComponent<MeshRenderer>().sharedMaterials = Enumerable.Range(0, slots).Select(i => new Material("own" + i)).ToArray();
            go.AddComponent<MaskOutBehaviour>().maskMaterial = mask;
        });
        var materials = App.Get<MeshRenderer>("Occluder").sharedMaterials;
        Assert.Equal(slots, materials.Length);
        // The length check and this per-slot check together show every slot was replaced and none
        // were dropped or added.
        Assert.All(materials, m => Assert.Same(mask, m));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TurnOffWordRemovesItsRendererAndTextChild()
    {
        OpenBuilt(() =>
        {
            var word = new GameObject("Word");
            word.AddComponent<MeshRenderer>();
            new GameObject("Text").transform.parent = word.transform;
            word.AddComponent<TurnOffWordBehaviour>();
        });
        Assert.False(App.Get<MeshRenderer>("Word"));
        // Find returns null once the Text child has been removed along with the renderer.
        Assert.Null(App.Find("Text"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void WireframeContentShowsOnlyWhileDetectedOrTracked()
    {
        OpenBuilt(() =>
        {
            var target = new GameObject("Target");
            target.AddComponent<MarkerBehaviour>().TrackableName = "Wire";
            target.AddComponent<WireframeTrackableEventHandler>();
            var cube = new GameObject("Cube");
            cube.transform.parent = target.transform;
            cube.AddComponent<MeshRenderer>();
            cube.AddComponent<BoxCollider>();
            cube.AddComponent<WireframeBehaviour>();
        });
        var cube = App.Find("Cube");
        // The components are fetched on each call, so every check reads their current enabled
        // flags.
        bool[] Shown() => new[] { cube.GetComponent<MeshRenderer>().enabled, cube.GetComponent<BoxCollider>().enabled, cube.GetComponent<WireframeBehaviour>().enabled };

        Assert.All(Shown(), Assert.False);
        // The statuses are applied in this order, each from the previous state; EXTENDED_TRACKED
        // right after TRACKED must hide the content.
        foreach (var (status, shown) in new[]
        {
            (TrackableBehaviour.Status.TRACKED, true), (TrackableBehaviour.Status.EXTENDED_TRACKED, false),
            (TrackableBehaviour.Status.DETECTED, true), (TrackableBehaviour.Status.NOT_FOUND, false),
        })
        {
            TrackableBehaviour.Report("Wire", status);
            // One frame is run so the reported status reaches the handler before the checks.
            App.Run("frames 1");
            Assert.All(Shown(), s => Assert.Equal(shown, s));
        }
        Assert.Contains("[log] Trackable Wire found", App.Output.ToString());
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TouchRejectRejectsOnlyPointsStrictlyInsideAnyRect()
    {
        var reject = new TouchRejectScript();
        reject.noneTouchRects.Clear();
        // Rect takes x, y, width and height, so this covers x 100 to 300 and y 100 to 150.
        reject.noneTouchRects.Add(new Rect(100, 100, 200, 50));
        reject.noneTouchRects.Add(new Rect(500, 400, 10, 10));
        try
        {
            // (150,120) lies inside the first rect, and (505,405) inside the second, which spans
            // 500 to 510 by 400 to 410.
            Assert.True(reject.TouchRejectCheckFromTouchPosition(new Vector2(150, 120)));
            Assert.True(reject.TouchRejectCheckFromTouchPosition(new Vector2(505, 405)));
            // Points on the edges x = 100, x = 300, y = 100 and y = 150, plus one point outside
            // both rects, must not be rejected.
            foreach (var p in new[] { new Vector2(100, 120), new Vector2(300, 120), new Vector2(150, 100), new Vector2(150, 150), new Vector2(400, 300) })
                Assert.False(reject.TouchRejectCheckFromTouchPosition(p), p.ToString());
        }
        finally { reject.noneTouchRects.Clear(); }
    }
}
