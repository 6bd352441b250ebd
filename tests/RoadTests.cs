/*
 * Drives the road level. It checks lane limits, segment recycling, the reaction to each obstacle
 * type, the flat tyre and its pump, filling the water gauge, time-over and the siren button. Road
 * and CarY are shorthands, and some tests give Game a different seed.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using Hazard = Obstacle.roadFacilities;

public class RoadTests
{
    static RoadLocation Road { get { return RoadLocation.Instance; } }
    static float CarY { get { return Road.carTransform.position.y; } }

    [Fact]
    public void LanesChangeWithinTheFourLanes()
    {
        using var g = new Game();
        g.ToRoad();
        Assert.Equal(-0.8f, CarY, 3);
        // Lanes are 0.8 apart. The car starts at −0.8, three Up presses stop at the top lane 0,
        // five Down presses stop at −2.4, and one Up gives −1.6.
        g.Do("key UpArrow", "key UpArrow", "key UpArrow", "wait 0.5");
        Assert.Equal(0f, CarY, 3);
        g.Do("tap CarDown", "tap CarDown", "key DownArrow", "key DownArrow", "key DownArrow", "wait 0.5");
        Assert.Equal(-2.4f, CarY, 3);
        g.Do("tap CarUp", "wait 0.5");
        Assert.Equal(-1.6f, CarY, 3);
    }

    [Fact]
    public void SegmentsRecycleAheadWithObstaclesOnlyAfterFiveSeconds()
    {
        using var g = new Game();
        g.ToRoad();
        var first = Road.roadSegments[0].transform;
        var second = Road.roadSegments[1].transform;
        // Segment 0 starts behind segment 1. By 6 seconds it has been moved ahead with no
        // obstacles anywhere, and by 9 seconds segment 1 is moved ahead carrying four.
        g.Do("wait 3");
        Assert.True(first.position.x < second.position.x);
        g.Do("wait 3");
        Assert.True(first.position.x > second.position.x);
        Assert.Empty(Object.FindObjectsOfType<Obstacle>());
        g.Do("wait 3");
        Assert.True(first.position.x < second.position.x);
        Assert.Equal(4, Road.roadSegments[1].obstacles.Count);
    }

    [Fact]
    public void EachObstacleTypeGetsItsReaction()
    {
        using var g = new Game(12);
        g.ToRoad();
        // A barrier plays the hit sound, drops speed below the stat speed and leaves a CrashFX
        // clone behind.
        Assert.Contains("Sound: barrier-hit", g.Meet(Hazard.barriers));
        Assert.True(Road.speedRoad < Road.statRoadSpeed);
        Assert.NotNull(GameObject.FindObjectsOfType<Transform>().FirstOrDefault(t => t.name == "CrashFX(Clone)"));

        Assert.Contains("Sound: splash", g.Meet(Hazard.pitpuddle));
        Assert.NotNull(GameObject.FindObjectsOfType<Transform>().FirstOrDefault(t => t.name == "SplashFX(Clone)"));

        // The accelerator raises speed above the stat speed, a barrier within 8 seconds follows,
        // and 5.5 seconds later speed is back to the stat speed.
        string boost = g.Meet(Hazard.accelerator) + g.Do("wait 0.5");
        Assert.Contains("Sound: boost", boost);
        Assert.True(Road.speedRoad > Road.statRoadSpeed);
        Assert.Contains("Sound: barrier-hit", g.Meet(Hazard.barriers, 8));
        g.Do("wait 5.5");
        Assert.Equal(Road.statRoadSpeed, Road.speedRoad, 3);

        // One bucket adds 0.1. The two AddWater(1) calls 0.1 seconds apart add 0.2 between them,
        // ending at water + 0.3.
        float water = Road.IndWater.waterCount;
        string bucket = g.Meet(Hazard.bucket) + g.Do("wait 1");
        Assert.Contains("Sound: water", bucket);
        Assert.Equal(water + 0.1f, Road.IndWater.waterCount, 3);
        Road.IndWater.AddWater(1);
        g.Do("wait 0.1");
        Road.IndWater.AddWater(1);
        g.Do("wait 0.5");
        Assert.Equal(water + 0.3f, Road.IndWater.waterCount, 3);
    }

    [Fact]
    public void AFlatTyreStopsTheCarUntilTenPumpStrokes()
    {
        using var g = new Game(2);
        g.ToRoad();
        // Aims at holes up to twelve times until the pump shows. The flat tyre then stops the
        // road, zooms the camera to 1.3, and UpArrow moves the car only to local y 0.82.
        for (int i = 0; i < 12 && !Road.pump.activeSelf; i++)
            g.Meet(Hazard.hole, 4);
        g.Do("wait 3.5");
        Assert.True(Road.pump.activeSelf);
        Assert.Equal(0, Road.speedRoad);
        Assert.Equal(1.3f, Camera.main.orthographicSize, 3);
        g.Do("key UpArrow", "wait 0.5");
        Assert.Equal(0.82f, Road.carTransform.localPosition.y, 3);

        // A stroke made while isDeActive is set is not counted. Nine counted strokes and two
        // seconds leave the pump up; the tenth plays the fanfare and hides it, then the camera
        // returns to 4 and the car drives on in lane 0.
        Road.pump.GetComponent<Pump>().isDeActive = true;
        g.Do("tap Pump", "wait 0.4");
        Road.pump.GetComponent<Pump>().isDeActive = false;
        for (int stroke = 0; stroke < 9; stroke++)
            g.Do("tap Pump", "wait 0.4");
        g.Do("wait 2");
        Assert.True(Road.pump.activeSelf);
        Assert.Contains("Sound: fanfare", g.Do("tap Pump", "wait 1.5"));
        Assert.False(Road.pump.activeSelf);
        g.Do("wait 3");
        Assert.Equal(4f, Camera.main.orthographicSize, 3);
        Assert.Equal(0f, CarY, 3);
        Assert.True(Road.speedRoad > 0);
    }

    [Fact]
    public void TenBucketsEndTheLevelAndTheCarDrivesToTheFire()
    {
        using var g = new Game();
        g.ToRoad();
        string log = g.FillGauge();
        // Exactly ten water sounds come before the first hp-23 sound. NextLocation appears by 3.1
        // seconds, and after tapping it the scene is still Road at 1.9 seconds and Fire by 2.1.
        Assert.Equal(10, Regex.Matches(log.Substring(0, log.IndexOf("Sound: hp-23")), "Sound: water").Count);
        Assert.Contains("Sound: fanfare (FX)", log);
        Assert.False(Game.Shown("NextLocation"));
        g.Do("wait 3.1");
        Assert.True(Game.Shown("NextLocation"));
        g.Do("tap NextLocation", "wait 1.9");
        Assert.Equal(GameManager.Scenes.Road, GameManager.Instance.gLayout.scene);
        g.Do("wait 0.2");
        Assert.Equal(GameManager.Scenes.Fire, GameManager.Instance.gLayout.scene);
    }

    [Fact]
    public void TimeOverFreezesTheGameUntilRestartOrMenu()
    {
        using var g = new Game();
        g.ToRoad();
        // At 60.5 seconds time runs out, fanfare-not plays and the game freezes. After Restart,
        // Escape pauses; after Resume and a further 61 seconds, Menu returns with the time scale
        // back at 1.
        Assert.Contains("Sound: fanfare-not", g.Do("wait 60.5"));
        Assert.True(Game.Shown("Restart"));
        Assert.Equal(0, Time.timeScale);

        g.Do("tap Restart", "wait 1", "key Escape", "wait 1");
        Assert.Equal(0, Time.timeScale);
        Assert.True(Game.Shown("Resume"));
        g.Do("tap Resume", "wait 1", "wait 61", "tap Menu");
        Assert.Equal(GameManager.Scenes.Menu, GameManager.Instance.gLayout.scene);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void SirenButtonSwitchesTheSirenOnAndOff()
    {
        using var g = new Game();
        g.ToRoad();
        // Each Alarm tap toggles the looped siren, starting it, stopping it and starting it again.
        Assert.Contains("Sound: siren (FX, loop)", g.Do("tap Alarm"));
        Assert.Contains("Sound stopped: siren", g.Do("tap Alarm"));
        Assert.Contains("Sound: siren (FX, loop)", g.Do("tap Alarm"));
    }
}
