/*
 * Checks pause on the road and at the fire. Pausing sets the time scale to 0 and freezes the
 * segments, timer and lane, while panel delays and the sound button keep working. Escape and
 * Resume unpause, and the hose cannot be grabbed while paused.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PauseTests
{
    [Fact]
    public void PauseFreezesTheRoadWhileUnscaledDelaysStillRun()
    {
        using var g = new Game();
        g.ToRoad();
        var segment = RoadLocation.Instance.roadSegments[0];
        // The pause panel appears within one second even though the time scale is 0, because its
        // delay runs on unscaled time.
        g.Do("tap Pause", "wait 1");
        Assert.True(Game.Shown("Resume"));
        Assert.Equal(0, Time.timeScale);
        float x = segment.transform.position.x;
        string time = Game.Get<Text>("Timer").text;
        // While paused, DownArrow and six seconds leave the segment x, the timer text and the
        // car's −0.8 lane unchanged.
        g.Do("key DownArrow", "wait 6");
        Assert.Equal(x, segment.transform.position.x);
        Assert.Equal(time, Game.Get<Text>("Timer").text);
        Assert.Equal(-0.8f, RoadLocation.Instance.carTransform.position.y, 3);

        var sounds = Game.Get<ButtonController>("Sounds");
        // The first tap mutes and shows sprite 2. The second tap's own click is therefore printed
        // as muted, and it returns the button to sprite 0.
        g.Do("tap Sounds");
        Assert.Same(sounds.sprites[2], sounds.GetComponent<SpriteRenderer>().sprite);
        Assert.Contains("Sound: click (FX, muted)", g.Do("tap Sounds"));
        Assert.Same(sounds.sprites[0], sounds.GetComponent<SpriteRenderer>().sprite);

        // After unpausing, 3.5 seconds move the segment ahead of x, and by then it carries four
        // obstacles.
        g.Do("key Escape", "wait 0.5");
        Assert.False(Game.Shown("Resume"));
        Assert.Equal(1, Time.timeScale);
        g.Do("wait 3.5");
        Assert.True(segment.transform.position.x > x);
        Assert.Equal(4, segment.obstacles.Count);
        g.Do("key Escape", "wait 1", "tap Resume", "wait 0.5");
        Assert.False(Game.Shown("Resume"));
        // A second Escape 0.2 seconds after the first cancels it, so the game ends unpaused.
        g.Do("key Escape", "wait 0.2", "key Escape", "wait 1");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Game.Shown("Resume"));
    }

    [Fact]
    public void PauseAtTheFireFreezesTheRoundAndBlocksTheHose()
    {
        using var g = new Game();
        g.ToFire();
        var hose = FireLocation.Instance.hose;
        // The same press on the hose fails while paused and succeeds once Escape has unpaused.
        g.Do("wait 3", "tap Pause", "wait 1", "down " + Game.Pos(hose));
        Assert.True(Game.Shown("Resume"));
        Assert.Equal(0, Time.timeScale);
        Assert.False(hose.IsActive);
        g.Do("up", "key Escape", "wait 1", "down " + Game.Pos(hose));
        Assert.Equal(1, Time.timeScale);
        Assert.True(hose.IsActive);
    }
}
