// Stand-in for the Unity engine: time, input, randomness, the log, resources, level loads, the
// collision layers and the immediate-mode GUI, which draws nothing here.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        // One fixed frame of 1/60 s.
        public static float deltaTime
        {
            get { return 1f / 60; }
        }

        public static float time
        {
            get { return Engine.frameCount / 60f; }
        }
    }

    public enum KeyCode
    {
        Space,
        LeftArrow,
        RightArrow,
        Z,
        X,
    }

    public static class Input
    {
        // The keys that the host holds for this frame.
        public static bool GetKey(KeyCode key)
        {
            return Engine.keys.Contains(key);
        }

        // A key held that was not held the frame before.
        public static bool anyKeyDown
        {
            get { return Engine.keys.Any(key => !Engine.lastKeys.Contains(key)); }
        }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        // Excludes max.
        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }

        // Includes max.
        public static float Range(float min, float max)
        {
            return min + (max - min) * (float)(random.Next(0x1000001) / (double)0x1000000);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine("Warning: " + message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }
    }

    public static class Resources
    {
        static readonly Dictionary<string, GameObject> templates = new Dictionary<string, GameObject>();

        // The prefab that the host registered under path, named after its last segment; null when
        // there is none.
        public static Object Load(string path)
        {
            Action<GameObject> build;
            if (!templates.ContainsKey(path) && Engine.prefabs.TryGetValue(path, out build))
            {
                Engine.buildingTemplate = true;
                GameObject template = new GameObject(path.Substring(path.LastIndexOf('/') + 1)) { prefab = build };
                build(template);
                Engine.buildingTemplate = false;
                templates[path] = template;
            }
            return templates.GetValueOrDefault(path);
        }
    }

    public static class Application
    {
        // Loads at the end of the frame.
        public static void LoadLevel(string name)
        {
            Engine.levelToLoad = name;
        }
    }

    public static class Physics
    {
        public static void IgnoreLayerCollision(int layer1, int layer2)
        {
            Engine.ignoredLayers.Add((Math.Min(layer1, layer2), Math.Max(layer1, layer2)));
        }
    }

    public static class GUI
    {
        public static Color color = new Color(1, 1, 1, 1);

        // Nothing is drawn: there is no screen.
        public static void DrawTexture(Rect position, Texture image)
        {
        }
    }

    public static class Screen
    {
        public static int width = 960;
        public static int height = 600;
    }
}
