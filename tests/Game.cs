using System;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The start's scene driven by the start's commands; keeps what the stand-ins print.
/// The drives below read the screen as a player would and answer with commands only.</summary>
public sealed class Game : IDisposable
{
    readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;
    readonly Player player;

    public Game(int seed = 5)
    {
        Console.SetOut(output);
        player = new Player(seed);
    }

    public void Dispose()
    {
        Console.SetOut(console);
        Application.platform = RuntimePlatform.Android;
    }

    public string Output { get { return output.ToString(); } }

    /// <summary>Runs the commands; returns what they printed.</summary>
    public string Do(params string[] commands)
    {
        int from = output.GetStringBuilder().Length;
        foreach (var c in commands) player.Run(c);
        return output.ToString().Substring(from);
    }

    public static T Get<T>(string name) where T : Component
    {
        return UnityEngine.Object.FindObjectsOfType<T>().First(c => c.gameObject.name == name);
    }

    public static bool Shown(string name)
    {
        return UnityEngine.Object.FindObjectsOfType<Transform>().Any(t => t.gameObject.name == name && Math.Abs(t.position.y) <= 4);
    }

    /// <summary>The middle of the object's part on screen, where a player would press it.</summary>
    public static string Pos(Component c)
    {
        Player.OnScreen(c.transform, out Vector2 p);
        return FormattableString.Invariant($"{p.x} {p.y}");
    }

    public string ToGarage() { return Do("tap Play", "wait 5"); }

    public string ToRoad()
    {
        ToGarage();
        return Do("tap " + UnityEngine.Object.FindObjectsOfType<FirePoint>()[0].name, "wait 7");
    }

    /// <summary>Steers towards the nearest obstacle of a type ahead until the car meets it.</summary>
    public string Meet(Obstacle.roadFacilities type, float seconds = 40)
    {
        var log = new StringBuilder();
        var road = RoadLocation.Instance;
        for (float t = 0; t < seconds && !road.pump.activeSelf; t += 0.1f)
        {
            var next = UnityEngine.Object.FindObjectsOfType<Obstacle>()
                .Where(o => o.type == type && o.transform.position.x > 0.9f && o.transform.position.y < 0.1f)
                .OrderBy(o => o.transform.position.x).FirstOrDefault();
            if (next != null && next.transform.position.x < 1.3f && Math.Abs(next.transform.position.y - road.carTransform.position.y) < 0.1f)
                return log.Append(Do("wait 0.3")).ToString();
            float dy = next == null ? 0 : next.transform.position.y - road.carTransform.position.y;
            log.Append(Do(dy > 0.4f ? "key UpArrow" : dy < -0.4f ? "key DownArrow" : "", "wait 0.1"));
        }
        return log.ToString();
    }

    /// <summary>Collects buckets, pumping up a flat tyre when one comes, until the gauge is full.</summary>
    public string FillGauge()
    {
        var log = new StringBuilder();
        for (int i = 0; i < 40 && RoadLocation.Instance.IndWater.waterCount < 1; i++)
        {
            while (RoadLocation.Instance.pump.activeInHierarchy) log.Append(Do("tap Pump", "wait 0.4"));
            log.Append(Meet(Obstacle.roadFacilities.bucket, 3));
        }
        return log.ToString();
    }

    public string ToFire()
    {
        ToRoad();
        string log = FillGauge();
        return log + Do("wait 4", "tap NextLocation", "wait 2.1");
    }

    /// <summary>Taps a resident's window once the car is free.</summary>
    public string Rescue(Window window)
    {
        string log = "";
        while (FireLocation.Instance.CarIsOccupied) log += Do("wait 0.5");
        return log + Do("tap " + window.name);
    }

    /// <summary>Drags the hose onto a window, holds it there, then parks it low on the right.</summary>
    public string Hose(Window window, float seconds)
    {
        return Do("down " + Pos(FireLocation.Instance.hose), "move " + Pos(window),
            "wait " + seconds.ToString(System.Globalization.CultureInfo.InvariantCulture), "move 5 -3.5", "up");
    }

    public static Window[] Windows(int parameter)
    {
        return FireLocation.Instance.houses.SelectMany(h => h.windows)
            .Where(w => parameter == 2 ? w.personage_t : parameter == 3 ? w.fire_t : w.smoke_t).ToArray();
    }
}
