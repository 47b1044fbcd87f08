// Stand-in for the Unity engine (UnityEngine), which does not run here: its object model, with
// only the members that the game's scripts call, behaving as the engine does for those calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        static bool alive(Object o)
        {
            return !ReferenceEquals(o, null) && !o.destroyed;
        }

        // As in the engine, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            return alive(a) || alive(b) ? ReferenceEquals(a, b) : true;
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            var component = original as Component;
            var source = component == null ? (GameObject)(Object)original : component.gameObject;
            var copy = source.Copy(null);
            Engine.AwakeAll();
            return component == null ? (T)(Object)copy : (T)(Object)copy.components[source.components.IndexOf(component)];
        }

        public static void Destroy(Object obj)
        {
            obj.OnDestroy();
        }

        internal virtual void OnDestroy()
        {
            destroyed = true;
        }

        public static Object FindObjectOfType(Type type)
        {
            return Engine.Live(type).FirstOrDefault();
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Engine.Live(typeof(T)).Cast<T>().ToArray();
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name) : this(name, true)
        {
        }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            AddComponent<Transform>();
            if (inScene)
            {
                Engine.objects.Add(this);
            }
        }

        public Transform transform
        {
            get { return (Transform)components[0]; }
        }

        public bool activeSelf
        {
            get { return active; }
        }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            active = value;
            if (value)
            {
                Engine.AwakeAll();
            }
            else
            {
                // Deactivating an object stops the coroutines of its behaviours and its children's.
                foreach (var c in Engine.coroutines.Where(c => !c.owner.gameObject.activeInHierarchy))
                {
                    c.done = true;
                }
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        Component AddComponent(Type type)
        {
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (!components.Any(required.type.IsInstanceOfType))
                {
                    AddComponent(required.type);
                }
            }
            var component = (Component)Activator.CreateInstance(type, true);
            component.gameObject = this;
            components.Add(component);
            Engine.AwakeAll();
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        internal GameObject Copy(Transform parent)
        {
            var copy = new GameObject(name, true) { active = active };
            copy.transform.parent = parent;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localRotation = transform.localRotation;
            copy.transform.localScale = transform.localScale;
            foreach (var component in components.Skip(1))
            {
                var clone = component.Clone();
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            foreach (var child in transform.children.ToList())
            {
                child.gameObject.Copy(copy.transform);
            }
            return copy;
        }

        internal override void OnDestroy()
        {
            if (destroyed)
            {
                return;
            }
            base.OnDestroy();
            foreach (var child in transform.children.ToList())
            {
                child.gameObject.OnDestroy();
            }
            transform.parent = null;
            foreach (var component in components.ToList())
            {
                component.OnDestroy();
            }
            Engine.objects.Remove(this);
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
            set { gameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        // Like the engine's default, only active objects are searched.
        public T[] GetComponentsInChildren<T>()
        {
            var found = new List<T>();
            collect(transform, found);
            return found.ToArray();
        }

        static void collect<T>(Transform t, List<T> found)
        {
            if (t.gameObject.activeInHierarchy)
            {
                found.AddRange(t.gameObject.components.OfType<T>());
                foreach (var child in t.children)
                {
                    collect(child, found);
                }
            }
        }

        internal virtual Component Clone()
        {
            return (Component)MemberwiseClone();
        }

        internal override void OnDestroy()
        {
            base.OnDestroy();
            gameObject.components.Remove(this);
            foreach (var c in Engine.coroutines.Where(c => ReferenceEquals(c.owner, this)))
            {
                c.done = true;
            }
        }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine(this, routine);
            Engine.coroutines.Add(coroutine);
            coroutine.Advance();
            return coroutine;
        }

        internal override Component Clone()
        {
            var clone = (MonoBehaviour)base.Clone();
            clone.awoken = clone.started = false;
            return clone;
        }
    }

    public sealed class Coroutine
    {
        internal readonly MonoBehaviour owner;
        readonly IEnumerator routine;
        internal bool done;
        object wait;
        int frame;
        float until;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        // A coroutine goes on in a later frame: after null, once its seconds have passed, or once the
        // coroutine it waits for has ended.
        internal bool Ready
        {
            get
            {
                var other = wait as Coroutine;
                return Time.frameCount > frame && (wait is WaitForSeconds ? Time.time >= until : other == null || other.done);
            }
        }

        internal void Advance()
        {
            if (!routine.MoveNext())
            {
                done = true;
                return;
            }
            wait = routine.Current;
            frame = Time.frameCount;
            var seconds = wait as WaitForSeconds;
            if (seconds != null)
            {
                until = Time.time + seconds.seconds;
            }
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        internal readonly Type type;

        public RequireComponent(Type type)
        {
            this.type = type;
        }
    }
}
