// Stand-in for the Unity engine's object model and frame loop: GameObjects, components,
// messages called by name, activation, Instantiate and end-of-frame Destroy. Nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public class Object
    {
        static int lastId;
        readonly int id = ++lastId;
        internal bool destroyed;
        string objectName;

        /// <summary>A component's name is its GameObject's.</summary>
        public string name
        {
            get { return this is Component c ? c.gameObject.name : objectName; }
            set { objectName = value; }
        }

        public int GetInstanceID() { return id; }

        static bool Alive(Object o) { return (object)o != null && !o.destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            if ((object)a == null || (object)b == null) return !Alive(a) && !Alive(b);
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return Alive(o); }
        public override bool Equals(object o) { return ReferenceEquals(this, o); }
        public override int GetHashCode() { return id; }

        /// <summary>Deep copy of a GameObject, its children and components; references that point
        /// inside the original point inside the copy.</summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = Clone(original, null, map);
            // This copies every instance field declared below Component, private and
            // non-serialized ones included. Unity's Instantiate copies only serialized fields, so
            // there a private unmarked field of the copy keeps the value from its initializer.
            foreach (var pair in map)
                if (pair.Key is Component c && !(c is Transform))
                    for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                        foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                            f.SetValue(pair.Value, Remap(f.GetValue(c), map));
            copy.name = original.name + "(Clone)";
            // The rotation argument is ignored here and only the position is set, unlike Unity,
            // which gives the copy that rotation.
            copy.transform.position = position;
            copy.Refresh();
            return copy;
        }

        static GameObject Clone(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name) { active = source.active, layer = source.layer };
            go.transform.parent = parent;
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localScale = source.transform.localScale;
            go.transform.eulerAngles = source.transform.eulerAngles;
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (var c in source.components)
                if (!(c is Transform))
                    map[c] = go.Attach((Component)Activator.CreateInstance(c.GetType()), false);
            foreach (var child in source.transform.children)
                Clone(child.gameObject, go.transform, map);
            return go;
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out var mapped) ? mapped : o;
            if (value is Array array)
            {
                var copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(array.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (var item in list) copy.Add(Remap(item, map));
                return copy;
            }
            // Instances of [Serializable] classes fall through here and are shared by the original
            // and the copy, while Unity's Instantiate gives the copy its own instances.
            return value;
        }

        /// <summary>Destroys the object at the end of the frame; it stays readable until then.</summary>
        public static void Destroy(GameObject obj)
        {
            // This takes only a GameObject, whereas Unity's Destroy takes any Object, a single
            // component included, and an optional delay.
            EngineLoop.doomed.Add(obj);
        }

        public static T FindObjectOfType<T>() where T : Component
        {
            var all = FindObjectsOfType<T>();
            return all.Length > 0 ? all[0] : null;
        }

        public static T[] FindObjectsOfType<T>() where T : Component
        {
            var found = new List<T>();
            foreach (var go in EngineLoop.objects)
                if (go.activeInHierarchy)
                    foreach (var c in go.components)
                        if (c is T t) found.Add(t);
            return found.ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        public int layer;
        public Transform transform { get; }

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            EngineLoop.objects.Add(this);
            transform = Attach(new Transform(), false);
        }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return !destroyed && active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            Refresh();
        }

        /// <summary>Sends Awake, OnEnable and OnDisable where this object's subtree changed state.</summary>
        internal void Refresh()
        {
            if (!EngineLoop.loaded) return;
            foreach (var c in components.ToArray()) c.Refresh();
            foreach (var child in transform.children.ToArray()) child.gameObject.Refresh();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            return Attach(new T(), true);
        }

        internal T Attach<T>(T c, bool fill) where T : Component
        {
            c.gameObject = this;
            components.Add(c);
            if (c is Behaviour b) EngineLoop.behaviours.Add(b);
            if (fill)
            {
                Serialized.Fill(c);
                c.Refresh();
            }
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (var c in components)
                if (c is T t) return t;
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            var found = new List<T>();
            foreach (var c in components)
                if (c is T t) found.Add(t);
            return found.ToArray();
        }

        public void SendMessage(string method)
        {
            // A method that no component has is passed over in silence here; Unity's SendMessage
            // without options requires a receiver and logs an error when none is found.
            foreach (var c in components.ToArray())
                if (c is MonoBehaviour) c.Call(method);
        }

        public void SendMessageUpwards(string method)
        {
            for (var t = transform; t != null; t = t.parent) t.gameObject.SendMessage(method);
        }

        internal void DestroyNow()
        {
            if (destroyed) return;
            foreach (var child in transform.children.ToArray()) child.gameObject.DestroyNow();
            foreach (var c in components)
            {
                if (c.live) { c.live = false; c.Call("OnDisable"); }
                if (c.awoken) c.Call("OnDestroy");
                c.destroyed = true;
                if (c is Behaviour b) EngineLoop.behaviours.Remove(b);
            }
            destroyed = true;
            transform.parent?.children.Remove(transform);
            EngineLoop.objects.Remove(this);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        internal bool awoken, started, live;

        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

        /// <summary>
        /// This walks inactive objects too, whereas Unity's GetComponentInParent without
        /// includeInactive skips components on inactive GameObjects.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent)
            {
                T c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default(T);
        }

        public void SendMessageUpwards(string method) { gameObject.SendMessageUpwards(method); }

        internal virtual bool IsOn { get { return true; } }

        internal void Refresh()
        {
            if (!EngineLoop.loaded || destroyed) return;
            if (gameObject.activeInHierarchy && !awoken)
            {
                awoken = true;
                Call("Awake");
            }
            bool want = IsOn && gameObject.activeInHierarchy;
            if (want != live)
            {
                live = want;
                Call(want ? "OnEnable" : "OnDisable");
            }
        }

        static readonly Dictionary<(Type, string, int), MethodInfo> messages = new Dictionary<(Type, string, int), MethodInfo>();

        /// <summary>Calls a message method by name, private ones too.</summary>
        internal void Call(string method, params object[] args)
        {
            var key = (GetType(), method, args.Length);
            if (!messages.TryGetValue(key, out var m))
            {
                for (Type t = GetType(); m == null && t != null; t = t.BaseType)
                    m = Array.Find(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                        x => x.Name == method && x.GetParameters().Length == args.Length);
                messages[key] = m;
            }
            try
            {
                m?.Invoke(this, args);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                Refresh();
            }
        }

        internal override bool IsOn { get { return isEnabled; } }
    }

    public class MonoBehaviour : Behaviour
    {
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Vector3 eulerAngles;

        /// <summary>Keeps the world position, as Unity's parent assignment does.</summary>
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 world = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = world;
                gameObject.Refresh();
            }
        }

        public Vector3 lossyScale
        {
            get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); }
        }

        public Vector3 position
        {
            // Only parent positions and scales enter here and parent rotation is not applied. The
            // eulerAngles value is a plain field that parents do not change, whereas Unity's
            // position and eulerAngles are world values that include the parents' rotation.
            get { return parentTransform == null ? localPosition : parentTransform.position + Vector3.Scale(localPosition, parentTransform.lossyScale); }
            set
            {
                if (parentTransform == null) { localPosition = value; return; }
                Vector3 d = value - parentTransform.position, s = parentTransform.lossyScale;
                localPosition = new Vector3(s.x == 0 ? 0 : d.x / s.x, s.y == 0 ? 0 : d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
            }
        }
    }

    /// <summary>What Unity's loader does to a new component's serialized fields: null arrays, lists
    /// and strings become empty, [Serializable] classes are created.</summary>
    static class Serialized
    {
        internal static void Fill(Component c)
        {
            for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || (!f.IsPublic && !f.IsDefined(typeof(SerializeField))) || f.GetValue(c) != null) continue;
                    Type ft = f.FieldType;
                    if (ft.IsArray) f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
                    else if (ft == typeof(string)) f.SetValue(c, "");
                    else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(ft));
                    else if (ft.IsClass && ft.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(ft)) f.SetValue(c, Activator.CreateInstance(ft));
                }
        }
    }

    /// <summary>The host's side: the example and the tests run frames through this.</summary>
    public static class EngineLoop
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Behaviour> behaviours = new List<Behaviour>();
        internal static readonly List<GameObject> doomed = new List<GameObject>();
        internal static bool loaded, quit;
        static readonly Dictionary<Assembly, Type[]> typesOf = new Dictionary<Assembly, Type[]>();

        public static bool Running { get { return !quit; } }

        /// <summary>Unloads the scene and starts the application over: the next frame is a first frame.</summary>
        public static void Reset()
        {
            foreach (var go in objects.ToArray()) go.DestroyNow();
            doomed.Clear();
            loaded = quit = false;
            Time.Reset();
            Input.Reset();
            Screen.width = 1920;
            Screen.height = 1080;
        }

        /// <summary>Runs one frame of dt seconds; false once the application has quit.</summary>
        public static bool Frame(float dt)
        {
            if (quit) return false;
            if (!loaded)
            {
                loaded = true;
                foreach (var go in objects.ToArray())
                    if (go.transform.parent == null) go.Refresh();
                foreach (var t in LoadedTypes())
                    foreach (var m in t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (m.IsDefined(typeof(RuntimeInitializeOnLoadMethodAttribute))) m.Invoke(null, null);
            }
            Time.Advance(dt);
            foreach (var rt in Object.FindObjectsOfType<RectTransform>()) rt.CheckSize();
            var now = behaviours.ToArray();
            foreach (var b in now)
                if (b.live && !b.started)
                {
                    b.started = true;
                    b.Call("Start");
                }
            foreach (var b in now)
                if (b.live && b.started) b.Call("Update");
            foreach (var b in now)
                if (b.live && b.started) b.Call("LateUpdate");
            foreach (var go in doomed.ToArray()) go.DestroyNow();
            doomed.Clear();
            Input.EndFrame();
            return !quit;
        }

        /// <summary>The application is suspended and comes back: OnApplicationPause(true), then (false).</summary>
        public static void Suspend()
        {
            foreach (bool pause in new[] { true, false })
                foreach (var b in behaviours.ToArray())
                    if (b.live) b.Call("OnApplicationPause", pause);
        }

        /// <summary>Every type of the loaded assemblies, for start-up hooks found by reflection.</summary>
        internal static IEnumerable<Type> LoadedTypes()
        {
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (asm.IsDynamic || (asm != typeof(EngineLoop).Assembly
                    && !Array.Exists(asm.GetReferencedAssemblies(), n => n.Name == typeof(EngineLoop).Assembly.GetName().Name))) continue;
                if (!typesOf.TryGetValue(asm, out var types))
                {
                    try { types = asm.GetTypes(); }
                    catch (ReflectionTypeLoadException e) { types = Array.FindAll(e.Types, x => x != null); }
                    typesOf[asm] = types;
                }
                foreach (var t in types) yield return t;
            }
        }
    }
}
