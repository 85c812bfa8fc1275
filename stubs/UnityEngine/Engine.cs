// Stand-in for the Unity engine: the player's loop. It holds the one scene, builds the scenes and
// prefabs that the host registers, sends the MonoBehaviour messages and runs one fixed frame of
// 1/60 s at a time: pending Starts, Updates, coroutines, physics, OnGUI, then the removals and a
// pending level load.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly Dictionary<string, Action<GameObject>> prefabs = new Dictionary<string, Action<GameObject>>();

        // Every live object in the scene, children included, in the order they were made.
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Object> removals = new List<Object>();
        internal static readonly HashSet<(int, int)> ignoredLayers = new HashSet<(int, int)>();
        internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static HashSet<KeyCode> lastKeys = new HashSet<KeyCode>();
        internal static int frameCount;
        internal static string levelToLoad;
        internal static bool buildingTemplate;

        // Runs before the Updates: the network stand-in's callbacks and serialisation.
        internal static Action networkUpdate;

        static readonly List<MonoBehaviour> waking = new List<MonoBehaviour>();
        static readonly List<MonoBehaviour> starting = new List<MonoBehaviour>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static int building;

        internal static IEnumerable<T> Components<T>()
        {
            return objects.SelectMany(go => go.components).OfType<T>();
        }

        // Calls the method of that name, public or not, base classes included; an exception is
        // printed and the frame goes on.
        internal static object Send(Component target, string message, params object[] args)
        {
            Type type = target.GetType();
            MethodInfo method;
            if (!messages.TryGetValue((type, message), out method))
            {
                for (Type t = type; method == null && t != null; t = t.BaseType)
                {
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == message);
                }
                messages[(type, message)] = method;
            }
            if (method == null)
            {
                return null;
            }
            try
            {
                return method.Invoke(target, args.Take(method.GetParameters().Length).ToArray());
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
                return null;
            }
        }

        internal static void SendToObject(GameObject go, string message, params object[] args)
        {
            foreach (MonoBehaviour behaviour in go.components.OfType<MonoBehaviour>().ToList())
            {
                Send(behaviour, message, args);
            }
        }

        // Awake and OnEnable run at once, or after the whole build while a scene or a copy of a
        // prefab is being built.
        internal static void Awaken(MonoBehaviour behaviour)
        {
            starting.Add(behaviour);
            if (building > 0)
            {
                waking.Add(behaviour);
                return;
            }
            Wake(behaviour);
        }

        static void Wake(MonoBehaviour behaviour)
        {
            Send(behaviour, "Awake");
            Send(behaviour, "OnEnable");
        }

        static void Build(Action build)
        {
            building++;
            build();
            if (--building > 0)
            {
                return;
            }
            MonoBehaviour[] woken = waking.ToArray();
            waking.Clear();
            foreach (MonoBehaviour behaviour in woken.Where(b => b))
            {
                Wake(behaviour);
            }
        }

        internal static GameObject Copy(GameObject template, Vector3? position, Quaternion? rotation)
        {
            GameObject copy = null;
            Build(() =>
            {
                copy = new GameObject(template.name + "(Clone)");
                template.prefab(copy);
                copy.transform.localPosition = position ?? copy.transform.localPosition;
                copy.transform.localRotation = rotation ?? copy.transform.localRotation;
            });
            return copy;
        }

        // Removes every object not kept by DontDestroyOnLoad, then builds the scene.
        internal static void Load(string name)
        {
            Action build;
            if (!scenes.TryGetValue(name, out build))
            {
                Debug.LogError("Level '" + name + "' is not registered");
                return;
            }
            foreach (GameObject go in objects.Where(go => go.transform.parent == null && !go.kept).ToList())
            {
                Object.Destroy(go);
            }
            Remove();
            Console.WriteLine("Loaded level " + name);
            Build(build);
        }

        internal static void Frame(params KeyCode[] held)
        {
            frameCount++;
            lastKeys = keys;
            keys = new HashSet<KeyCode>(held);

            while (starting.Count > 0)
            {
                MonoBehaviour[] due = starting.ToArray();
                starting.Clear();
                foreach (MonoBehaviour behaviour in due.Where(b => b))
                {
                    behaviour.started = true;
                    IEnumerator routine = Send(behaviour, "Start") as IEnumerator;
                    if (routine != null)
                    {
                        behaviour.StartCoroutine(routine);
                    }
                }
            }
            networkUpdate?.Invoke();
            Broadcast("Update");
            foreach (Coroutine coroutine in coroutines.ToList())
            {
                coroutine.Step();
            }
            coroutines.RemoveAll(coroutine => coroutine.done);
            // Physics runs here, together with its OnCollisionEnter and OnTriggerEnter messages,
            // after Update and the coroutines. Unity runs physics and these messages in its fixed
            // step before Update.
            Simulate();
            Broadcast("OnGUI");
            Remove();
            if (levelToLoad != null)
            {
                string name = levelToLoad;
                levelToLoad = null;
                Load(name);
            }
        }

        static void Broadcast(string message)
        {
            foreach (MonoBehaviour behaviour in Components<MonoBehaviour>().ToList())
            {
                if (behaviour && behaviour.started && behaviour.enabled)
                {
                    Send(behaviour, message);
                }
            }
        }

        // Moves the bodies, then tells each pair of colliders that begins to overlap.
        static void Simulate()
        {
            foreach (Rigidbody body in Components<Rigidbody>())
            {
                // Bodies move only by their velocity in this stub. Unity would also pull them down
                // by gravity unless useGravity is off.
                body.transform.position += body.velocity * Time.deltaTime;
                body.velocity = body.velocity * Math.Max(0, 1 - body.drag * Time.deltaTime);
            }
            List<Collider> colliders = Components<Collider>().Where(c => c.enabled).ToList();
            HashSet<(Collider, Collider)> overlaps = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    int low = Math.Min(a.gameObject.layer, b.gameObject.layer);
                    int high = Math.Max(a.gameObject.layer, b.gameObject.layer);
                    if (ignoredLayers.Contains((low, high)) || (a.transform.position - b.transform.position).magnitude > a.radius + b.radius)
                    {
                        continue;
                    }
                    overlaps.Add((a, b));
                    if (touching.Contains((a, b)) || !a.enabled || !b.enabled)
                    {
                        continue;
                    }
                    // In this stub any two enabled colliders report a touch, with or without a
                    // Rigidbody, and only on entering. Unity needs a Rigidbody on at least one
                    // side and also sends Stay and Exit messages.
                    if (a.isTrigger || b.isTrigger)
                    {
                        SendToObject(a.gameObject, "OnTriggerEnter", b);
                        SendToObject(b.gameObject, "OnTriggerEnter", a);
                    }
                    else
                    {
                        SendToObject(a.gameObject, "OnCollisionEnter", new Collision(b.gameObject));
                        SendToObject(b.gameObject, "OnCollisionEnter", new Collision(a.gameObject));
                    }
                }
            }
            touching = overlaps;
        }

        // A GameObject goes with its children, a component alone; OnDestroy runs first.
        internal static void Remove()
        {
            while (removals.Count > 0)
            {
                Object target = removals[0];
                removals.RemoveAt(0);
                if (!target || (target as GameObject ?? ((Component)target).gameObject).inert)
                {
                    continue;
                }
                if (target is GameObject go)
                {
                    RemoveObject(go);
                    continue;
                }
                Component component = (Component)target;
                if (component is MonoBehaviour behaviour)
                {
                    Send(behaviour, "OnDestroy");
                }
                component.gameObject.components.Remove(component);
                component.destroyed = true;
            }
        }

        static void RemoveObject(GameObject go)
        {
            foreach (Transform child in go.transform.children.ToList())
            {
                RemoveObject(child.gameObject);
            }
            foreach (MonoBehaviour behaviour in go.components.OfType<MonoBehaviour>().ToList())
            {
                Send(behaviour, "OnDestroy");
            }
            go.destroyed = true;
            go.components.ForEach(component => component.destroyed = true);
            objects.Remove(go);
            if (go.transform.parent != null)
            {
                go.transform.parent.children.Remove(go.transform);
            }
        }
    }
}
