// Stand-in for the Unity engine, not Unity: what the game's scripts call, run as Unity runs them. Host is its own.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        public static implicit operator bool(Object obj)
        {
            return !ReferenceEquals(obj, null) && !obj.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            return a ? ReferenceEquals(a, b) : !b;
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        /// <summary>
        /// Position and rotation are ignored here and the clone keeps the original's name, unlike
        /// Unity, which places the clone there and adds a (Clone) suffix to its name.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            GameObject clone = source.Clone(null);
            clone.Awaken();
            return original is GameObject ? clone as T : clone.components[source.components.IndexOf(original as Component)] as T;
        }

        /// <summary>
        /// Destruction happens at once here, unlike Unity, which delays it until after the current
        /// frame's update.
        /// </summary>
        public static void Destroy(GameObject obj)
        {
            if (obj)
                obj.Remove();
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return GameObject.all.Where(g => g.InScene && g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().FirstOrDefault();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public override string name
        {
            get { return gameObject.name; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return gameObject.GetComponentInChildren<T>();
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform _parent;

        public Transform parent
        {
            get { return _parent; }
            set
            {
                _parent?.children.Remove(this);
                _parent = value;
                value?.children.Add(this);
            }
        }
    }

    public class MonoBehaviour : Component
    {
        class Repeat
        {
            public string method;
            public float next, rate;
        }

        bool _awoken;
        bool _started;
        List<Repeat> _invokes = new List<Repeat>();

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            _invokes.Add(new Repeat { method = methodName, next = Time.time + time, rate = repeatRate });
        }

        internal MonoBehaviour Copy()
        {
            MonoBehaviour copy = (MonoBehaviour)MemberwiseClone();
            copy._awoken = copy._started = false;
            copy._invokes = new List<Repeat>();
            return copy;
        }

        internal void Awaken()
        {
            if (_awoken || !this || !gameObject.activeInHierarchy)
                return;
            _awoken = true;
            Call("Awake");
        }

        internal void Tick()
        {
            if (!this || !gameObject.activeInHierarchy)
                return;
            if (!_started)
                Call("Start");
            _started = true;
            Call("Update");
        }

        internal void RunInvokes()
        {
            foreach (Repeat repeat in _invokes.ToList())
            {
                for (; this && Time.timeScale > 0f && Time.time >= repeat.next; repeat.next += repeat.rate)
                    Call(repeat.method);
            }
        }

        internal void Call(string method)
        {
            GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool prefab;
        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            all.Add(this);
            Add(new Transform());
        }

        public Transform transform
        {
            get { return (Transform)components[0]; }
        }

        public bool activeSelf { get; private set; } = true;

        public bool activeInHierarchy
        {
            get { return activeSelf && (!transform.parent || transform.parent.gameObject.activeInHierarchy); }
        }

        internal bool InScene
        {
            get { return transform.parent ? transform.parent.gameObject.InScene : !prefab; }
        }

        /// <summary>
        /// Activating calls Awake where needed but never OnEnable, unlike Unity, which calls
        /// OnEnable on each enabled script that becomes active.
        /// </summary>
        public void SetActive(bool value)
        {
            if (!value)
                Live().ForEach(b => b.Call("OnDisable"));
            activeSelf = value;
            Awaken();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            Add(component);
            if (InScene)
                (component as MonoBehaviour)?.Awaken();
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// Inactive children are searched too, unlike Unity's default, which returns a component
        /// only from an active GameObject.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            return Tree().SelectMany(g => g.components).OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// A tag that is not defined gives null here, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindWithTag(string tag)
        {
            return all.FirstOrDefault(g => g.tag == tag && g.InScene && g.activeInHierarchy);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return FindWithTag(tag);
        }

        void Add(Component component)
        {
            component.gameObject = this;
            components.Add(component);
        }

        IEnumerable<GameObject> Tree()
        {
            return new[] { this }.Concat(transform.children.SelectMany(child => child.gameObject.Tree()));
        }

        List<MonoBehaviour> Live()
        {
            return Tree().Where(g => g.InScene && g.activeInHierarchy).SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
        }

        internal void Awaken()
        {
            Live().ForEach(b => b.Awaken());
        }

        internal GameObject Clone(Transform parent)
        {
            GameObject copy = new GameObject(name) { tag = tag, activeSelf = activeSelf };
            copy.transform.parent = parent;
            components.Skip(1).Cast<MonoBehaviour>().ToList().ForEach(b => copy.Add(b.Copy()));
            transform.children.ForEach(child => child.gameObject.Clone(copy.transform));
            return copy;
        }

        internal void Remove()
        {
            SetActive(false);
            foreach (GameObject g in Tree().ToList())
            {
                g.destroyed = true;
                g.components.ForEach(c => c.destroyed = true);
                all.Remove(g);
            }
            transform.parent = null;
        }
    }

    public static class Host
    {
        public static GameObject Prefab(string name)
        {
            return new GameObject(name) { prefab = true };
        }

        public static void Frame(float length)
        {
            Time.time += length * Time.timeScale;
            List<MonoBehaviour> behaviours = GameObject.all.Where(g => g.InScene).SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
            behaviours.ForEach(b => b.Tick());
            behaviours.ForEach(b => b.RunInvokes());
        }

        public static void Reset()
        {
            GameObject.all.ToList().ForEach(Object.Destroy);
            PlayerPrefs.ints.Clear();
            Time.time = 0f;
            Time.timeScale = 1f;
            AdsManager.RewardedVideoReady = AdsManager.InternetConnection = true;
            AdsManager.reward = null;
            MediatorUnityAnalytics.Events.Clear();
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float timeScale = 1f;
    }

    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0)
        {
            return ints.TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            ints[key] = value;
        }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }

    public struct Vector3
    {
        public static readonly Vector3 zero = new Vector3();
    }

    public struct Quaternion
    {
    }

    public class Sprite : Object
    {
    }

    public class HideInInspectorAttribute : Attribute
    {
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text;
    }
}
