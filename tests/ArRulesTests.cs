/*
 * Checks the AR scene's rules with exact numbers: the joystick's quadrant, angle and clamp to the
 * rim, which action each card's button slot offers, which cards the marker check reports, what
 * replay resets, and the size and format of a saved photo. Each test opens globalsmart afresh
 * through App, drives it with console commands (card, frames, touch, release, tap), then reads
 * script fields and the drawings of the last frame. Every test ends by asserting that the host
 * recorded no errors.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class ArRulesTests
{
    // Joystick centre (150, 510) in GUI points, MaxLength 52.5, knob half-size 30.
    [Theory]
    [InlineData(15, -10, 1, 33.69)]  // up-right
    [InlineData(-15, -10, 2, 146.31)] // up-left
    [InlineData(-15, 10, 3, 213.69)]  // down-left
    [InlineData(15, 10, 4, 326.31)]   // down-right
    public void JoystickQuadrantGivesStateAndAngleAndDragIsClampedToTheRim(int dx, int dy, int state, double angle)
    {
        // Seventy frames after the card is seen, the creature has moved from its entry on to
        // waiting, and the joystick only takes input from then on.
        App.Open("globalsmart");
        App.Run("card Card1 seen\nframes 70");
        var joy = App.Get<JoyStickScript>("JoyStick");

        // For the first row, touching at (165, 500) gives dx 15 and dy -10; GUI y grows downward,
        // so the expected angle is atan(10/15) = 33.69 degrees, in the up-right quadrant, state 1.
        App.Run($"touch 0 {150 + dx} {510 + dy}");
        Assert.True(joy.touchIn);
        Assert.Equal(state, joy.JoyState);
        Assert.Equal(angle, joy.MoveAngle, 2);
        // Inside the rim the reported length is the plain distance, sqrt(15² + 10²) = 18.03.
        Assert.Equal(Math.Sqrt(dx * dx + dy * dy), joy.MoveLength, 2);

        // Eight times the offset is 144.2 points away, far past the rim, so the length must clamp
        // to 52.5 while the quadrant and the angle stay as they were.
        App.Run($"touch 0 {150 + 8 * dx} {510 + 8 * dy}");
        Assert.Equal(state, joy.JoyState);
        Assert.Equal(angle, joy.MoveAngle, 2);
        Assert.Equal(52.5, joy.MoveLength, 3);
        var knob = App.Drawing("JoyMainD").Rect;
        // The knob is drawn at the rim along the drag direction: for (15, -10) the unit is 52.5 /
        // 18.03 = 2.91, so its centre is at (193.7, 480.9), and its top-left corner sits 30 points
        // up and left of that.
        double unit = 52.5 / Math.Sqrt(dx * dx + dy * dy);
        Assert.Equal(150 + dx * unit, knob.x + 30, 2);
        Assert.Equal(510 + dy * unit, knob.y + 30, 2);
        App.Run("release 0");
        Assert.Empty(Host.Errors);
    }

    /// <summary>
    /// Card numbers 1 to 15, one theory case each.
    /// </summary>
    public static TheoryData<int> Cards() => new TheoryData<int>(Enumerable.Range(1, 15));

    [Theory]
    [MemberData(nameof(Cards))]
    public void CardsOneToTenOfferTheOceanMapAndElevenToFifteenRoar(int card)
    {
        App.Open("globalsmart");
        App.Run($"card Card{card} seen\nframes 12");
        // Finds the single button drawn at this slot's x, at y 500 and 90 points square, and
        // returns its texture's name; slots start at 600, 700, 800 and 900.
        string Slot(float x) => GUI.LastFrame.Single(d => d.Kind == "Button" && d.Rect.Equals(new Rect(x, 500, 90, 90))).Texture.name;
        Assert.Equal("EatA", Slot(600));
        // The second slot is the only one whose texture depends on the card.
        Assert.Equal(card <= 10 ? "OceanMapA" : "RoarA", Slot(700));
        Assert.Equal("EventA", Slot(800));
        Assert.Equal("CameraA", Slot(900));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void CheckMarkerAnswersForTheCardsSeenNow()
    {
        App.Open("globalsmart");
        var check = App.Get<CheckMarkerScript>("TrackerCheck");
        // Before any card is seen, no card reports found.
        Assert.False(check.markerfindFlag);
        Assert.False(check.GetFoundContentID(5));

        App.Run("card Card5 seen\nframes 1");
        Assert.True(check.markerfindFlag);
        Assert.True(check.GetFoundContentID(5));
        Assert.False(check.GetFoundContentID(6));
        Assert.False(check.GetFoundContentID(12));

        // Card12 seen and Card5 lost in the same frame must leave the flag set, because one card
        // is still seen.
        App.Run("card Card12 seen\ncard Card5 lost\nframes 1");
        Assert.True(check.markerfindFlag);
        Assert.False(check.GetFoundContentID(5));
        Assert.True(check.GetFoundContentID(12));

        App.Run("card Card12 lost\nframes 1");
        Assert.False(check.markerfindFlag);
        Assert.False(check.GetFoundContentID(12));
        Assert.Empty(Host.Errors);
    }

    // The action's sound (2 s) ends before its animation, lengthened here to 2.5 s: going back
    // to wait must still clear the menu flag, or the joystick no longer switches to walk.
    [Theory]
    [InlineData(12, 745, "roar")]
    [InlineData(4, 645, "eat")]
    public void ActionWhoseSoundEndsFirstStillLetsTheCreatureWalk(int card, int x, string clip)
    {
        App.Open("globalsmart");
        // Replaces the clip under the same name with one 2.5 s long.
        App.Find($"Creature{card}").GetComponent<Animation>().AddClip(new AnimationClip(clip, 2.5f), clip);
        // A tap at x, y 545 hits the middle of a slot: 745 is the roar slot (700 to 790) for card
        // 12, and 645 the eat slot for card 4; 80 frames leave time for the longer clip to finish.
        App.Run($"card Card{card} seen\nframes 70\ntap {x} 545\nframes 80");
        var menu = App.Get<BasebuttonScript>("GUI_base");
        Assert.False(menu.roar || menu.eat_1);
        // (170, 490) is 20 right and 20 up of the joystick centre, inside the rim.
        App.Run("touch 0 170 490\nframes 5");
        Assert.True(App.Playing($"Creature{card}", "walk"));
        App.Run("release 0");
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ReplayResetsPoseMenuFlagsAndDefaultAngle()
    {
        App.Open("globalsmart");
        // The creature walks for ten frames so its position is no longer zero, then roars, which
        // clears the default-angle flag.
        App.Run("card Card13 seen\nframes 70\ntouch 0 170 490\nframes 10\nrelease 0\ntap 745 545\nframes 2");
        var menu = App.Get<BasebuttonScript>("GUI_base");
        var joy = App.Get<JoyStickScript>("JoyStick");
        var creature = App.Find("Creature13").transform;
        Assert.True(App.Playing("Creature13", "roar"));
        Assert.True(menu.roar);
        Assert.False(joy.defaultAngle);
        Assert.NotEqual(Vector3.zero, creature.localPosition);

        // A tap at (810, 50) is the replay button.
        App.Run("tap 810 50\nframes 1");
        Assert.Equal(Vector3.zero, creature.localPosition);
        // Replay puts the creature back at the origin and turns it to 340 degrees about y.
        Assert.Equal(new Vector3(0, 340, 0), creature.localEulerAngles);
        Assert.True(joy.defaultAngle);
        Assert.True(menu.walk);
        Assert.False(menu.roar);
        Assert.False(menu.eat_1);
        Assert.False(menu.onclick);
        Assert.False(App.Get<Help_ExitScript>("GUI_event").replay_onclick);
        Assert.Equal(0, App.Get<GlobalScript_13>("Creature13").PlayIndex);
        Assert.True(App.Playing("Creature13", "enter"));
        Assert.False(App.Playing("Creature13", "roar"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void SavedPhotoIsAFullScreenPngInThePhotoFolder()
    {
        // Two seconds of slack let a file time rounded down by the file system still pass.
        var start = DateTime.UtcNow.AddSeconds(-2);
        App.Open("globalsmart");
        // 945 545 hits the camera slot; after one frame the preview shows, and 360 480 is its save
        // button.
        App.Run("card Card10 seen\nframes 70\ntap 945 545\nframes 1\ntap 360 480");
        // Takes the saved file name, eight digits, an underscore, six digits and .png, from the
        // scan broadcast written to output; on no match it is empty, which the next check catches.
        var name = Regex.Match(App.Output.ToString(), @"MEDIA_SCANNER_SCAN_FILE.*?ARCard/+(\d{8}_\d{6}\.png)").Groups[1].Value;
        var path = Path.Combine("/mnt/sdcard/DCIM/ARCard", name);
        Assert.True(name != "" && File.Exists(path), "no photo " + path);
        Assert.True(File.GetLastWriteTimeUtc(path) >= start);

        var png = File.ReadAllBytes(path);
        Assert.Equal(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A }, png.Take(8));
        Assert.Equal("IHDR", System.Text.Encoding.ASCII.GetString(png, 12, 4));
        // The IHDR chunk data starts at byte 16, after the 8-byte signature and the chunk's 4-byte
        // length and 4-byte type; width and height are big-endian, matching the 1000 by 600
        // screen.
        Assert.Equal(1000, (png[16] << 24) | (png[17] << 16) | (png[18] << 8) | png[19]);
        Assert.Equal(600, (png[20] << 24) | (png[21] << 16) | (png[22] << 8) | png[23]);
        // The IEND chunk has no data, so its type sits 8 bytes before the end, followed only by
        // its 4-byte CRC.
        Assert.Equal("IEND", System.Text.Encoding.ASCII.GetString(png, png.Length - 8, 4));
        Assert.Empty(Host.Errors);
    }
}
