/*
 * Plays the fire round from start to finish through the Game driver. Each test reaches the fire
 * scene with ToFire, rescues residents and hoses burning windows by command, and then checks the
 * counters, the medal lines and the offer scene printed when the round ends. Windows(2) returns
 * the windows with a resident and Windows(3) the burning ones, both in the order the houses list
 * them.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FireTests
{
    /// <summary>
    /// Counts the lines of the "look" output that begin with "Medal", so medals are read from
    /// printed output and not from game fields.
    /// </summary>
    static int Medals(Game g) { return g.Do("look").Split('\n').Count(l => l.StartsWith("Medal")); }

    [Fact]
    public void RescuesAndTheHoseEndTheRoundWithAllMedals()
    {
        using var g = new Game();
        g.ToFire();
        g.Do("wait 3");
        var residents = Game.Windows(2);
        var fires = Game.Windows(3);
        // Each pass pairs one rescue with one hose. Rescue first waits in half-second steps while
        // the car is occupied, so a pass can take longer than the 6.5 seconds of hosing.
        for (int i = 0; i < 6; i++)
        {
            g.Rescue(residents[i]);
            g.Hose(fires[i], 6.5f);
        }
        // With all six fires and all six residents done, the round ends within the next 12
        // seconds, both counters read x6 and three medals are printed.
        Assert.Contains("Offer scene opened: RateMeScene", g.Do("wait 12"));
        Assert.Equal("x6", Game.Get<Text>("FireCount").text);
        Assert.Equal("x6", Game.Get<Text>("RescueCount").text);
        Assert.Equal(3, Medals(g));
        g.Do("tap Menu");
        Assert.Equal(GameManager.Scenes.Menu, GameManager.Instance.gLayout.scene);
    }

    /// <summary>
    /// Cases: 6 fires with 4 rescues earns 2 medals, and 5 with 5 earns none. The loop runs to the
    /// larger count, so in the first case passes 4 and 5 only hose.
    /// </summary>
    [Theory]
    [InlineData(6, 4, 2)]
    [InlineData(5, 5, 0)]
    public void TimeOutEndsTheRoundWithWhatWasReached(int fires, int rescued, int medals)
    {
        using var g = new Game();
        g.ToFire();
        g.Do("wait 3");
        var residents = Game.Windows(2);
        var burning = Game.Windows(3);
        for (int i = 0; i < Math.Max(fires, rescued); i++)
        {
            if (i < rescued) g.Rescue(residents[i]);
            if (i < fires) g.Hose(burning[i], 6.5f);
        }
        // Nothing ends the round in the first 60 seconds, but it does end within the next 70, so
        // here the round ends on the clock and not on reaching the targets.
        Assert.DoesNotContain("RateMeScene", g.Do("wait 60"));
        Assert.Contains("Offer scene opened: RateMeScene", g.Do("wait 70"));
        Assert.Equal("x" + fires, Game.Get<Text>("FireCount").text);
        Assert.Equal("x" + rescued, Game.Get<Text>("RescueCount").text);
        Assert.Equal(medals, Medals(g));
    }

    [Fact]
    public void WindowsGetTheirParametersAndOneRescueRunsAtATime()
    {
        using var g = new Game();
        ((FireLocation)GameManager.Instance.layouts[(int)GameManager.Scenes.Fire].controller).nameSkinPersonage = new[] { "girl", "boy", "granny", "grandpa", "cat", "dog" };
        g.ToFire();
        var residents = Game.Windows(2);
        // Every burning window starts at fire size 1.14. There are six fires and six residents,
        // and smoke is shown in two windows.
        Assert.All(Game.Windows(3), w => Assert.Equal(1.14f, w.fire.fire.startSize, 3));
        Assert.Equal(6, Game.Windows(3).Count(w => w.fire.fireGameObject.activeSelf));
        Assert.Equal(6, residents.Count(w => w.personage.gameObject.activeSelf));
        Assert.Equal(2, Game.Windows(1).Count(w => w.smoke.activeSelf));

        // A tap starts a rescue. Three seconds later, tapping the same window finishes it, but the
        // tap on resident 1 is not taken because only one rescue runs at a time. After nine more
        // seconds a fresh tap works, and resident 0 is left at y -3.2.
        g.Do("tap " + residents[0].name);
        Assert.True(residents[0].personage_t);
        g.Do("wait 3", "tap " + residents[0].name, "tap " + residents[1].name);
        Assert.False(residents[0].personage_t);
        Assert.True(residents[1].personage_t);
        g.Do("wait 9", "tap " + residents[1].name);
        Assert.False(residents[1].personage_t);
        Assert.Equal(-3.2f, residents[0].PersonageTransform.position.y, 3);
    }
}
