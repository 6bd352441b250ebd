/*
 * Checks the garage map. After Play, the voice and the looped alarm sound, and the map opens at
 * scale 0.65. A tapped fire point draws the pointer and leads to the road, while the back button,
 * a tap on the map and Escape close it, reopen it and leave it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GarageTests
{
    static GameManager.Scenes Layout { get { return GameManager.Instance.gLayout.scene; } }

    [Fact]
    public void MapOpensAfterTheVoiceAndAFirePointLeadsToTheRoad()
    {
        using var g = new Game();
        // At 2.9 seconds the back button is not yet within 4 units of the centre vertically, which
        // is what Shown tests; by 4.1 seconds it is.
        string log = g.Do("tap Play", "wait 2.9");
        Assert.Contains("Sound: hp-18 (VOICE)", log);
        Assert.Contains("Sound: alarm (FX, loop)", log);
        Assert.False(Game.Shown("BackToGarage"));
        g.Do("wait 1.2");
        Assert.True(Game.Shown("BackToGarage"));
        Assert.Equal(0.65f, Game.Get<Transform>("Map").localScale.x, 3);

        var point = Object.FindObjectsOfType<FirePoint>()[0];
        float x = point.transform.position.x;
        // Escape pressed 0.6 seconds after choosing a point does not cancel the trip. The pointer
        // sits at the point's x, the scene is still Garage at 6 seconds and is Road by 6.6.
        g.Do("tap " + point.name, "wait 0.6", "key Escape");
        Assert.Equal(x, MapController.Instance.pointer.position.x, 3);
        g.Do("wait 5.4");
        Assert.Equal(GameManager.Scenes.Garage, Layout);
        g.Do("wait 0.6");
        Assert.Equal(GameManager.Scenes.Road, Layout);
    }

    [Fact]
    public void BackClosesTheMapATapReopensItAndEscapeLeaves()
    {
        using var g = new Game();
        // Six visits on one Game. Each ends with Escape back in the menu, so every ToGarage starts
        // from there and must offer one or two fire points. A closed map is at scale 0.3.
        for (int visit = 0; visit < 6; visit++)
        {
            g.ToGarage();
            Assert.InRange(Object.FindObjectsOfType<FirePoint>().Length, 1, 2);
            g.Do("tap BackToGarage", "wait 1.2");
            Assert.False(Game.Shown("BackToGarage"));
            Assert.Equal(0.3f, Game.Get<Transform>("Map").localScale.x, 3);
            g.Do("tap Map", "wait 1.2");
            Assert.True(Game.Shown("BackToGarage"));
            g.Do("key Escape");
            Assert.Equal(GameManager.Scenes.Menu, Layout);
        }
    }
}
