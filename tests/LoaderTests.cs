using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Each loader draws its bar over its background, growing with progress, then the next scene comes.</summary>
public class LoaderTests
{
    /// <summary>The bar's width in the last frame drawn, which must also draw the bar's background.</summary>
    static float BarWidth()
    {
        Assert.Single(GUI.LastFrame, d => d.Texture && d.Texture.name == "bar_bg");
        return GUI.LastFrame.Single(d => d.Texture && d.Texture.name == "bar").Rect.width;
    }

    [Theory]
    [InlineData("Loading", "globalsmart")]
    [InlineData("smartTOmap", "OceanMap")]
    [InlineData("mapTOsmart", "globalsmart")]
    [InlineData("smartTOevent", "globalevent")]
    [InlineData("eventTOsmart", "globalsmart")]
    public void LoaderDrawsGrowingBarThenLoadsNextScene(string loader, string next)
    {
        App.Open(loader);
        var widths = new List<float> { BarWidth() };
        while (Host.SceneName == loader && widths.Count < 10)
        {
            Host.Frame();
            widths.Add(BarWidth());
        }
        Assert.Equal(next, Host.SceneName);
        Assert.Equal(4, widths.Count);
        Assert.Equal(0f, widths[0]);
        for (int i = 1; i < widths.Count; i++) Assert.True(widths[i] > widths[i - 1], string.Join(", ", widths));
        Assert.Empty(Host.Errors);
    }
}
