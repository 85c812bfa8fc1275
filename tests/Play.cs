using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

// The engine state is static.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// Runs the game as the host does: its scenes and prefabs, one frame at a time.
static class Play
{
    static StringWriter output = new StringWriter();

    static Play()
    {
        Scenes.Register();
    }

    // A fresh start: nothing left of an earlier test, no room, no connection, no callback due.
    public static void Start(string scene)
    {
        PhotonNetwork.Disconnect();
        foreach (GameObject go in Engine.objects.ToList())
        {
            UnityEngine.Object.Destroy(go);
        }
        Engine.Remove();
        Engine.levelToLoad = null;
        Frames(1);
        Console.SetOut(output = new StringWriter());
        if (scene != null)
        {
            Engine.Load(scene);
        }
    }

    // What the game printed since the start.
    public static string Log
    {
        get { return output.ToString(); }
    }

    public static void Frames(int count, params KeyCode[] keys)
    {
        for (int i = 0; i < count; i++)
        {
            Engine.Frame(keys);
        }
    }

    public static List<T> All<T>()
    {
        return Engine.Components<T>().ToList();
    }

    public static T Find<T>()
    {
        return Engine.Components<T>().FirstOrDefault();
    }

    // The match, with the lottery drawing this number, run until the drawn player has joined.
    public static GameObject Match(int draw)
    {
        Start("MainGameScene");
        Set(Get(Find<MainGameScene>(), "lotter"), "random", new Drawn(draw));
        Frames(5);
        return GameObject.Find("Player_1");
    }

    // A room of this client's own, made by the calls that the scenes make.
    public static void Room()
    {
        PhotonNetwork.ConnectUsingSettings("test");
        PhotonNetwork.CreateRoom(null, new RoomOptions() { maxPlayers = 2 }, null);
    }

    public static object Get(object target, string field)
    {
        return target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
    }

    public static void Set(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }

    // The heading of a point or a turn about the y axis, in degrees from +z.
    public static float Heading(Vector3 way)
    {
        return (float)(Math.Atan2(way.x, way.z) * 180 / Math.PI);
    }

    // The difference of two headings, in (-180, 180].
    public static float Turn(float from, float to)
    {
        float turn = (to - from) % 360;
        return turn > 180 ? turn - 360 : turn <= -180 ? turn + 360 : turn;
    }

    public static float Distance(Vector3 a, Vector3 b)
    {
        return (a - b).magnitude;
    }

    // A lottery that always draws one number.
    public class Drawn : System.Random
    {
        readonly int value;

        public Drawn(int value)
        {
            this.value = value;
        }

        public override int Next(int minValue, int maxValue)
        {
            return value;
        }
    }
}
