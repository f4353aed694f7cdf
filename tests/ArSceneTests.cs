/*
 * Follows the AR scene through a player's session: a seen card's creature enters and waits,
 * scanning stops while a card is seen and resumes when it is lost, the button bar slides off and
 * back, eat and roar play and return to wait, the map and event buttons store the card and change
 * scene, the photo is captured, saved, shared and closed, replay reruns the entry, help covers the
 * buttons, and the joystick walks the creature. Each test opens globalsmart afresh through App and
 * checks animation, audio clips, renderers and the drawings of the last frame.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ArSceneTests
{
    /// <summary>
    /// Whether the named object's renderer is on, which is how the tests tell a shown object from a
    /// hidden one.
    /// </summary>
    static bool Shown(string name) => App.Find(name).GetComponent<Renderer>().enabled;

    [Fact]
    public void SeenCardsCreatureEntersThenWaits()
    {
        App.Open("globalsmart");
        // Two frames after the card is seen, the creature is in its entry, with the entry sound.
        App.Run("card Card3 seen\nframes 2");
        Assert.True(App.Playing("Creature3", "enter"));
        Assert.Equal("1_enter", App.Get<AudioSource>("Creature3").clip.name);
        // By 70 frames the entry is over and both the clip and the sound are those of waiting.
        App.Run("frames 70");
        Assert.True(App.Playing("Creature3", "wait"));
        Assert.Equal("2_wait", App.Get<AudioSource>("Creature3").clip.name);
        // The card object has its own audio source, which plays alongside the creature's sound.
        Assert.True(App.Get<AudioSource>("Card3").isPlaying);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ScanStopsWhileSeenAndLostCardStopsAndHidesItsCreature()
    {
        App.Open("globalsmart");
        // With no card seen, the scan animation runs and its image is shown.
        App.Run("frames 3");
        Assert.True(App.Playing("Scan", "ani01"));
        Assert.True(Shown("ScanImage"));
        App.Run("card Card9 seen\nframes 70");
        Assert.False(App.Playing("Scan", "ani01"));
        Assert.False(Shown("ScanImage"));

        // Losing the card stops the creature's animation, both sounds and its renderer, and
        // restarts the scan.
        App.Run("card Card9 lost\nframes 2");
        Assert.False(App.Get<Animation>("Creature9").isPlaying);
        Assert.False(App.Get<AudioSource>("Creature9").isPlaying);
        Assert.False(App.Get<AudioSource>("Card9").isPlaying);
        Assert.False(Shown("Creature9"));
        Assert.True(App.Playing("Scan", "ani01"));
        Assert.True(Shown("ScanImage"));

        // Seen again after only three frames, the creature goes straight to wait rather than its
        // entry.
        App.Run("card Card9 seen\nframes 3");
        Assert.True(App.Playing("Creature9", "wait"));
        Assert.True(App.Get<AudioSource>("Creature9").isPlaying);
        Assert.True(App.Get<AudioSource>("Card9").isPlaying);
        Assert.True(Shown("Creature9"));
        Assert.False(App.Playing("Scan", "ani01"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void MenuTabSlidesTheBarOffAndBackOn()
    {
        App.Open("globalsmart");
        App.Run("card Card2 seen\nframes 12");
        // The bar starts on screen at x 590, with the tab just left of it at 545.
        Assert.Equal(590, App.Drawing("Bt_bg").Rect.x);
        Assert.Equal(545, App.Drawing("show_btn").Rect.x);

        // 567 545 is the middle of the 45-point-wide tab; three frames in, the bar is part-way
        // out.
        App.Run("tap 567 545\nframes 3");
        Assert.InRange(App.Drawing("Bt_bg").Rect.x, 591, 999);
        App.Run("frames 10");
        Assert.Equal(1000, App.Drawing("Bt_bg").Rect.x);
        // Off screen, the bar's left edge is at 1000, the screen width, and the tab moves to the
        // right edge, 955 to 1000.
        Assert.Equal(new Rect(955, 500, 45, 90), App.Drawing("hidden_btn").Rect);
        // 645 545 was the eat button's place, but with the bar hidden the tap must not start eat.
        App.Run("tap 645 545\nframes 2");
        Assert.False(App.Playing("Creature2", "eat"));

        // 977 545 hits the tab at the right edge, which brings the bar back in twelve frames.
        App.Run("tap 977 545\nframes 12");
        Assert.Equal(590, App.Drawing("Bt_bg").Rect.x);
        Assert.Equal(new Rect(600, 500, 90, 90), App.Drawing("EatA").Rect);
        Assert.Equal(545, App.Drawing("show_btn").Rect.x);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void EatPlaysEatWithItsSoundThenWaits()
    {
        App.Open("globalsmart");
        // 645 545 hits the eat slot, 600 to 690.
        App.Run("card Card4 seen\nframes 70\ntap 645 545\nframes 2");
        Assert.True(App.Playing("Creature4", "eat"));
        Assert.Equal("5_eat", App.Get<AudioSource>("Creature4").clip.name);
        // After 50 frames the eat clip has ended and the creature waits again.
        App.Run("frames 50");
        Assert.True(App.Playing("Creature4", "wait"));
        Assert.False(App.Playing("Creature4", "eat"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void RoarPlaysRoarWithItsSoundThenWaits()
    {
        App.Open("globalsmart");
        // Card 12 is above 10, so the second slot, hit by 745 545, is roar.
        App.Run("card Card12 seen\nframes 70\ntap 745 545\nframes 2");
        Assert.True(App.Playing("Creature12", "roar"));
        Assert.Equal("4_roar", App.Get<AudioSource>("Creature12").clip.name);
        App.Run("frames 50");
        Assert.True(App.Playing("Creature12", "wait"));
        Assert.False(App.Playing("Creature12", "roar"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void OceanMapButtonOpensTheMapForTheSeenCard()
    {
        App.Open("globalsmart");
        // Card 6 is 10 or below, so 745 545 hits the ocean map button instead of roar.
        App.Run("card Card6 seen\nframes 70\ntap 745 545");
        // The card number is stored at the tap itself, before any frame runs, for the next scene
        // to read.
        Assert.Equal(6, PlayerPrefs.GetInt("TargetNum"));
        App.Run("frames 10");
        // The scene goes through the smartTOmap loader and reaches OceanMap within ten frames.
        Assert.Contains("[scene] smartTOmap", App.Output.ToString());
        Assert.Equal("OceanMap", Host.SceneName);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void EventButtonOpensTheEventForTheSeenCard()
    {
        App.Open("globalsmart");
        // 845 545 hits the event slot, 800 to 890.
        App.Run("card Card14 seen\nframes 70\ntap 845 545");
        Assert.Equal(14, PlayerPrefs.GetInt("TargetNum"));
        App.Run("frames 10");
        Assert.Contains("[scene] smartTOevent", App.Output.ToString());
        Assert.Equal("globalevent", Host.SceneName);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void PhotoIsCapturedSavedSharedAndClosed()
    {
        App.Open("globalsmart");
        // 945 545 hits the camera slot.
        App.Run("card Card11 seen\nframes 70\ntap 945 545");
        // In the tap's own frame the capture background and the capturing notice are drawn.
        Assert.True(App.Drawn("captureBack"));
        Assert.True(App.Drawn("capture_ing"));
        App.Run("frames 1");
        // One frame later the notice is gone, and so are the button bar and the joystick, while
        // the photo is previewed.
        Assert.False(App.Drawn("capture_ing"));
        Assert.False(App.Drawn("EatA"));
        Assert.False(App.Drawn("JoyBg"));
        // The preview is 650 by 390, the same 5:3 shape as the 1000 by 600 capture it shows.
        var preview = GUI.LastFrame.Single(d => d.Rect.Equals(new Rect(175, 120, 650, 390)));
        Assert.True(preview.Texture && preview.Texture.width == 1000 && preview.Texture.height == 600);

        // 360 480 is the save button; saving writes the scan and broadcast lines to output.
        App.Run("tap 360 480");
        Assert.Contains("MEDIA_SCANNER_SCAN_FILE", App.Output.ToString());
        Assert.Contains("sendBroadcast", App.Output.ToString());
        App.Run("frames 60");
        // The save confirmation shows for a while after saving and is gone 100 frames later.
        Assert.True(App.Drawn("captureSave_ok"));
        App.Run("frames 40");
        Assert.False(App.Drawn("captureSave_ok"));

        // 630 480 is the share button, which starts an activity for a png image.
        App.Run("tap 630 480");
        Assert.Contains("startActivity", App.Output.ToString());
        Assert.Contains("image/png", App.Output.ToString());

        // 840 125 closes the preview; the photo flag clears and the buttons and joystick come
        // back.
        App.Run("tap 840 125\nframes 1");
        Assert.False(App.Get<BasebuttonScript>("GUI_base").photo_Show);
        Assert.False(App.Drawn("captureBack"));
        Assert.True(App.Drawn("CameraA"));
        Assert.True(App.Drawn("JoyBg"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ReplayPlaysTheEntryAgainWithItsParticles()
    {
        App.Open("globalsmart");
        var sparks = App.Get<ParticleSystem>("Sparks");
        // The particles do not play before a card is seen.
        Assert.False(sparks.isPlaying);
        App.Run("card Card8 seen\nframes 2");
        Assert.True(sparks.isPlaying);
        Assert.True(Shown("Sparks"));
        // During the entry the replay button is drawn with its D texture, and with A once the
        // entry is over.
        Assert.True(App.Drawn("ReplayD"));
        Assert.False(App.Drawn("ReplayA"));

        App.Run("frames 70");
        Assert.False(sparks.isPlaying);
        Assert.False(Shown("Sparks"));
        Assert.True(App.Drawn("ReplayA"));

        // Replay at 810 50 restarts the entry with its sound and its particles.
        App.Run("tap 810 50\nframes 2");
        Assert.True(App.Playing("Creature8", "enter"));
        Assert.Equal("1_enter", App.Get<AudioSource>("Creature8").clip.name);
        Assert.True(sparks.isPlaying);
        Assert.True(Shown("Sparks"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void HelpCoversTheButtonsUntilClosedAndHomeGoesToMenu()
    {
        App.Open("globalsmart");
        // 880 50 is the help button; help then covers the whole 1000 by 600 screen.
        App.Run("card Card15 seen\nframes 70\ntap 880 50\nframes 1");
        Assert.Equal(new Rect(0, 0, 1000, 600), App.Drawing("helpBox_home").Rect);
        Assert.True(App.Drawn("close"));
        // While help is open, the button bar, the home button and the joystick are not drawn.
        Assert.False(App.Drawn("EatA"));
        Assert.False(App.Drawn("HomeA"));
        Assert.False(App.Drawn("JoyBg"));

        // 925 75 is inside the close button; closing restores the buttons and stays in the scene.
        App.Run("tap 925 75\nframes 1");
        Assert.False(App.Drawn("helpBox_home"));
        Assert.True(App.Drawn("EatA"));
        Assert.True(App.Drawn("JoyBg"));
        Assert.Equal("globalsmart", Host.SceneName);

        // 950 50 is the home button, which opens Menu at once, with no frame run.
        App.Run("tap 950 50");
        Assert.Equal("Menu", Host.SceneName);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void JoystickDragWalksTheCreatureWhereItFacesAndReleaseWaits()
    {
        App.Open("globalsmart");
        App.Run("card Card5 seen\nframes 2");
        // During the entry the joystick is drawn with its hidden texture.
        Assert.True(App.Drawn("JoyHide"));
        var creature = App.Find("Creature5").transform;
        // A touch at (600, 300) is far from the joystick, so it is not taken and the creature
        // keeps waiting in place.
        App.Run("frames 70\ntouch 0 600 300\nframes 3");
        Assert.False(App.Get<JoyStickScript>("JoyStick").touchIn);
        Assert.Equal(Vector3.zero, creature.localPosition);
        Assert.True(App.Playing("Creature5", "wait"));

        // 170 490 is inside the joystick, so the creature walks with the walk sound and leaves the
        // origin.
        App.Run("release 0\ntouch 0 170 490\nframes 15");
        Assert.True(App.Playing("Creature5", "walk"));
        Assert.Equal("3_walk", App.Get<AudioSource>("Creature5").clip.name);
        Assert.NotEqual(Vector3.zero, creature.localPosition);
        var from = creature.localPosition;
        App.Run("frames 5");
        var step = creature.localPosition - from;
        // The step over five frames points along the creature's facing: x follows the sine and z
        // the cosine of its y angle.
        float heading = creature.localEulerAngles.y * Mathf.PI / 180;
        Assert.Equal(Mathf.Sin(heading), step.x / step.magnitude, 2);
        Assert.Equal(Mathf.Cos(heading), step.z / step.magnitude, 2);

        // (400, 510) is 250 points right of the centre; the knob is clamped to 52.5, so its left
        // edge is at 150 + 52.5 - 30 = 172.5.
        App.Run("touch 0 400 510");
        Assert.Equal(172.5f, App.Drawing("JoyMainD").Rect.x, 2);
        App.Run("release 0\nframes 2");
        var rest = creature.localPosition;
        Assert.True(App.Playing("Creature5", "wait"));
        Assert.True(App.Drawn("JoyMainA"));
        App.Run("frames 5");
        // After release the creature waits and no longer moves.
        Assert.Equal(rest, creature.localPosition);
        Assert.Empty(Host.Errors);
    }
}
