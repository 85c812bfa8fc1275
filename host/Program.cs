// The start: plays the part of the Unity player. Loads a scene, holds keys for a number of frames,
// then prints each live object a line under its parent.
using System;
using System.Linq;
using UnityEngine;

static class Program
{
    static int Main(string[] args)
    {
        if (args.Length % 2 == 0)
        {
            Console.WriteLine("usage: Host <scene> [<keys> <frames>]...  (keys: KeyCode names joined by +, or none)");
            return 2;
        }
        Scenes.Register();
        Engine.Load(args[0]);
        for (int i = 1; i < args.Length; i += 2)
        {
            KeyCode[] keys = args[i] == "none" ? new KeyCode[0] : args[i].Split('+').Select(key => Enum.Parse<KeyCode>(key)).ToArray();
            for (int frame = int.Parse(args[i + 1]); frame > 0; frame--)
            {
                Engine.Frame(keys);
            }
        }
        foreach (GameObject root in Engine.objects.Where(go => go.transform.parent == null).ToList())
        {
            Print(root.transform, "");
        }
        return 0;
    }

    // Name, world position and the behaviours' type names.
    static void Print(Transform t, string indent)
    {
        Vector3 p = t.position;
        string behaviours = string.Join(" ", t.gameObject.components.OfType<MonoBehaviour>().Select(b => b.GetType().Name));
        Console.WriteLine($"{indent}{t.name} ({p.x:F2}, {p.y:F2}, {p.z:F2}) {behaviours}".TrimEnd());
        foreach (Transform child in t.children)
        {
            Print(child, indent + "  ");
        }
    }
}
