// Plays the engine's part for the console: runs frames and turns typed commands into touches,
// keys and pointer clicks. It holds no game logic.
using System;
using System.Globalization;
using System.Linq;
using Spine.Unity;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Player
{
    public const float FrameTime = 1f / 30;
    Vector2 touch;

    public Player(int seed)
    {
        Scene.Build(seed);
        Frames(1);
    }

    /// <summary>Runs one command; false once the game has quit.</summary>
    public bool Run(string line)
    {
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return true;
        switch (w[0])
        {
            case "tap":
                if (w.Length == 2 ? Find(w[1]) : Point(w, 1))
                {
                    Touch(true);
                    Touch(false);
                }
                break;
            case "down":
            case "move":
                if (Point(w, 1)) Touch(true);
                break;
            case "up":
                Touch(false);
                break;
            case "key":
                Input.PressKey(Enum.Parse<KeyCode>(w[1]));
                Frames(1);
                break;
            case "click":
                Click(w[1]);
                break;
            case "wait":
                Frames((int)Math.Round(Number(w[1]) / FrameTime));
                break;
            case "look":
                Look();
                break;
            case "screen":
                Screen.width = int.Parse(w[1]);
                Screen.height = int.Parse(w[2]);
                Frames(1);
                break;
            case "suspend":
                EngineLoop.Suspend();
                Frames(1);
                break;
            case "quit":
                return false;
            default:
                Console.WriteLine("Commands: tap NAME | tap X Y | down X Y | move X Y | up | key Escape|UpArrow|DownArrow | click NAME | wait SECONDS | look | screen W H | suspend | quit");
                break;
        }
        return EngineLoop.Running;
    }

    static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    bool Point(string[] w, int at)
    {
        if (w.Length < at + 2)
        {
            Console.WriteLine("Give a point: X Y");
            return false;
        }
        touch = new Vector2(Number(w[at]), Number(w[at + 1]));
        return true;
    }

    /// <summary>An object named so that can be tapped and is on screen; the touch goes to its part on screen.</summary>
    bool Find(string name)
    {
        var target = UnityEngine.Object.FindObjectsOfType<Collider2D>()
            .FirstOrDefault(c => c.enabled && c.gameObject.name == name && OnScreen(c.transform, out _));
        if (target == null)
        {
            Console.WriteLine("Nothing to tap named " + name);
            return false;
        }
        OnScreen(target.transform, out touch);
        return true;
    }

    /// <summary>Whether the object's scale isn't zero and a part of its sprite (or its position, when it
    /// has none) is in the camera's view; middle is the middle of that part.</summary>
    public static bool OnScreen(Transform t, out Vector2 middle)
    {
        Camera camera = Camera.main;
        Vector2 c = camera.transform.position, p = t.position, scale = t.lossyScale;
        var renderer = t.GetComponent<SpriteRenderer>();
        Vector2 size = renderer != null && renderer.sprite != null ? renderer.sprite.bounds.size : Vector3.zero;
        bool x = Part(p.x, Math.Abs(size.x * scale.x) / 2, c.x, camera.orthographicSize * camera.aspect, out middle.x);
        bool y = Part(p.y, Math.Abs(size.y * scale.y) / 2, c.y, camera.orthographicSize, out middle.y);
        return scale.x != 0 && scale.y != 0 && x && y;
    }

    /// <summary>Whether the span of half width extent around p overlaps the view's span around c (a
    /// point: lies in it); middle is the middle of the overlap.</summary>
    static bool Part(float p, float extent, float c, float view, out float middle)
    {
        float from = Math.Max(p - extent, c - view), to = Math.Min(p + extent, c + view);
        middle = (from + to) / 2;
        return from < to || extent == 0 && from == to;
    }

    void Touch(bool pressed)
    {
        Input.SetMouse(Camera.main.WorldToScreenPoint(touch), pressed);
        Frames(1);
    }

    static void Click(string name)
    {
        var control = UnityEngine.Object.FindObjectsOfType<Transform>().FirstOrDefault(t => t.gameObject.name == name && t.GetComponent<IPointerClickHandler>() != null);
        if (control == null)
        {
            Console.WriteLine("No control named " + name);
            return;
        }
        foreach (var handler in control.gameObject.GetComponents<IPointerClickHandler>())
            handler.OnPointerClick(new PointerEventData());
        Frames(1);
    }

    /// <summary>Prints every active object on screen that shows something or can be tapped, and the
    /// canvas controls and panels.</summary>
    static void Look()
    {
        foreach (var t in UnityEngine.Object.FindObjectsOfType<Transform>())
        {
            var go = t.gameObject;
            var particles = go.GetComponent<ParticleSystem>();
            string shows = (go.GetComponent<Text>() is Text text ? " \"" + text.text + "\"" : "")
                + (go.GetComponent<Image>() is Image image ? " fill " + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture) : "")
                + (go.GetComponent<SkeletonAnimation>() is SkeletonAnimation skeleton ? " animation " + skeleton.state.GetCurrent(0) : "")
                + (particles != null && particles.startSize > 0 ? " size " + particles.startSize.ToString("0.00", CultureInfo.InvariantCulture) : "")
                + (particles != null && particles.enableEmission ? " emitting" : "");
            if (go.GetComponent<IPointerClickHandler>() != null)
                Console.WriteLine(go.name + " (control)");
            else if (go.GetComponent<RectTransform>() is RectTransform panel)
                Console.WriteLine(go.name + " (panel " + panel.rect.width + " x " + panel.rect.height + ")");
            else if ((shows != "" || go.GetComponent<SpriteRenderer>() != null || go.GetComponent<Collider2D>() != null) && OnScreen(t, out _))
                Console.WriteLine(go.name + " " + (Vector2)t.position + shows);
        }
    }

    public static void Frames(int count)
    {
        for (int i = 0; i < count && EngineLoop.Frame(FrameTime); i++)
        {
        }
    }
}
