// Stand-in for the Unity engine (UnityEngine): objects, components, behaviours and coroutines.
// Only what the game's scripts, the other stand-ins and the example call; nothing is rendered.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }
        internal bool destroyed;

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => base.GetHashCode();

        public static T Instantiate<T>(T original) where T : Object
        {
            // Only a GameObject can be copied: a component fails at this cast, while Unity copies
            // the component's GameObject and returns the matching component.
            var copy = ((GameObject)(Object)original).Copy(null, original.name + "(Clone)");
            Engine.Wake(copy);
            return (T)(Object)copy;
        }

        public static void DontDestroyOnLoad(Object target)
        {
            (target as GameObject ?? ((Component)target).gameObject).kept = true;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool live = true, kept;
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<RectTransform>();
            Engine.objects.Add(this);
        }

        public string tag { get; set; } = "Untagged";
        public Transform transform => (Transform)components[0];
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        internal IEnumerable<GameObject> Tree() => new[] { this }.Concat(transform.children.SelectMany(c => c.gameObject.Tree()));

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            if (value) Engine.Wake(this);
            else foreach (var b in Tree().SelectMany(g => g.GetComponents<MonoBehaviour>())) b.routines.Clear();
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        /// <summary>
        /// Awake is not called here but waits for Engine.WakeAll on the next frame, while Unity
        /// calls it inside AddComponent on an active object.
        /// </summary>
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent need in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(need.m_Type0) == null) AddComponent(need.m_Type0);
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        // A name, or a path whose first part is the name of an active object.
        public static GameObject Find(string name)
        {
            var parts = name.Trim('/').Split('/', 2);
            foreach (var g in Engine.objects.ToArray())
            {
                if (g.name != parts[0] || !g.activeInHierarchy) continue;
                var found = parts.Length == 1 ? g.transform : g.transform.Find(parts[1]);
                if (found != null && found.gameObject.activeInHierarchy) return found.gameObject;
            }
            return null;
        }

        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindWithTag(string tag) => Engine.objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);

        // Calls the method, public or private, on each component, as UnitySendMessage replies do.
        public void SendMessage(string methodName, object value = null)
        {
            // A method that no component has is skipped silently, while Unity's default
            // RequireReceiver logs an error.
            foreach (var c in components.ToArray())
            {
                var method = Engine.Method(c.GetType(), methodName);
                if (method != null) Engine.Call(c, method, method.GetParameters().Length == 1 ? new[] { value } : null);
            }
        }

        internal GameObject Copy(Transform parent, string copyName)
        {
            var copy = new GameObject(copyName) { tag = tag, active = active };
            copy.components.Clear();
            foreach (var c in components) copy.components.Add(c.Copy(copy));
            copy.transform.parent = parent;
            foreach (var child in transform.children.ToArray()) child.gameObject.Copy(copy.transform, child.gameObject.name);
            return copy;
        }
    }

    public class Component : Object
    {
        internal bool woken, started;
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal virtual Component Copy(GameObject owner)
        {
            // MemberwiseClone keeps every field as it was, so a copied script still points at
            // objects in the original tree; Unity remaps such references to the copies.
            var copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            copy.woken = copy.started = false;
            return copy;
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// Only a flag: OnEnable and OnDisable are never called, unlike Unity.
        /// </summary>
        public bool enabled { get; set; } = true;
    }

    public sealed class Coroutine { }

    public class MonoBehaviour : Behaviour
    {
        internal class Routine { public IEnumerator body; public string name; public int frame; public double at; }
        internal List<Routine> routines = new List<Routine>();

        public Coroutine StartCoroutine(IEnumerator routine) => Run(new Routine { body = routine });

        public Coroutine StartCoroutine(string methodName) =>
            Run(new Routine { body = (IEnumerator)Engine.Method(GetType(), methodName).Invoke(this, null), name = methodName });

        public void StopCoroutine(IEnumerator routine) => routines.RemoveAll(r => r.body == routine);
        public void StopCoroutine(string methodName) => routines.RemoveAll(r => r.name == methodName);
        public void StopAllCoroutines() => routines.Clear();
        public static void print(object message) => Debug.Log(message);

        Coroutine Run(Routine routine)
        {
            routines.Add(routine);
            Step(routine);
            return new Coroutine();
        }

        // Runs the routine to its next yield: null waits a frame, WaitForSeconds that much time.
        void Step(Routine routine)
        {
            bool more;
            try { more = routine.body.MoveNext(); }
            catch (Exception e) { Debug.LogException(e); more = false; }
            if (!more) { routines.Remove(routine); return; }
            routine.frame = Time.frameCount;
            // Any other yielded value, a nested IEnumerator or Coroutine included, waits one frame
            // only, while Unity waits for the nested routine to finish.
            routine.at = routine.body.Current is WaitForSeconds wait ? Time.now + wait.seconds : 0;
        }

        internal void Resume()
        {
            foreach (var r in routines.ToArray())
                if (routines.Contains(r) && Time.frameCount > r.frame && Time.now + 1e-4 >= r.at) Step(r);
        }

        internal override Component Copy(GameObject owner)
        {
            var copy = (MonoBehaviour)base.Copy(owner);
            copy.routines = new List<Routine>();
            return copy;
        }
    }

    public class MissingReferenceException : Exception
    {
        public MissingReferenceException(string message) : base(message) { }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;
        public RequireComponent(Type requiredComponent) => m_Type0 = requiredComponent;
    }

    public class Transform : Component
    {
        internal List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Transform parent
        {
            get => parentTransform;
            // Keeps the local position, so the world position moves with the new parent; Unity's
            // parent setter keeps the world position.
            set { parentTransform?.children.Remove(this); parentTransform = value; value?.children.Add(this); }
        }
        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);
        public Vector3 position
        {
            // Only the parents' positions add up; their rotation and scale are ignored, unlike
            // Unity.
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        // Finds a child, active or not, by name or path.
        public Transform Find(string path)
        {
            var found = this;
            foreach (var part in path.Split('/'))
                if ((found = found.children.FirstOrDefault(c => c.gameObject.name == part)) == null) return null;
            return found;
        }

        internal override Component Copy(GameObject owner)
        {
            var copy = (Transform)base.Copy(owner);
            copy.children = new List<Transform>();
            copy.parentTransform = null;
            return copy;
        }
    }

    // There is no layout: every object's transform is a RectTransform, anchored where it stands.
    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition
        {
            get => localPosition;
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }
    }

    /// <summary>The player loop that Unity runs, and the host's handle on it.</summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        internal static bool loading;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Every live object, active or not, in the order they were made.</summary>
        public static GameObject[] Objects => objects.ToArray();

        /// <summary>Puts a prefab into Resources: it leaves the scene and never wakes; its copies do.</summary>
        public static void AddResource(string path, GameObject prefab)
        {
            objects.Remove(prefab);
            prefab.live = false;
            resources[path] = prefab;
        }

        /// <summary>One frame: time, pending Awakes and Starts, Update, sound, coroutines, OnGUI.</summary>
        public static void Frame(float deltaTime, KeyCode? key = null, Vector2? tap = null)
        {
            Input.key = key;
            Input.pressed = tap != null;
            if (tap != null) Input.mousePosition = tap.Value;
            Time.deltaTime = deltaTime;
            Time.now += deltaTime;
            Time.frameCount++;
            WakeAll();
            foreach (var b in Running<MonoBehaviour>())
                if (Runs(b) && !b.started) { b.started = true; Call(b, "Start"); }
            foreach (var b in Running<MonoBehaviour>()) if (Runs(b) && b.started) Call(b, "Update");
            foreach (var a in Running<AudioSource>()) a.Advance(deltaTime);
            foreach (var b in Running<MonoBehaviour>()) if (b.gameObject.live && b.gameObject.activeInHierarchy) b.Resume();
            foreach (var b in Running<MonoBehaviour>()) if (Runs(b) && b.started) Call(b, "OnGUI");
            Input.key = null;
            Input.pressed = false;
        }

        /// <summary>A fresh world: no objects, resources, saved prefs or time.</summary>
        public static void Reset()
        {
            foreach (var g in objects.ToArray()) g.components.ForEach(c => c.destroyed = g.destroyed = true);
            objects.Clear();
            resources.Clear();
            PlayerPrefs.prefs.Clear();
            Time.now = Time.frameCount = 0;
        }

        static IEnumerable<T> Running<T>() =>
            objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();

        static bool Runs(Behaviour b) => b.enabled && b.gameObject.live && b.gameObject.activeInHierarchy;

        // Pending Awakes of every live tree, each walked once from its root (frame start, scene load).
        internal static void WakeAll()
        {
            foreach (var root in Objects.Where(g => g.transform.parent == null)) Wake(root);
        }

        // Awake, once, for every component of the active part of a live object's tree.
        internal static void Wake(GameObject root)
        {
            if (loading || !root.live) return;
            foreach (var g in root.Tree().ToArray())
                foreach (var c in g.components.ToArray())
                    if (!c.woken && g.live && g.activeInHierarchy) { c.woken = true; Call(c, "Awake"); }
        }

        internal static void Destroy(GameObject root)
        {
            foreach (var g in root.Tree().ToArray())
            {
                foreach (var c in g.components)
                {
                    if (c.woken) Call(c, "OnDestroy");
                    c.destroyed = true;
                }
                g.destroyed = true;
                g.live = false;
                objects.Remove(g);
            }
        }

        internal static MethodInfo Method(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out var method))
                methods[(type, name)] = method = type.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
                    .FirstOrDefault(m => m.Name == name);
            return method;
        }

        static void Call(Component target, string name)
        {
            var method = Method(target.GetType(), name);
            if (method != null) Call(target, method, null);
        }

        // As in Unity, an exception in a script is logged and the loop goes on.
        internal static void Call(object target, MethodInfo method, object[] args)
        {
            try { method.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }
    }
}
