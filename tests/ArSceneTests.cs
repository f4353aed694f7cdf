using UnityEngine;
using Xunit;

public class ArSceneTests
{
    [Fact]
    public void SeenCardsCreatureEntersThenWaits()
    {
        App.Open("globalsmart");
        App.Run("card Card3 seen\nframes 2");
        Assert.True(App.Playing("Creature3", "enter"));
        Assert.Equal("1_enter", App.Get<AudioSource>("Creature3").clip.name);
        App.Run("frames 70");
        Assert.True(App.Playing("Creature3", "wait"));
        Assert.Equal("2_wait", App.Get<AudioSource>("Creature3").clip.name);
        Assert.True(App.Get<AudioSource>("Card3").isPlaying);
        Assert.Empty(Host.Errors);
    }
}
