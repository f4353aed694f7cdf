/*
 * Checks the screens outside the AR scene: Verify without a card offers home and the test page but
 * no continue, the unlock card offers continue to Loading, and a seen card stores a lock state
 * that outlives it. It also checks that Menu loops its animation, plays a click before loading or
 * opening help and ignores help taps while help is open, and that the ocean map's Home plays a
 * click and then opens Menu. Taps hit the middles of the drawn rects the tests first read.
 */
using System.Linq;
using UnityEngine;
using Vuforia;
using Xunit;

/// <summary>The Verify screen and its lock check, the Menu, the ocean map's Home.</summary>
public class VerifyMenuTests
{
    [Fact]
    public void VerifyWithoutCardOffersHomeAndTestPageButNoContinue()
    {
        // With no card, the verify background and the test page button are drawn, but not the
        // unlock image or the continue button.
        App.Open("Verify");
        App.Run("frames 3");
        Assert.True(App.Drawn("verify_back"));
        Assert.Equal("(320, 510, 360, 90)", App.Drawing("testpage_button_A").Rect.ToString());
        Assert.False(App.Drawn("verify_unlock"));
        Assert.False(App.Drawn("continue_button_A"));
        Assert.False(App.Get<CheckLockState>("CheckLockState").isUnlock);

        // 500 555 is the middle of the test page button at (320, 510, 360, 90).
        App.Run("tap 500 555");
        // The page opens only some frames after the tap, and the scene stays Verify.
        Assert.DoesNotContain("[open]", App.Output.ToString());
        App.Run("frames 7");
        Assert.Contains("[open] http://testpage.example/test/ocean/testpage.html", App.Output.ToString());
        Assert.Equal("Verify", Host.SceneName);

        Assert.Equal("(870, 40, 90, 90)", App.Drawing("gohome").Rect.ToString());
        // 915 85 is the middle of the home button at (870, 40).
        App.Run("tap 915 85");
        Assert.Equal("Menu", Host.SceneName);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void UnlockCardOffersContinueToLoading()
    {
        App.Open("Verify");
        // The unlock card is FrameMarker01.
        App.Run("card FrameMarker01 seen\nframes 1");
        Assert.True(App.Drawn("verify_unlock"));
        Assert.Equal("(320, 360, 360, 96)", App.Drawing("continue_button_A").Rect.ToString());
        // 500 390 is inside the continue button; Loading opens after more than five but at most
        // seven frames.
        App.Run("tap 500 390\nframes 5");
        Assert.Equal("Verify", Host.SceneName);
        App.Run("frames 2");
        Assert.Equal("Loading", Host.SceneName);
        Assert.Empty(Host.Errors);
    }

    /// <summary>The test card wins over the unlock card; the stored state outlives the card.</summary>
    [Theory]
    [InlineData("FrameMarker00", "Test")]
    [InlineData("FrameMarker01", "Unlock")]
    [InlineData("FrameMarker01 FrameMarker00", "Test")]
    public void SeenCardSetsLockStateWhichOutlivesIt(string cards, string lockState)
    {
        // Cards are reported in the order listed, so in the third row the test card is seen after
        // the unlock card and still decides the state.
        App.Open("Verify");
        var check = App.Get<CheckLockState>("CheckLockState");
        foreach (var card in cards.Split(' ')) App.Run($"card {card} seen");
        App.Run("frames 1");
        Assert.True(check.isUnlock);
        Assert.Equal(lockState, PlayerPrefs.GetString("LockState"));

        // Losing the cards clears the unlock flag and the continue button, but the stored state
        // stays.
        foreach (var card in cards.Split(' ')) App.Run($"card {card} lost");
        App.Run("frames 1");
        Assert.False(check.isUnlock);
        Assert.False(App.Drawn("continue_button_A"));
        Assert.Equal(lockState, PlayerPrefs.GetString("LockState"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void MenuLoopsItsAnimationAndStartPlaysClickThenLoads()
    {
        App.Open("Menu");
        App.Run("frames 100");
        Assert.True(App.Playing("Menu_Animation", "ani01"));

        var language = App.Get<AudioSource>("Language_Button");
        Assert.False(language.isPlaying);
        // Sends the Language_Onclick message to the language button, which plays its click.
        App.Run("send Language_Button Language_Onclick");
        Assert.True(language.isPlaying);

        // 500 380 is the start button: its animation and click play, and Loading opens within
        // seven frames.
        App.Run("tap 500 380");
        Assert.True(App.Playing("Menu_Button", "start"));
        Assert.True(App.Get<AudioSource>("Menu_Button").isPlaying);
        App.Run("frames 7");
        Assert.Equal("Loading", Host.SceneName);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void MenuHelpShowsUntilClosedAndIgnoresHelpTapsMeanwhile()
    {
        App.Open("Menu");
        var click = App.Get<AudioSource>("Menu_Button");
        // 500 480 is the help button; its animation and click play and the help box is drawn.
        App.Run("tap 500 480");
        Assert.True(App.Playing("Menu_Button", "help"));
        Assert.True(click.isPlaying);
        Assert.True(App.Drawn("helpBox_home"));
        Assert.Equal("(900, 40, 60, 60)", App.Drawing("close").Rect.ToString());

        // After 40 frames the help animation and click are over, and a second help tap starts
        // neither while help is open.
        App.Run("frames 40\ntap 500 480");
        Assert.False(App.Playing("Menu_Button", "help"));
        Assert.False(click.isPlaying);
        Assert.True(App.Drawn("helpBox_home"));

        // 930 70 is the middle of the close button at (900, 40), which plays a click and stays in
        // Menu.
        App.Run("tap 930 70\nframes 1");
        Assert.True(click.isPlaying);
        Assert.False(App.Drawn("helpBox_home"));
        Assert.Equal("Menu", Host.SceneName);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void OceanMapHomePlaysClickThenOpensMenu()
    {
        App.Open("OceanMap");
        var click = App.Get<AudioSource>("Home");
        Assert.False(click.isPlaying);
        // Sends Home_Onclick to the Home object, which plays its click and opens Menu within seven
        // frames.
        App.Run("send Home Home_Onclick");
        Assert.True(click.isPlaying);
        App.Run("frames 7");
        Assert.Equal("Menu", Host.SceneName);
        Assert.Empty(Host.Errors);
    }
}
