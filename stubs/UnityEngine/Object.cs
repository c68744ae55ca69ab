// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform): the members that the game's scripts call, behaving as Unity does
// where the scripts can tell.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Base of every engine object. A destroyed object compares equal to null, as in Unity.
    /// </summary>
    public class Object
    {
        internal bool isDestroyed;

        public virtual string name { get; set; }

        static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.isDestroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        public override bool Equals(object other)
        {
            return other is Object o ? this == o : other == null && IsNull(this);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public static void Destroy(Object obj)
        {
            // Here the object counts as null at once, scripts that had Awake get OnDestroy at
            // once, and a destroyed component leaves its object's list at once. Unity destroys at
            // the end of the current frame, so until then the object still compares non-null and
            // GetComponent still finds it.
            if (IsNull(obj)) return;
            if (obj is GameObject go)
            {
                go.DestroyTree();
                PlayerLoop.pendingRemovals.Add(go);
            }
            else if (obj is Component c)
            {
                c.DestroyComponent();
                c.gameObject.components.Remove(c);
            }
            else
            {
                obj.isDestroyed = true;
            }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            // The root of the object's hierarchy is kept here, while Unity accepts only a root
            // object and just warns for a child.
            if (go != null) PlayerLoop.keptOnLoad.Add(go.transform.root.gameObject);
        }

        public static Object Instantiate(Object original)
        {
            // Only GameObjects built from a prefab node can be copied here, while Unity's
            // Instantiate clones any object, scene objects and components included.
            if (original is GameObject go && go.prefab != null) return Prefab.Build(go.prefab, go.name + "(Clone)");
            throw new NotSupportedException("Instantiate: only prefab assets can be instantiated here");
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Instantiate((Object)original);
        }
    }

    /// <summary>
    /// An object in the scene: a Transform and a list of components.
    /// </summary>
    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal Prefab.Node prefab;
        internal bool isAsset;
        private bool active = true;

        public Transform transform { get; private set; }

        public GameObject(string name) : this(name, false)
        {
        }

        internal GameObject(string name, bool isAsset)
        {
            this.name = name;
            this.isAsset = isAsset;
            transform = new Transform();
            transform.gameObject = this;
            components.Add(transform);
            if (!isAsset) PlayerLoop.roots.Add(transform);
        }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get
            {
                if (!active || isAsset || isDestroyed) return false;
                Transform parent = transform.parent;
                return parent == null || parent.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            if (!was && activeInHierarchy) AwakeTree();
            if (was && !activeInHierarchy) PlayerLoop.StopCoroutines(this);
        }

        /// <summary>
        /// Runs Awake on every component of this object and its active children that has not had it.
        /// </summary>
        internal void AwakeTree()
        {
            if (!activeInHierarchy || Prefab.building) return;
            foreach (Component c in components.ToList())
            {
                if (c is MonoBehaviour mb && !mb.awoken && !mb.isDestroyed)
                {
                    mb.awoken = true;
                    PlayerLoop.Send(mb, "Awake");
                }
            }
            foreach (Transform child in transform.children.ToList())
            {
                child.gameObject.AwakeTree();
            }
        }

        internal void DestroyTree()
        {
            if (isDestroyed) return;
            foreach (Transform child in transform.children.ToList())
            {
                child.gameObject.DestroyTree();
            }
            foreach (Component c in components.ToList())
            {
                c.DestroyComponent();
            }
            isDestroyed = true;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour mb && activeInHierarchy && !Prefab.building)
            {
                mb.awoken = true;
                PlayerLoop.Send(mb, "Awake");
            }
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T t && !c.isDestroyed) return t;
            }
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            return components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.isDestroyed);
        }

        public T[] GetComponentsInChildren<T>()
        {
            List<T> found = new List<T>();
            Collect(found);
            return found.ToArray();
        }

        void Collect<T>(List<T> found)
        {
            if (!activeInHierarchy) return;
            found.AddRange(components.Where(c => !c.isDestroyed).OfType<T>());
            foreach (Transform child in transform.children)
            {
                child.gameObject.Collect(found);
            }
        }

        public void SendMessage(string methodName, object value)
        {
            foreach (Component c in components.ToList())
            {
                if (c is MonoBehaviour mb) PlayerLoop.Send(mb, methodName, value);
            }
        }

        /// <summary>
        /// Finds an active object by name, or by a path of names from a root.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (Transform root in PlayerLoop.roots.ToList())
            {
                if (!root.gameObject.activeInHierarchy) continue;
                Transform found = name.Contains("/")
                    ? (root.name == name.Split('/')[0] ? root.Find(name.Substring(name.IndexOf('/') + 1)) : null)
                    : FindDeep(root, name);
                if (found != null && found.gameObject.activeInHierarchy) return found.gameObject;
            }
            return null;
        }

        static Transform FindDeep(Transform t, string name)
        {
            if (!t.gameObject.activeInHierarchy) return null;
            if (t.name == name) return t;
            foreach (Transform child in t.children)
            {
                Transform found = FindDeep(child, name);
                if (found != null) return found;
            }
            return null;
        }
    }

    /// <summary>
    /// A part of a GameObject.
    /// </summary>
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform { get { return gameObject.transform; } }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        internal virtual void DestroyComponent()
        {
            isDestroyed = true;
        }
    }

    /// <summary>
    /// A component that can be switched on and off.
    /// </summary>
    public class Behaviour : Component
    {
        /// <summary>
        /// Setting enabled only stores the flag here; Unity also sends OnEnable or OnDisable to a
        /// script when it changes.
        /// </summary>
        public bool enabled { get; set; } = true;
    }

    /// <summary>
    /// Base of the game's scripts: lifecycle messages and coroutines.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            return PlayerLoop.StartCoroutine(this, routine);
        }

        public void StopAllCoroutines()
        {
            PlayerLoop.coroutines.RemoveAll(c => c.owner == this);
        }

        internal override void DestroyComponent()
        {
            if (isDestroyed) return;
            StopAllCoroutines();
            if (awoken) PlayerLoop.Send(this, "OnDestroy");
            isDestroyed = true;
        }
    }

    /// <summary>
    /// Place in the hierarchy. World position is the parent's position plus the local position.
    /// </summary>
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        public Vector3 localEulerAngles { get; set; }

        public Vector3 position
        {
            // Parent rotation and scale are ignored here; in Unity the world position goes through
            // the parent's full rotation and scale.
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        public Transform parent
        {
            get { return parentTransform; }
        }

        public Transform root
        {
            get { return parentTransform == null ? this : parentTransform.root; }
        }

        public int childCount { get { return children.Count; } }

        public void SetParent(Transform newParent)
        {
            Vector3 world = position;
            bool wasActive = gameObject.activeInHierarchy;
            if (parentTransform != null) parentTransform.children.Remove(this);
            else PlayerLoop.roots.Remove(this);
            parentTransform = newParent;
            if (newParent != null) newParent.children.Add(this);
            else PlayerLoop.roots.Add(this);
            position = world;
            if (!wasActive && gameObject.activeInHierarchy) gameObject.AwakeTree();
            if (wasActive && !gameObject.activeInHierarchy) PlayerLoop.StopCoroutines(gameObject);
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        /// <summary>
        /// Finds a child by a path of names, active or not.
        /// </summary>
        public Transform Find(string path)
        {
            Transform current = this;
            foreach (string part in path.Split('/'))
            {
                current = current.children.FirstOrDefault(c => c.name == part && !c.isDestroyed);
                if (current == null) return null;
            }
            return current;
        }

        public void SetSiblingIndex(int index)
        {
            List<Transform> list = parentTransform == null ? PlayerLoop.roots : parentTransform.children;
            list.Remove(this);
            list.Insert(Math.Max(0, Math.Min(index, list.Count)), this);
        }
    }

    /// <summary>
    /// Handle of a running coroutine.
    /// </summary>
    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float waitLeft;
        internal int resumeFrame;
    }

    /// <summary>
    /// Suspends a coroutine for a number of scaled seconds.
    /// </summary>
    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>
    /// Finds lifecycle and event messages by name, private or inherited, the most derived one winning.
    /// </summary>
    internal static class Messages
    {
        static readonly Dictionary<(Type, string), MethodInfo> cache = new Dictionary<(Type, string), MethodInfo>();

        internal static MethodInfo Find(Type type, string name)
        {
            if (cache.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name);
                if (found != null) break;
            }
            cache[(type, name)] = found;
            return found;
        }
    }
}
