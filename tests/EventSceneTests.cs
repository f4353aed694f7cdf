/*
 * Checks the event scene: opened from an AR card or directly with a stored TargetNum, it shows
 * only that card's model, waiting with its voice while its holder plays music, and draws the event
 * button of the card's group. Further tests check that the event button starts the event, that the
 * menu slides in and each button sets its mode flags, that home returns through the loader, and
 * that one finger rotates and two fingers scale within limits.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The event scene, its model per TargetNum, its slide-in menu and the touch interaction.</summary>
public class EventSceneTests
{
    /// <summary>
    /// Opens Menu first to reset the state, then stores the card number and loads globalevent
    /// directly, skipping the AR scene and the loader.
    /// </summary>
    static void OpenEvent(int targetNum)
    {
        App.Open("Menu");
        PlayerPrefs.SetInt("TargetNum", targetNum);
        Host.LoadScene("globalevent");
        Host.Frame();
    }

    /// <summary>
    /// Cards 1 to 10 use 20 + n, cards above 10 use n itself: card 3 gives GlobalScript_1_23 and
    /// card 12 GlobalScript_1_12.
    /// </summary>
    static string ModelName(int n) => "GlobalScript_1_" + (n <= 10 ? 20 + n : n);

    /// <summary>Only the stored card's model is shown, waits with its voice, and its holder plays music.</summary>
    static void AssertOnlyModelShown(int targetNum)
    {
        // For all 15 cards, the renderer, the wait clip and the holder's music are on only for the
        // stored card.
        for (int n = 1; n <= 15; n++)
        {
            var model = App.Find(ModelName(n));
            Assert.Equal(n == targetNum, model.GetComponent<MeshRenderer>().enabled);
            Assert.Equal(n == targetNum, model.GetComponent<Animation>().IsPlaying("wait"));
            Assert.Equal(n == targetNum, App.Get<AudioSource>("Model" + n).isPlaying);
        }
        var voice = App.Find(ModelName(targetNum)).GetComponent<AudioSource>();
        Assert.True(voice.isPlaying);
        Assert.Equal("2_wait", voice.clip.name);
    }

    [Fact]
    public void EventFromArCardShowsItsModelAndHintsThenFinishReturns()
    {
        App.Open("globalsmart");
        // 845 545 is the AR scene's event slot, which goes through the loader within ten frames.
        App.Run("card Card3 seen\nframes 20\ntap 845 545\nframes 10");
        Assert.Equal("globalevent", Host.SceneName);
        AssertOnlyModelShown(3);
        Assert.True(App.Drawn("Touchbox"));
        Assert.True(App.Drawn("Touchbox1"));
        // The hint boxes are drawn only while the EventWait animation plays, so stopping it hides
        // them on the next frame.
        App.Find("EventWait").GetComponent<Animation>().Stop();
        App.Run("frames 1");
        Assert.False(App.Drawn("Touchbox"));
        Assert.False(App.Drawn("Touchbox1"));

        Assert.Equal("(930, 10, 60, 60)", App.Drawing("HomeA").Rect.ToString());
        // 960 40 is the middle of the 60-point home button at (930, 10).
        App.Run("tap 960 40");
        Assert.Equal("eventTOsmart", Host.SceneName);
        // The eventTOsmart loader reaches globalsmart within four frames.
        App.Run("frames 4");
        Assert.Equal("globalsmart", Host.SceneName);
        Assert.Empty(Host.Errors);
    }

    /// <summary>Fish get the puzzle, fossils the fossil, 8 and 9 the identification button.</summary>
    [Fact]
    public void EachTargetNumShowsItsModelAndItsGroupsEventButton()
    {
        var groups = new Dictionary<int, string>
        {
            [1] = "PuzzleA", [2] = "PuzzleA", [4] = "PuzzleA", [5] = "PuzzleA", [6] = "PuzzleA", [11] = "PuzzleA",
            [3] = "FossilA", [7] = "FossilA", [10] = "FossilA", [12] = "FossilA",
            [8] = "IdenA", [9] = "IdenA",
        };
        for (int n = 1; n <= 15; n++)
        {
            OpenEvent(n);
            App.Run("frames 10");
            AssertOnlyModelShown(n);
            // Cards 13 to 15 belong to no group, so only their model is checked.
            if (!groups.TryGetValue(n, out var button)) continue;
            Assert.Equal("(800, 500, 90, 90)", App.Drawing(button).Rect.ToString());
            foreach (var other in new[] { "PuzzleA", "FossilA", "IdenA" }.Where(b => b != button))
                Assert.False(App.Drawn(other), $"TargetNum {n} draws {other}");
            Assert.Empty(Host.Errors);
        }
    }

    [Theory]
    [InlineData(1)]
    [InlineData(8)]
    public void EventButtonStartsTheEvent(int targetNum)
    {
        OpenEvent(targetNum);
        // 845 545 hits the button at (800, 500).
        App.Run("frames 10\ntap 845 545");
        var menu = App.Get<EventbuttonScript>("GUI_base");
        Assert.True(menu.even && menu.onclick);
        Assert.False(menu.wait || menu.threat || menu.play || menu.habitat);
        // The menu opens for a puzzle card (1) and stays closed for an identification card (8).
        Assert.Equal(targetNum == 1, menu.menu_show);
        Assert.True(App.Get<AudioSource>("GUI_base").isPlaying);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void MenuSlidesInAndItsButtonsSetTheirModes()
    {
        OpenEvent(3);
        var xs = new List<float>();
        // Reads the bar's x before each of twelve frames.
        for (int i = 0; i < 12; i++) { xs.Add(App.Drawing("Bt_bg").Rect.x); Host.Frame(); }
        // The bar moves left at each of the first ten readings, then stays at 490 from the tenth
        // reading on.
        for (int i = 1; i < 10; i++) Assert.True(xs[i] < xs[i - 1], string.Join(", ", xs));
        Assert.All(xs.Skip(9), x => Assert.Equal(490f, x));
        // The tab sits just left of the bar, at 490 - 45 = 445.
        Assert.Equal("(445, 500, 45, 90)", App.Drawing("show_btn").Rect.ToString());

        var menu = App.Get<EventbuttonScript>("GUI_base");
        // The buttons start at 500, 600, 700, 800 and 900, so taps at x 545 to 945, y 545 hit
        // their middles.
        App.Run("tap 845 545\nframes 1");
        Assert.True(menu.even);
        Assert.True(App.Drawn("text_fossil"));
        // The event's fossil text is gone within 70 frames.
        App.Run("frames 70");
        Assert.False(App.Drawn("text_fossil"));

        App.Run("tap 945 545");
        Assert.True(menu.threat && !menu.even);
        App.Run("tap 745 545");
        Assert.True(menu.habitat && menu.wait && !menu.threat);
        App.Run("tap 645 545\nframes 1");
        Assert.True(menu.play && !menu.wait && !menu.habitat);
        Assert.True(App.Drawn("text_play"));
        App.Run("frames 70");
        Assert.False(App.Drawn("text_play"));
        App.Run("tap 545 545");
        Assert.True(menu.wait && !menu.play);

        // 467 545 is the middle of the tab, which slides the bar back off screen within ten
        // frames.
        App.Run("tap 467 545\nframes 10");
        Assert.False(menu.menu_open);
        Assert.Equal(1000f, App.Drawing("Bt_bg").Rect.x);
        Assert.Equal("(955, 500, 45, 90)", App.Drawing("hidden_btn").Rect.ToString());
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void OneFingerRotatesTwoFingersScaleWithinLimits()
    {
        OpenEvent(3);
        var t = App.Find("TouchInteraction").transform;
        // Both fingers are lifted whether or not an assertion inside fails.
        try { Pinch(t); }
        finally { App.Run("release 0\nrelease 1"); }
        Assert.Empty(Host.Errors);
    }

    static void Pinch(Transform t)
    {
        // A one-finger drag of 50 points to the right turns the model to 320 degrees about y.
        App.Run("touch 0 500 300\ntouch 0 550 300\nrelease 0");
        Assert.Equal(320f, t.localEulerAngles.y, 2);

        // Widening two fingers from 200 to 300 points apart adds 0.05 to the scale.
        App.Run("touch 0 400 300\ntouch 1 600 300\ntouch 1 700 300");
        Assert.Equal(1.05f, t.localScale.x, 3);
        for (int x = 710; x <= 900; x += 10) App.Run($"touch 1 {x} 300");
        // Further widening stops growing the scale at about 1.5, allowing one step of slack.
        Assert.InRange(t.localScale.x, 1.499f, 1.551f);

        var top = t.localScale.x;
        // Narrowing by a single 10-point move takes off 0.05, the same step as any widening move.
        App.Run("touch 1 890 300");
        Assert.Equal(top - 0.05f, t.localScale.x, 3);
        for (int x = 880; x >= 500; x -= 10) App.Run($"touch 1 {x} 300");
        // Narrowing on down stops shrinking at about 0.45 to 0.5.
        Assert.InRange(t.localScale.x, 0.449f, 0.501f);
    }
}
