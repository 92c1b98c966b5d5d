// Stand-in for Unity's engine core, not Unity itself: objects, components, one scene, frames and
// coroutines, plainly, as far as the game's scripts and the example host use them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>
        /// Only null tests false here; in Unity a destroyed object also tests false.
        /// </summary>
        public static implicit operator bool(Object o) => !ReferenceEquals(o, null);

        public override string ToString() => name;

        public static T[] FindObjectsOfType<T>() where T : Object =>
            Host.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();

        public static Object Instantiate(Object original) => Host.Instantiate((GameObject)original);

        /// <summary>
        /// The rotation argument is ignored here; Unity applies it to the clone.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject clone = Host.Instantiate((GameObject)original);
            clone.transform.position = position;
            return clone;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool inScene;

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool addToScene)
        {
            this.name = name;
            if (addToScene)
            {
                AddComponent<Transform>();
                inScene = true;
                Host.objects.Add(this);
            }
        }

        public Transform transform { get; internal set; }
        public GameObject gameObject => this;
        public bool activeSelf { get; internal set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            if (component is Transform t)
            {
                if (transform != null)
                {
                    t.localPosition = transform.localPosition;
                    t.localScale = transform.localScale;
                    components.Remove(transform);
                }
                transform = t;
                components.Insert(0, t);
            }
            else
            {
                components.Add(component);
            }
            if (inScene && !Host.loading && activeInHierarchy)
            {
                Host.Awake(component);
            }
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T found) return found;
            }
            return default(T);
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            activeSelf = value;
            if (!value)
            {
                foreach (GameObject o in Hierarchy()) o.StopCoroutines();
            }
            else if (inScene && !Host.loading)
            {
                // Turning an object on or off sends no OnEnable or OnDisable here, though Unity
                // sends them; activation only wakes behaviours not yet awoken.
                Host.Wake(this);
            }
        }

        public static GameObject Find(string name) => Host.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

        internal IEnumerable<GameObject> Hierarchy() =>
            new[] { this }.Concat(transform.children.SelectMany(c => c.gameObject.Hierarchy()));

        internal IEnumerable<MonoBehaviour> GetBehaviours() => components.OfType<MonoBehaviour>();

        internal void StopCoroutines()
        {
            foreach (MonoBehaviour b in GetBehaviours()) b.routines.Clear();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal virtual Component Copy() => (Component)MemberwiseClone();
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field here: changing it sends no OnEnable or OnDisable, unlike Unity's property.
        /// </summary>
        public bool enabled = true;
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);
        public Vector3 eulerAngles;

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        /// <summary>
        /// Position adds the parents' local positions only; Unity also applies each parent's
        /// rotation and scale.
        /// </summary>
        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform == null ? value : value - parentTransform.position;
        }

        /// <summary>
        /// Rotation is always identity here, even when eulerAngles is set; in Unity the two
        /// describe the same turn.
        /// </summary>
        public Quaternion rotation => Quaternion.identity;

        public Vector3 right
        {
            get
            {
                double z = eulerAngles.z * Math.PI / 180.0;
                return new Vector3((float)Math.Cos(z), (float)Math.Sin(z), 0f);
            }
        }

        /// <summary>
        /// Looks only at direct children by exact name, with no path support such as "a/b" that
        /// Unity's Transform.Find accepts.
        /// </summary>
        public Transform FindChild(string name) => children.FirstOrDefault(c => c.name == name);

        internal override Component Copy()
        {
            Transform copy = (Transform)base.Copy();
            copy.children = new List<Transform>();
            copy.parentTransform = null;
            return copy;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
    }

    public class MonoBehaviour : Behaviour
    {
        internal List<Coroutine> routines = new List<Coroutine>();
        internal bool awoken;
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine(routine);
            if (coroutine.Step()) routines.Add(coroutine);
            return coroutine;
        }

        public static void print(object message) => Debug.Log(message);

        internal override Component Copy()
        {
            MonoBehaviour copy = (MonoBehaviour)base.Copy();
            copy.routines = new List<Coroutine>();
            copy.awoken = false;
            copy.started = false;
            return copy;
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        readonly IEnumerator routine;
        double resumeAt;
        int yieldedFrame;

        internal Coroutine(IEnumerator routine) { this.routine = routine; }

        internal bool Due => yieldedFrame < Host.frameCount && Time.scaledTime + 1e-6 >= resumeAt;

        // Runs to the next yield; false once the routine has ended.
        internal bool Step()
        {
            if (!routine.MoveNext()) return false;
            yieldedFrame = Host.frameCount;
            // Any yield other than WaitForSeconds waits one frame, including a yielded Coroutine,
            // which Unity would wait out to its end; null yields wait a frame in both.
            resumeAt = Time.scaledTime + (routine.Current is WaitForSeconds wait ? wait.seconds : 0f);
            return true;
        }
    }

    /// <summary>
    /// The host-facing side of the stand-in (Unity's player loop and editor): scenes, prefabs,
    /// one frame's input and running frames.
    /// </summary>
    public static class Host
    {
        public static float frameTime = 0.02f;
        public static int frameCount;
        public static bool quit;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static bool loading;
        internal static string pendingScene;
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        public static void RegisterScene(string name, Action build) => scenes[name] = build;

        // Builds the scene anew: every object exists before any Awake runs.
        public static void LoadScene(string name)
        {
            pendingScene = null;
            foreach (GameObject o in objects) o.StopCoroutines();
            objects.Clear();
            Physics.contacts.Clear();
            loading = true;
            scenes[name]();
            loading = false;
            foreach (GameObject o in objects.Where(o => o.transform.parent == null).ToList()) Wake(o);
        }

        // Takes an object built in code out of the scene, so that it serves as a prefab.
        public static GameObject Prefab(GameObject prefab)
        {
            foreach (GameObject o in prefab.Hierarchy())
            {
                o.inScene = false;
                objects.Remove(o);
            }
            return prefab;
        }

        public static void Button(string buttonName) => Input.buttons.Add(buttonName);

        public static void Key(string name) => Input.keys.Add(name);

        public static void Mouse(bool down, Vector3 position)
        {
            Input.mousePosition = position;
            if (down) Input.mouseDown = true; else Input.mouseUp = true;
        }

        public static void Frame()
        {
            frameCount++;
            Time.deltaTime = frameTime * Time.timeScale;
            Time.scaledTime += Time.deltaTime;
            Time.realTime += frameTime;

            List<MonoBehaviour> live = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetBehaviours()).Where(b => b.enabled).ToList();
            foreach (MonoBehaviour b in live.Where(b => !b.started))
            {
                b.started = true;
                Send(b, "Start");
            }
            Physics.Step();
            foreach (MonoBehaviour b in live.Where(b => b.enabled && b.gameObject.activeInHierarchy)) Send(b, "Update");
            foreach (MonoBehaviour b in live)
            {
                foreach (Coroutine c in b.routines.ToList())
                {
                    if (b.gameObject.activeInHierarchy && b.routines.Contains(c) && c.Due && !c.Step()) b.routines.Remove(c);
                }
            }

            Input.buttons.Clear();
            Input.keys.Clear();
            Input.mouseDown = Input.mouseUp = false;
            if (pendingScene != null) LoadScene(pendingScene);
        }

        internal static GameObject Instantiate(GameObject original)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject clone = CloneTree(original, map);
            clone.name = original.name + "(Clone)";
            foreach (Component copy in map.Values.OfType<Component>())
            {
                for (Type t = copy.GetType(); t != typeof(Component); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (f.GetValue(copy) is Object value && map.TryGetValue(value, out Object mapped)) f.SetValue(copy, mapped);
                    }
                }
            }
            foreach (GameObject o in clone.Hierarchy())
            {
                o.inScene = true;
                objects.Add(o);
            }
            if (!loading) Wake(clone);
            return clone;
        }

        static GameObject CloneTree(GameObject original, Dictionary<Object, Object> map)
        {
            GameObject clone = new GameObject(original.name, false) { activeSelf = original.activeSelf };
            map[original] = clone;
            foreach (Component c in original.components)
            {
                Component copy = c.Copy();
                copy.gameObject = clone;
                map[c] = copy;
                clone.components.Add(copy);
                if (copy is Transform t) clone.transform = t;
            }
            foreach (Transform child in original.transform.children)
            {
                CloneTree(child.gameObject, map).transform.parent = clone.transform;
            }
            return clone;
        }

        // Awake runs once per behaviour, when its object is first active.
        internal static void Wake(GameObject o)
        {
            if (!o.activeInHierarchy) return;
            foreach (Component c in o.components.ToList()) Awake(c);
            foreach (Transform child in o.transform.children.ToList()) Wake(child.gameObject);
        }

        internal static void Awake(Component c)
        {
            if (c is MonoBehaviour b && !b.awoken)
            {
                b.awoken = true;
                Send(b, "Awake");
            }
        }

        internal static void Send(MonoBehaviour b, string message, params object[] args)
        {
            Type type = b.GetType();
            if (!messages.TryGetValue((type, message), out MethodInfo method))
            {
                method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                messages[(type, message)] = method;
            }
            method?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null);
        }
    }
}
