/*
 * Drives the game's screens and helper classes through Play and checks their effects. Each test
 * starts from a cleared engine and steps whole frames, sometimes with keys held. It then checks
 * object counts, transforms, GUI alpha and the printed log. Frame counts assume 60 updates a
 * second, which the stopwatch test shows with 30 updates making half a second. Timing checks
 * bracket each event between a frame just before it and one just after it, so a shift of a few
 * frames in a screen's timing fails them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class ScreenTests
{
    [Fact]
    public void TitleAddsWalkersEveryFourSecondsThenFadesIntoTheIntro()
    {
        Play.Start("title");
        Play.Frames(1);
        // After one frame the title has its first walker, and 235 frames in there is still only
        // one; by 250 there are two, so the next one comes at about 240 frames, which is four
        // seconds.
        Assert.Single(Play.All<TitleWalk>());
        Play.Frames(234);
        Assert.Single(Play.All<TitleWalk>());
        Play.Frames(15);
        List<TitleWalk> walkers = Play.All<TitleWalk>();
        Assert.Equal(2, walkers.Count);
        Dictionary<TitleWalk, float> degrees = walkers.ToDictionary(w => w, w => w.degree);
        Play.Frames(10);
        foreach (TitleWalk walker in walkers)
        {
            // Over ten frames each walker's degree moves by one in the direction it faces, 0.1 a
            // frame, while it stays on a circle of radius 4.6 and is mirrored in x when it faces
            // left.
            Assert.Equal(walker.isRight ? 1 : -1, walker.degree - degrees[walker], 3);
            Assert.Equal(4.6f, walker.transform.position.magnitude, 3);
            Assert.Equal(0.5f, walker.transform.localScale.y);
            Assert.Equal(walker.isRight ? 0.5f : -0.5f, walker.transform.localScale.x);
        }

        // One frame with Space plays the title sound once and starts the fade; 89 frames on the
        // screen is nearly dark but the intro has not loaded, and within 3 more frames it has.
        Play.Frames(1, KeyCode.Space);
        Assert.Equal(1, Play.Find<TitleScript>().GetComponent<AudioSource>().plays);
        Play.Frames(88, KeyCode.Space);
        Assert.True(GUI.color.a > 0.9f);
        Assert.DoesNotContain("Loaded level Intro", Play.Log);
        Play.Frames(3);
        Assert.Contains("Loaded level Intro", Play.Log);
        Assert.NotNull(Play.Find<IntroScript>());
        // The intro then fades in and is clear 92 frames later.
        Play.Frames(92);
        Assert.Equal(0, GUI.color.a);
    }

    [Fact]
    public void IntroAddsACharacterEverySecondThenFadesIntoTheMatch()
    {
        Play.Start("Intro");
        Play.Frames(1);
        Assert.Single(Play.All<TitleWalk>());
        Play.Frames(125);
        // Characters come once a second: one after the first frame and three after 126 frames,
        // about frames 0, 60 and 120.
        Assert.Equal(3, Play.All<TitleWalk>().Count);
        Assert.All(Play.All<TitleWalk>(), walker => Assert.Equal(0.5f, walker.transform.localScale.y));

        // Z also starts the change; the match loads between 119 and 121 frames after this press.
        Play.Frames(1, KeyCode.Z);
        Assert.Equal(1, Play.Find<IntroScript>().GetComponent<AudioSource>().plays);
        Play.Frames(118);
        Assert.DoesNotContain("Loaded level MainGameScene", Play.Log);
        Play.Frames(3);
        Assert.Contains("Loaded level MainGameScene", Play.Log);
        Assert.NotNull(Play.Find<MainGameScene>());
        Play.Frames(122);
        Assert.Equal(0, GUI.color.a);
    }

    [Fact]
    public void FieldBoxIsACubeMeshOnItsFilter()
    {
        Play.Start("MainGameScene");
        CreateMeshBoxScript box = Play.Find<CreateMeshBoxScript>();
        Mesh mesh = box.GetComponent<MeshFilter>().mesh;
        // 24 corners and 24 uvs are four for each of six faces, and 36 indices are two triangles
        // per face.
        Assert.Equal(24, mesh.vertices.Length);
        Assert.Equal(36, mesh.triangles.Length);
        Assert.Equal(24, mesh.uv.Length);
        Assert.All(mesh.colors, c => Assert.Equal(new Color(1, 1, 1, 1), c));
        Assert.Equal(-0.5f, mesh.vertices.Min(v => v.y));
        // Each triangle lies in its face: its normal points out of the cube through every corner.
        for (int i = 0; i < 36; i++)
        {
            Vector3 corner = mesh.vertices[mesh.triangles[i]];
            Vector3 normal = mesh.normals[mesh.triangles[i]];
            Assert.Equal(0.5f, corner.x * normal.x + corner.y * normal.y + corner.z * normal.z);
        }

        // With pivotUnder set, OnEnable rebuilds the mesh so the cube stands on y 0 and reaches 1
        // instead of being centred.
        box.pivotUnder = true;
        box.OnEnable();
        mesh = box.GetComponent<MeshFilter>().mesh;
        Assert.Equal(0, mesh.vertices.Min(v => v.y));
        Assert.Equal(1, mesh.vertices.Max(v => v.y));
    }

    [Fact]
    public void MaterialSwitchPutsThatMaterialOnTheRenderer()
    {
        // A null scene clears the engine without loading anything, so the objects here are built
        // by hand.
        Play.Start(null);
        GameObject go = new GameObject("Switch");
        Renderer renderer = go.AddComponent<Renderer>();
        SwitchMaterial materials = go.AddComponent<SwitchMaterial>();
        materials.material520 = new Material();
        materials.material540 = new Material();
        materials.material560 = new Material();
        materials.SwitchTo540();
        Assert.Same(materials.material540, renderer.material);
        materials.SwitchTo560();
        Assert.Same(materials.material560, renderer.material);
        materials.SwitchTo520();
        Assert.Same(materials.material520, renderer.material);
    }

    // A caller's own process: done after its given number of updates.
    class Step : IProcess
    {
        readonly List<string> calls;
        readonly string name;
        int updates;

        public Step(List<string> calls, string name, int updates)
        {
            this.calls = calls;
            this.name = name;
            this.updates = updates;
        }

        public void Initialize()
        {
            calls.Add(name + " init");
        }

        public bool Update()
        {
            calls.Add(name + " update");
            // The count drops before the test, so a step made with n updates reports done on its
            // nth call.
            return --updates == 0;
        }
    }

    [Fact]
    public void ProcessQueueRunsEachInTurnInitialisedOnce()
    {
        List<string> calls = new List<string>();
        RootProcess root = new RootProcess();
        Assert.True(root.IsEnd());
        root.AddProcess(new Process(new Step(calls, "a", 2)));
        root.AddProcess(new Process(new Step(calls, "b", 1)));
        Assert.False(root.IsEnd());
        // Only the front process runs: two calls finish a, the third initialises and finishes b,
        // and a call on the empty queue adds nothing.
        root.Execute();
        root.Execute();
        Assert.False(root.IsEnd());
        root.Execute();
        Assert.True(root.IsEnd());
        root.Execute();
        Assert.Equal(new[] { "a init", "a update", "a update", "b init", "b update" }, calls);
    }

    [Fact]
    public void StopWatchCountsFrameTimeAndResets()
    {
        Play.Start(null);
        StopWatch watch = StopWatch.Create();
        Assert.Equal(0, watch.ElapsedTime);
        // Made with no scene loaded, the watch still reads zero but the game prints an error line.
        Assert.Contains("Error: ", Play.Log);
        for (int i = 0; i < 30; i++)
        {
            watch.Update();
        }
        // Each Update adds one frame of 1/60 s, so 30 updates make 0.5 s.
        Assert.Equal(0.5, watch.ElapsedTime, 4);
        watch.Reset();
        Assert.Equal(0, watch.ElapsedTime);
        watch.Update();
        Assert.Equal(1 / 60.0, watch.ElapsedTime, 4);
    }

    [Fact]
    public void SingletonKeepsItsFirstInstance()
    {
        Play.Start(null);
        // The second Create still returns an object; a frame later that object lives on without
        // its PlayerManager, and Instance stays the first.
        GameObject first = PlayerManager.Create();
        GameObject second = PlayerManager.Create();
        Assert.Same(first.GetComponent<PlayerManager>(), PlayerManager.Instance);
        Play.Frames(1);
        Assert.Null(second.GetComponent<PlayerManager>());
        Assert.True(second);
        Assert.Same(first.GetComponent<PlayerManager>(), PlayerManager.Instance);
    }

    [Fact]
    public void FadeCallsBackWhenDarkThenWhenClear()
    {
        Play.Start("title");
        List<string> calls = new List<string>();
        FadeCamera.Instance.FadeOut(1, () =>
        {
            calls.Add("out");
            FadeCamera.Instance.FadeIn(0.5f, () => calls.Add("in"));
        });
        // A one-second fade out is half dark after 30 frames and calls back between frames 59 and
        // 61; the half-second fade in started from that callback is clear and calls back within 31
        // more frames.
        Play.Frames(30);
        Assert.Equal(0.5f, GUI.color.a, 1);
        Play.Frames(29);
        Assert.Empty(calls);
        Play.Frames(2);
        Assert.Equal(new[] { "out" }, calls);
        Assert.True(GUI.color.a > 0.9f);
        Play.Frames(31);
        Assert.Equal(new[] { "out", "in" }, calls);
        Assert.Equal(0, GUI.color.a);
    }
}
