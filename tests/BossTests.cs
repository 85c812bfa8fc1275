/*
 * Drives the boss, its cubes, player defeat and the Photon views through the engine stubs,
 * counting time in frames of 1/60 s. Boss() gives a boss made through PhotonNetwork in a room with
 * no scene, while other tests start MainGameScene or a whole match through Play.Match. Copies made
 * with Object.Instantiate rather than PhotonNetwork.Instantiate behave as objects this client does
 * not own, and the checks on them show what runs only for the owner or the master. Pairs of
 * Play.Frames calls a few frames apart bracket the frame on which a timed change happens.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class BossTests
{
    // A boss in a room of this client's own, outside the match.
    static BossControl Boss()
    {
        // No scene is loaded, so the BackgroundDummy animator that the boss shakes is made by hand
        // before joining. The boss spawns at the origin, so the direction from it to a point
        // equals the heading of the point itself.
        Play.Start(null);
        new GameObject("BackgroundDummy").AddComponent<Animator>();
        Play.Room();
        return PhotonNetwork.Instantiate("Prefab/Boss/Boss", Vector3.zero, Quaternion.identity, 0).GetComponent<BossControl>();
    }

    [Fact]
    public void BossPullsFiresFourCubesShakesThenDrifts()
    {
        // Counted from Play.Start, the checks fall at frames 5, 163, 169, 225, 229, 345 and 349.
        // The cubes appear between 163 and 169, the pull gives way to moving between 225 and 229,
        // and moving lasts 116 to 124 frames, about two seconds.
        Play.Start("MainGameScene");
        Play.Frames(4);
        BossControl boss = Play.Find<BossControl>();
        Play.Frames(1);
        Assert.Equal(BossControl.MODE.MODE_Move_Action_Suck, boss.mode);
        Vector3[] points = (Vector3[])Play.Get(boss, "suckTra");
        float facing = Play.Heading(boss.transform.forward);
        // The boss must face one of the pull points to within a tenth of a degree, measured from
        // its own position.
        Assert.Contains(points, p => Math.Abs(Play.Turn(Play.Heading(p - boss.transform.position), facing)) < 0.1f);

        Play.Frames(158);
        Assert.Empty(Play.All<BossBullette>());
        Play.Frames(6);
        float[] ways = Play.All<BossBullette>().Select(c => Play.Turn(facing, Play.Heading(c.transform.forward))).ToArray();
        // A half turn can come out near -180 or 179.9 through float rounding, so any angle past
        // 179 in size is counted as 180 before rounding.
        Assert.Equal(new float[] { 0, 90, 180, -90 }, ways.Select(a => (float)Math.Round(Math.Abs(a) > 179 ? 180 : a)));
        Assert.Equal("ShakeBackGround", GameObject.Find("BackgroundDummy").GetComponent<Animator>().state);
        Assert.Equal(1, boss.GetComponent<AudioSource>().plays);

        Play.Frames(56);
        Assert.Equal(BossControl.MODE.MODE_Move_Action_Suck, boss.mode);
        Play.Frames(4);
        Assert.Equal(BossControl.MODE.MODE_Move, boss.mode);
        Play.Frames(116);
        Assert.Equal(BossControl.MODE.MODE_Move, boss.mode);
        Play.Frames(4);
        Assert.Equal(BossControl.MODE.MODE_Move_Action_Suck, boss.mode);
    }

    [Fact]
    public void OnlyTheOwnersBossFiresTheCubes()
    {
        Boss();
        GameObject copy = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefab/Boss/Boss"));
        Play.Frames(170);
        // The copy was made without PhotonNetwork. Four cubes after 170 frames are therefore the
        // owner's alone, yet the copy still plays its sound once, so the sound runs on every copy.
        Assert.Equal(4, Play.All<BossBullette>().Count);
        Assert.Equal(1, copy.GetComponent<AudioSource>().plays);
    }

    [Fact]
    public void PullFacesEachOfTheEightPoints()
    {
        BossControl boss = Boss();
        Vector3[] points = (Vector3[])Play.Get(boss, "suckTra");
        HashSet<int> faced = new HashSet<int>();
        for (int i = 0; i < 300; i++)
        {
            Engine.Send(boss, "Action_Suck");
            float facing = Play.Heading(boss.transform.forward);
            // FindIndex gives -1 when the boss faces no point, and the set must equal 0 to 7
            // exactly. So every pull has to face a point, and all eight have to appear within the
            // 300 calls.
            faced.Add(Array.FindIndex(points, p => Math.Abs(Play.Turn(Play.Heading(p), facing)) < 0.1f));
        }
        Assert.Equal(Enumerable.Range(0, 8), faced.OrderBy(i => i));
    }

    [Fact]
    public void DestroyedUndefeatedBossComesBackWithItsHp()
    {
        BossControl boss = Boss();
        Play.Frames(1);
        boss.bossHp = 42;
        PhotonNetwork.Destroy(boss.gameObject);
        Play.Frames(1);
        // Exactly one boss must remain a frame later: a new object that carries the destroyed
        // one's 42 hp.
        BossControl next = Assert.Single(Play.All<BossControl>());
        Assert.NotSame(boss, next);
        Assert.Equal(42, next.bossHp);
    }

    [Fact]
    public void DefeatedBossEndsTheMatchBackAtTheTitle()
    {
        Play.Match(60);
        Room room = PhotonNetwork.room;
        BossControl boss = Play.Find<BossControl>();
        IBulletFactory bullets = new SampleBullet.Factory(0);
        // Each frame fires one bullet at the boss's position, and a hit takes 2 hp elsewhere in
        // these tests. The loop stops once hp reaches 0, and the hp must land on exactly 0, not
        // below.
        for (int i = 0; i < 60 && boss.bossHp > 0; i++)
        {
            bullets.Create(null, boss.transform.position, Quaternion.identity);
            Play.Frames(1);
        }
        Assert.Equal(0, boss.bossHp);
        // Counted from the frame hp reached 0: by frame 2 the boss and every PhotonView are gone
        // and the room is closed and hidden. The title loads between frames 177 and 187 and keeps
        // the same room. The client disconnects between frames 357 and 372, leaving no room and no
        // boss.
        Play.Frames(2);
        Assert.False(boss);
        Assert.Empty(Play.All<PhotonView>());
        Assert.False(room.open);
        Assert.False(room.visible);
        Play.Frames(175);
        Assert.DoesNotContain("Loaded level title", Play.Log);
        Play.Frames(10);
        Assert.Contains("Loaded level title", Play.Log);
        Assert.NotNull(Play.Find<TitleScript>());
        Assert.Same(room, PhotonNetwork.room);
        Play.Frames(170);
        Assert.True(PhotonNetwork.connected);
        Play.Frames(15);
        Assert.Null(PhotonNetwork.room);
        Assert.False(PhotonNetwork.connected);
        Assert.Empty(Play.All<BossControl>());
    }

    [Fact]
    public void CubeFliesAndIsGoneOnTheStage()
    {
        Boss();
        GameObject cube = PhotonNetwork.Instantiate("Prefab/Boss/Cube", new Vector3(0, 0, 20), Quaternion.identity, 0);
        Play.Frames(60);
        // The cube faces +z from z = 20, so reaching 24 after 60 frames means 4 units a second.
        Assert.Equal(24, cube.transform.position.z, 3);
        // The layer 13 stage appears after the cube has flown. The cube is still there two frames
        // later and gone within two more.
        GameObject stage = new GameObject("Stage") { layer = 13 };
        stage.AddComponent<Collider>();
        stage.transform.position = new Vector3(0, 0, 25);
        Play.Frames(2);
        Assert.True(cube);
        Play.Frames(2);
        Assert.False(cube);
    }

    [Fact]
    public void ShotsAndCubesAreGoneBeyondFiftyOnEachSide()
    {
        Boss();
        List<GameObject> outward = new List<GameObject>();
        for (int side = 0; side < 4; side++)
        {
            // Sides 0 to 3 turn the spawn point and facing by 90 degrees each, so every shot and
            // cube starts just inside 50 units from the centre, heading outward.
            Quaternion way = Quaternion.Euler(0, 90 * side, 0);
            Vector3 edge = way * new Vector3(0, 0, 49.9f);
            outward.Add(PhotonNetwork.Instantiate("Prefab/Bullet", edge, way, 0));
            outward.Add(PhotonNetwork.Instantiate("Prefab/Boss/Cube", way * new Vector3(0, 0, 49.98f), way, 0));
        }
        // One frame moves a shot 0.2 units (2 in 10 frames in MatchTests) and a cube about 0.067,
        // taking 49.9 to 50.1 and 49.98 to about 50.05. The inward cube starts at the same 49.98
        // but ends near 49.91, so it stays: removal depends on where an object ends up.
        GameObject inward = PhotonNetwork.Instantiate("Prefab/Boss/Cube", new Vector3(49.98f, 0, 0), Quaternion.Euler(0, -90, 0), 0);
        Play.Frames(1);
        Assert.All(outward, go => Assert.False(go));
        Assert.True(inward);
    }

    [Fact]
    public void DefeatedPlayerShrinksThenANewOneIsDrawn()
    {
        GameObject player = Play.Match(60);
        Play.Frames(2);
        PhotonNetwork.Instantiate("Prefab/Boss/Cube", player.transform.position, Quaternion.identity, 0);
        Play.Frames(1);
        Assert.Contains("Player defeated!", Play.Log);
        Assert.False(player.GetComponent<Collider>().enabled);
        // Counted from the defeat frame: the model's z scale is near 0 by frame 62. The player
        // still exists at frame 352 and is gone by frame 367, replaced by a new Player_1 with its
        // collider on.
        Play.Frames(62);
        Assert.InRange(player.transform.localScale.z, -0.02f, 0.02f);
        Play.Frames(290);
        Assert.True(player);
        Play.Frames(15);
        Assert.False(player);
        GameObject next = GameObject.Find("Player_1");
        Assert.NotNull(next.GetComponent<Player>());
        Assert.True(next.GetComponent<Collider>().enabled);
    }

    [Theory]
    [InlineData(8, true)]
    [InlineData(10, true)]
    [InlineData(12, true)]
    [InlineData(0, false)]
    [InlineData(9, false)]
    [InlineData(11, false)]
    [InlineData(13, false)]
    public void OnlyEnemyLayersDefeatAPlayer(int layer, bool defeats)
    {
        Play.Start("MainGameScene");
        GameObject player = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefab/Player"));
        GameObject other = new GameObject("Other") { layer = layer };
        // OnTriggerEnter is called directly, so only Defeatable's layer check is tested, not how
        // contacts are found.
        player.GetComponent<Defeatable>().OnTriggerEnter(other.AddComponent<Collider>());
        Assert.Equal(defeats, Play.Log.Contains("Player defeated!"));
        Assert.Equal(!defeats, player.GetComponent<Collider>().enabled);
    }

    [Fact]
    public void OwnerWritesTheViewsAndARemoteCopyTakesThem()
    {
        GameObject player = Play.Match(60);
        Play.Frames(1);
        // A stream made with true is written to. Its data holds a rotation whose yaw matches
        // localRotation's, then the destroy flag.
        PhotonStream written = new PhotonStream(true, null);
        Engine.SendToObject(player, "OnPhotonSerializeView", written, new PhotonMessageInfo());
        Assert.Equal(player.transform.localRotation.eulerAngles.y, ((Quaternion)written.data[0]).eulerAngles.y);
        Assert.Equal(false, written.data[1]);
        player.GetComponent<PhotonPlayerView>().SetDestroy();
        written = new PhotonStream(true, null);
        Engine.SendToObject(player, "OnPhotonSerializeView", written, new PhotonMessageInfo());
        Assert.Equal(true, written.data[1]);

        GameObject copy = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefab/Player"));
        Play.Frames(1);
        // A stream made with false is read from. The copy, not this client's, takes yaw 123 and
        // the flag from it, and the rotation shows a frame later.
        PhotonStream received = new PhotonStream(false, new object[] { Quaternion.Euler(0, 123, 0), true });
        Engine.SendToObject(copy, "OnPhotonSerializeView", received, new PhotonMessageInfo());
        Play.Frames(1);
        Assert.Equal(123, copy.transform.localRotation.eulerAngles.y, 3);
        Assert.Equal(true, Play.Get(copy.GetComponent<PhotonPlayerView>(), "m_isDestroy"));

        PhotonBossView boss = Play.Find<PhotonBossView>();
        written = new PhotonStream(true, null);
        Engine.SendToObject(boss.gameObject, "OnPhotonSerializeView", written, new PhotonMessageInfo());
        // The boss view writes only its destroy flag.
        Assert.Equal(new object[] { false }, written.data);
    }

    [Fact]
    public void BossDefeatIsTheMastersAndEndsOnlyOnceSent()
    {
        PhotonBossView master = Boss().GetComponent<PhotonBossView>();
        Play.Frames(1);
        // On the master, SetDestroy shows through GetDestroy only a frame later.
        master.SetDestroy();
        Assert.False(master.GetDestroy());
        Play.Frames(1);
        Assert.True(master.GetDestroy());

        PhotonNetwork.LeaveRoom();
        // After leaving the room, a plain copy is not the master's. SetDestroy is ignored and
        // nothing is written, and only a received true sets the flag, at once.
        PhotonBossView remote = ((GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefab/Boss/Boss"))).GetComponent<PhotonBossView>();
        remote.SetDestroy();
        Assert.False(remote.GetDestroy());
        PhotonStream written = new PhotonStream(true, null);
        Engine.SendToObject(remote.gameObject, "OnPhotonSerializeView", written, new PhotonMessageInfo());
        Assert.Empty(written.data);
        Engine.SendToObject(remote.gameObject, "OnPhotonSerializeView", new PhotonStream(false, new object[] { true }), new PhotonMessageInfo());
        Assert.True(remote.GetDestroy());
    }
}
