// Plain stand-in for the Unity engine: objects, game objects and their components, with only what
// the game's scripts and the hosts (example, tests) call. A destroyed object compares equal to null.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
        internal bool destroyed;

        static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b))
                return IsNull(a) && IsNull(b);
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
            // Unity's Equals follows ==, so a destroyed object equals null there; here only the
            // same reference is equal, even after destruction.
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Destroys at once: a game object with its children, after OnDisable; or one component.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (IsNull(obj))
                return;
            GameObject go = obj as GameObject;
            Component component = obj as Component;
            if (go != null)
            {
                // Unity defers destruction to the end of the frame and then sends OnDestroy to
                // scripts that awoke. Here everything happens now, and OnDisable is the last
                // message a script gets.
                go.Propagate(false);
                Transform parent = go.transform.parent;
                if (parent != null)
                    parent.children.Remove(go.transform);
                go.MarkDestroyed();
                return;
            }
            if (component != null)
            {
                // A single component is likewise removed at once and gets OnDisable but never
                // OnDestroy, unlike Unity.
                component.Activate(false);
                component.gameObject.components.Remove(component);
            }
            obj.destroyed = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            T[] found = FindObjectsOfType<T>();
            return found.Length > 0 ? found[0] : null;
        }

        /// <summary>
        /// Every component of that type on an active object, enabled or not.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> found = new List<T>();
            foreach (GameObject go in PlayerLoop.objects)
            {
                if (!go.activeInHierarchy)
                    continue;
                foreach (Component c in go.components)
                {
                    if (c is T t)
                        found.Add(t);
                }
            }
            return found.ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        public bool isStatic;
        public Transform transform { get; private set; }
        public bool activeSelf { get; private set; }
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            activeSelf = true;
            transform = new Transform();
            transform.gameObject = this;
            components.Add(transform);
            PlayerLoop.objects.Add(this);
        }

        public bool activeInHierarchy
        {
            get { return !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value)
                return;
            bool was = activeInHierarchy;
            activeSelf = value;
            if (was != activeInHierarchy)
                Propagate(value);
        }

        /// <summary>
        /// Runs Awake and OnEnable (or OnDisable) on this object's components, then its children's.
        /// </summary>
        internal void Propagate(bool on)
        {
            foreach (Component c in components.ToArray())
                c.Activate(on);
            foreach (Transform child in transform.children.ToArray())
            {
                if (!on || child.gameObject.activeSelf)
                    child.gameObject.Propagate(on);
            }
        }

        internal void MarkDestroyed()
        {
            foreach (Transform child in transform.children)
                child.gameObject.MarkDestroyed();
            foreach (Component c in components)
                c.destroyed = true;
            destroyed = true;
            PlayerLoop.objects.Remove(this);
        }

        /// <summary>
        /// Adds what [RequireComponent] names first; Awake and OnEnable run now on an active object,
        /// at its first activation on an inactive one.
        /// </summary>
        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        Component AddComponent(Type type)
        {
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(required.m_Type0) == null)
                    AddComponent(required.m_Type0);
            }
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            if (activeInHierarchy)
                c.Activate(true);
            return c;
        }

        Component GetComponent(Type type)
        {
            foreach (Component c in components)
            {
                if (type.IsInstanceOfType(c))
                    return c;
            }
            return null;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T t)
                    return t;
            }
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            foreach (Component c in components)
            {
                if (c is T t)
                    found.Add(t);
            }
            return found.ToArray();
        }

        /// <summary>
        /// Depth first from this object, on active objects only.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            if (activeInHierarchy)
            {
                T own = GetComponent<T>();
                if (own != null)
                    return own;
            }
            foreach (Transform child in transform.children)
            {
                T found = child.gameObject.GetComponentInChildren<T>();
                if (found != null)
                    return found;
            }
            return default(T);
        }

        /// <summary>
        /// Calls the method of that name on every component, whatever its access; an error is
        /// logged when none has it.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            if (!Message(methodName, value))
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        internal bool Message(string methodName, object value)
        {
            bool received = false;
            foreach (Component c in components.ToArray())
            {
                if (!c.destroyed)
                    received |= PlayerLoop.Call(c, methodName, value);
            }
            return received;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        internal bool awoken;
        internal bool live;

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public string tag
        {
            get { return gameObject.tag; }
        }

        internal virtual bool isEnabled
        {
            get { return false; }
        }

        /// <summary>
        /// Awake once, then OnEnable and OnDisable as the component goes live or not.
        /// </summary>
        internal void Activate(bool on)
        {
            if (on)
            {
                if (!gameObject.activeInHierarchy)
                    return;
                if (!awoken)
                {
                    awoken = true;
                    PlayerLoop.Call(this, "Awake", null);
                }
                if (isEnabled && !live && !destroyed)
                {
                    live = true;
                    PlayerLoop.Call(this, "OnEnable", null);
                }
            }
            else if (live)
            {
                live = false;
                PlayerLoop.Call(this, "OnDisable", null);
            }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T[] GetComponents<T>()
        {
            return gameObject.GetComponents<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return gameObject.GetComponentInChildren<T>();
        }
    }

    public class Behaviour : Component
    {
        bool _enabled = true;

        public bool enabled
        {
            get { return _enabled; }
            set
            {
                _enabled = value;
                Activate(value);
            }
        }

        internal override bool isEnabled
        {
            get { return _enabled; }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        /// <summary>
        /// Runs the routine to its first yield; null resumes next frame, WaitForFixedUpdate at the
        /// next fixed step.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            PlayerLoop.Resume(this, routine);
        }
    }
}
