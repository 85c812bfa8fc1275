// Stand-in for the Unity engine: objects, components and behaviours. A destroyed object counts as
// null and as false, as in Unity.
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

        public static implicit operator bool(Object exists)
        {
            return !ReferenceEquals(exists, null) && !exists.destroyed;
        }

        public static bool operator ==(Object x, Object y)
        {
            return ReferenceEquals(x, y) || (!x && !y);
        }

        public static bool operator !=(Object x, Object y)
        {
            return !(x == y);
        }

        public override bool Equals(object other)
        {
            // Equals is plain reference equality here, so a destroyed object does not equal null
            // through Equals, although == says it does. Unity's Equals treats it as null.
            return base.Equals(other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public static Object Instantiate(Object original)
        {
            // Only a GameObject can be cloned here. A component passed in fails the cast with
            // InvalidCastException, while Unity clones the component's whole object and returns
            // the copied component.
            return Engine.Copy((GameObject)original, null, null);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Engine.Copy((GameObject)original, position, rotation);
        }

        // Takes effect at the end of the frame.
        public static void Destroy(Object obj)
        {
            Engine.removals.Add(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            go.kept = true;
        }

        public static Object FindObjectOfType(Type type)
        {
            return Engine.Components<Component>().FirstOrDefault(type.IsInstanceOfType);
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        // A prefab template from Resources.Load: outside the scene, and no messages run on it.
        internal readonly bool inert = Engine.buildingTemplate;
        internal Action<GameObject> prefab;
        internal bool kept;

        public int layer;

        public Transform transform { get; private set; }

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            if (!inert)
            {
                Engine.objects.Add(this);
            }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            if (!inert && component is MonoBehaviour behaviour)
            {
                Engine.Awaken(behaviour);
            }
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            return (T)components.FirstOrDefault(component => component is T);
        }

        public static GameObject Find(string name)
        {
            // Names are compared whole, so a path such as "A/B" matches only an object named
            // exactly that. Unity's Find follows such a path down the hierarchy.
            return Engine.objects.FirstOrDefault(go => go.name == name);
        }
    }

    public class Component : Object
    {
        GameObject owner;

        // A destroyed component throws when its object is asked for, as in Unity.
        public GameObject gameObject
        {
            get
            {
                if (destroyed)
                {
                    throw new InvalidOperationException("The " + GetType().Name + " has been destroyed but is still accessed");
                }
                return owner;
            }
            internal set { owner = value; }
        }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public Collider collider
        {
            get { return GetComponent<Collider>(); }
        }

        public Renderer renderer
        {
            get { return GetComponent<Renderer>(); }
        }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        // Runs the routine to its first yield at once, then on from frame to frame.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine(this, routine);
            Engine.coroutines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }
    }

    public sealed class Coroutine
    {
        readonly MonoBehaviour owner;
        readonly IEnumerator routine;
        Coroutine waitingFor;
        float resumeAt;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        internal void Step()
        {
            if (done || Time.time < resumeAt || (waitingFor != null && !waitingFor.done))
            {
                return;
            }
            try
            {
                done = !owner || !routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogError(e);
                done = true;
            }
            if (done)
            {
                return;
            }
            // Half a frame either way keeps the float sums of frame times from costing a frame.
            WaitForSeconds wait = routine.Current as WaitForSeconds;
            waitingFor = routine.Current as Coroutine;
            resumeAt = Time.time + (wait != null ? wait.seconds - Time.deltaTime / 2 : Time.deltaTime / 2);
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

    public sealed class SerializeField : Attribute
    {
    }

    public sealed class ExecuteInEditMode : Attribute
    {
    }
}
