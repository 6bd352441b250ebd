// Stand-in for Unity's built-in components: camera, 2D colliders and physics queries, renderers,
// audio holders, canvas and UI, and an Animator that plays the scene's animation events.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        /// <summary>
        /// This takes the first Camera on an active object, with no tag check; Unity's Camera.main
        /// is the first enabled camera tagged MainCamera, and null when there is none.
        /// </summary>
        public static Camera main { get { return FindObjectOfType<Camera>(); } }

        public float aspect { get { return (float)Screen.width / Screen.height; } }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x / Screen.width - 0.5f) * 2 * orthographicSize * aspect,
                c.y + (p.y / Screen.height - 0.5f) * 2 * orthographicSize, c.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(((p.x - c.x) / (2 * orthographicSize * aspect) + 0.5f) * Screen.width,
                ((p.y - c.y) / (2 * orthographicSize) + 0.5f) * Screen.height, p.z - c.z);
        }
    }

    public abstract class Collider2D : Behaviour
    {
        public Vector2 offset;

        internal Vector2 Center
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return (Vector2)transform.position + new Vector2(offset.x * s.x, offset.y * s.y);
            }
        }

        public bool OverlapPoint(Vector2 point)
        {
            return enabled && gameObject.activeInHierarchy && Contains(point);
        }

        internal abstract bool Contains(Vector2 point);

        /// <summary>The fraction of the segment a→b where it first touches the collider, or -1.</summary>
        internal abstract float Cast(Vector2 a, Vector2 b);
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;

        Vector2 Half
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return new Vector2(Math.Abs(size.x * s.x) / 2, Math.Abs(size.y * s.y) / 2);
            }
        }

        internal override bool Contains(Vector2 p)
        {
            Vector2 c = Center, h = Half;
            return Math.Abs(p.x - c.x) <= h.x && Math.Abs(p.y - c.y) <= h.y;
        }

        internal override float Cast(Vector2 a, Vector2 b)
        {
            Vector2 c = Center, h = Half;
            float t0 = 0, t1 = 1;
            return Slab(a.x - c.x, b.x - a.x, h.x, ref t0, ref t1) && Slab(a.y - c.y, b.y - a.y, h.y, ref t0, ref t1) ? t0 : -1;
        }

        static bool Slab(float from, float d, float half, ref float t0, ref float t1)
        {
            if (Math.Abs(d) < 1e-9f) return Math.Abs(from) <= half;
            float ta = (-half - from) / d, tb = (half - from) / d;
            t0 = Math.Max(t0, Math.Min(ta, tb));
            t1 = Math.Min(t1, Math.Max(ta, tb));
            return t0 <= t1;
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        float Radius
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
            }
        }

        internal override bool Contains(Vector2 p) { return Vector2.Distance(p, Center) <= Radius; }

        internal override float Cast(Vector2 a, Vector2 b)
        {
            if (Contains(a)) return 0;
            Vector2 f = a - Center, d = b - a;
            float qa = d.x * d.x + d.y * d.y, qb = 2 * (f.x * d.x + f.y * d.y), qc = f.x * f.x + f.y * f.y - Radius * Radius;
            float disc = qb * qb - 4 * qa * qc;
            if (qa == 0 || disc < 0) return -1;
            float t = (-qb - (float)Math.Sqrt(disc)) / (2 * qa);
            return t >= 0 && t <= 1 ? t : -1;
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public float distance;

        public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
    }

    public static class Physics2D
    {
        /// <summary>The nearest enabled collider on an active object that the segment crosses.</summary>
        public static RaycastHit2D Linecast(Vector2 start, Vector2 end)
        {
            var hit = new RaycastHit2D();
            float best = float.MaxValue;
            foreach (var c in Object.FindObjectsOfType<Collider2D>())
            {
                float t = c.enabled ? c.Cast(start, end) : -1;
                if (t >= 0 && t < best)
                {
                    best = t;
                    hit.collider = c;
                    hit.distance = t * Vector2.Distance(start, end);
                }
            }
            return hit;
        }

        public static Collider2D[] OverlapPointAll(Vector2 point)
        {
            return Array.FindAll(Object.FindObjectsOfType<Collider2D>(), c => c.OverlapPoint(point));
        }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public int sortingOrder;
        public Color32 color = new Color32(255, 255, 255, 255);
    }

    /// <summary>Blank placeholder art: a sprite is only its size.</summary>
    public class Sprite : Object
    {
        public Bounds bounds;

        public Sprite(float width, float height) { bounds.size = new Vector3(width, height, 0); }
    }

    public class ParticleSystem : Component
    {
        public float startSize;
        public bool enableEmission;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
    }

    /// <summary>Placeholder sound: a clip is a name and a length.</summary>
    public class AudioClip : Object
    {
        public float length;

        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }
    }

    public class Canvas : Behaviour
    {
        public Rect pixelRect { get { return new Rect(0, 0, Screen.width, Screen.height); } }
    }

    public class RectTransform : Component
    {
        public Vector2 sizeDelta;
        public Vector2 anchorMin = new Vector2(0.5f, 0.5f), anchorMax = new Vector2(0.5f, 0.5f);
        Rect last;

        /// <summary>The parent's size between the anchors, plus sizeDelta; a canvas is the screen.</summary>
        public Rect rect
        {
            get
            {
                RectTransform parent = transform.parent?.GetComponent<RectTransform>();
                Rect p = new Rect(0, 0, Screen.width, Screen.height);
                if (GetComponent<Canvas>() != null) return p;
                if (parent != null) p = parent.rect;
                // The rect always starts at 0,0 here, whereas Unity places rect relative to the
                // pivot, so with the default pivot of 0.5 a rect 100 wide has an x of -50.
                return new Rect(0, 0, p.width * (anchorMax.x - anchorMin.x) + sizeDelta.x, p.height * (anchorMax.y - anchorMin.y) + sizeDelta.y);
            }
        }

        internal void CheckSize()
        {
            Rect r = rect;
            if (r.width == last.width && r.height == last.height) return;
            last = r;
            gameObject.SendMessage("OnRectTransformDimensionsChange");
        }
    }

    /// <summary>Plays the part of the animation clips, which are assets: each event calls a member of
    /// this object (or sets a bool field) some seconds of scaled time after its parameter takes its
    /// value, or after the Animator is enabled for the default value 0.</summary>
    public class Animator : Behaviour
    {
        readonly List<(string parameter, int value, float seconds, string member)> events = new List<(string, int, float, string)>();
        readonly Dictionary<string, int> values = new Dictionary<string, int>();
        readonly List<(float at, string parameter, string member)> pending = new List<(float, string, string)>();
        float clock;

        public void AddEvent(string parameter, int value, float seconds, string member)
        {
            events.Add((parameter, value, seconds, member));
        }

        public void SetInteger(string name, int value)
        {
            values.TryGetValue(name, out int old);
            if (old != value) pending.RemoveAll(p => p.parameter == name);
            values[name] = value;
            Schedule(name, value);
        }

        void Schedule(string parameter, int value)
        {
            foreach (var e in events)
                if (e.parameter == parameter && e.value == value) pending.Add((clock + e.seconds, parameter, e.member));
        }

        void OnEnable()
        {
            foreach (var e in events)
                if (e.value == 0) pending.Add((clock + e.seconds, e.parameter, e.member));
        }

        void OnDisable()
        {
            pending.Clear();
            values.Clear();
        }

        void Update()
        {
            clock += Time.deltaTime;
            foreach (var p in pending.ToArray())
                if (p.at <= clock && pending.Remove(p)) Fire(p.member);
        }

        void Fire(string member)
        {
            foreach (var c in gameObject.GetComponents<MonoBehaviour>())
            {
                FieldInfo f = c.GetType().GetField(member, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (f != null && f.FieldType == typeof(bool))
                {
                    f.SetValue(c, true);
                    return;
                }
            }
            gameObject.SendMessage(member);
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        float fill = 1f;

        public float fillAmount
        {
            get { return fill; }
            set { fill = Mathf.Clamp01(value); }
        }
    }

    public class Text : Behaviour
    {
        public string text;
    }
}

namespace UnityEngine.EventSystems
{
    /// <summary>
    /// This class is empty here, while Unity's class carries the pointer's position, button and
    /// click data.
    /// </summary>
    public class PointerEventData
    {
    }

    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }
}
