/*
 * Checks the match from joining the room through the three player types, their weapons and
 * movement, down to the controllers used on their own. The lottery tests pin the three player
 * prefabs and the draw bands that pick them. Below, Play.Match with 60, 30 and 10 is followed by
 * checks for the gunner, the shotgunner and the swordsman. Scene tests advance with Play.Frames,
 * holding the given key for those frames. The controller tests call Execute directly, where one
 * call counts as one frame of 1/60 s.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class MatchTests
{
    [Fact]
    public void JoiningCreatesARoomWithTheBossAndTheDrawnPlayer()
    {
        Play.Start("MainGameScene");
        Play.Frames(5);
        Assert.Equal("3.0", PhotonNetwork.room.gameVersion);
        Assert.Equal(20, PhotonNetwork.room.maxPlayers);
        Assert.True(PhotonNetwork.isMasterClient);
        Assert.Equal("Boss(Clone)", Assert.Single(Play.All<BossControl>()).name);
        GameObject player = GameObject.Find("Player_1");
        Assert.Same(PlayerManager.Instance.transform, player.transform.parent);
        // The drawn type is random, so the check accepts either a player with an IPlayer component
        // or a PlayerWithSword.
        Assert.True(player.GetComponent<IPlayer>() != null || player.GetComponent<PlayerWithSword>() != null);
        // IgnoreLayerCollision stores each pair smallest first, so (9, 11) is found whichever
        // order the scene passed the layers in.
        Assert.Contains((9, 11), Engine.ignoredLayers);
    }

    [Fact]
    public void LotteryDrawsOnlyTheThreeTypes()
    {
        LotterPlayerType lotter = new LotterPlayerType();
        HashSet<string> drawn = new HashSet<string>();
        for (int i = 0; i < 500; i++)
        {
            drawn.Add(lotter.Lot());
        }
        // The sorted set must equal the three names, so any other name fails, as does a type never
        // drawn in 500 tries.
        Assert.Equal(new[] { "Prefab/Player", "Prefab/PlayerWithSword", "Prefab/ShotGanMan" }, drawn.OrderBy(n => n));
    }

    [Theory]
    [InlineData(1, "Prefab/PlayerWithSword")]
    [InlineData(25, "Prefab/PlayerWithSword")]
    [InlineData(26, "Prefab/ShotGanMan")]
    [InlineData(40, "Prefab/ShotGanMan")]
    [InlineData(41, "Prefab/Player")]
    [InlineData(99, "Prefab/Player")]
    public void LotteryBoundaries(int draw, string prefab)
    {
        LotterPlayerType lotter = new LotterPlayerType();
        // Play.Drawn replaces the lotter's random field so it yields the given number. Each case
        // sits on a band edge: 1 to 25 gives the swordsman, 26 to 40 the shotgunner and 41 to 99
        // the gunner.
        Play.Set(lotter, "random", new Play.Drawn(draw));
        Assert.Equal(prefab, lotter.Lot());
    }

    [Fact]
    public void GunnerWalksTheCircleFiresAndAims()
    {
        GameObject player = Play.Match(60);
        Assert.NotNull(player.GetComponent<Player>());
        Transform model = player.transform.FindChild("player");
        Animator animator = player.GetComponent<Animator>();
        Play.Frames(10, KeyCode.LeftArrow);
        // Holding left turns the heading round the origin 6 degrees per 10 frames, 0.6 a frame, at
        // radius 5.2. The player faces the centre, so forward times 5.2 lands on the origin.
        float heading = Play.Heading(player.transform.position);
        Play.Frames(10, KeyCode.LeftArrow);
        Assert.Equal(6, Play.Turn(heading, Play.Heading(player.transform.position)), 2);
        Assert.Equal(5.2f, player.transform.position.magnitude, 3);
        Assert.Equal(0, Play.Distance(player.transform.forward * 5.2f, Vector3.zero - player.transform.position), 2);
        Assert.Equal(1, model.localScale.x);
        Assert.Equal("run", animator.trigger);
        Play.Frames(10, KeyCode.RightArrow);
        // The model's x scale mirrors the direction: 1 while moving left, -1 while moving right.
        // Two idle frames switch the animator to sit_down.
        Assert.Equal(-1, model.localScale.x);
        Play.Frames(2);
        Assert.Equal("sit_down", animator.trigger);

        // Five sounds in 60 held frames means about one shot every 12 frames.
        Play.Frames(60, KeyCode.Space);
        Assert.Equal(5, player.GetComponent<AudioSource>().plays);
        Play.Frames(30, KeyCode.X);
        // Thirty frames on X turn the aim 30 degrees at one degree a frame. The newest bullet must
        // fly within a degree of that, and the gun's own yaw must trail the bullet's angle by 10
        // degrees.
        Play.Frames(30, KeyCode.Space);
        SampleBullet bullet = Play.All<SampleBullet>().Last();
        float aim = Play.Turn(Play.Heading(player.transform.forward), Play.Heading(bullet.transform.forward));
        Assert.InRange(aim, 29, 31);
        Assert.Equal(aim - 10, Play.Turn(0, player.GetComponent<Player>().gun.transform.localRotation.eulerAngles.y), 2);
    }

    [Fact]
    public void ShotgunnerFiresFiveBulletsOnceASecond()
    {
        GameObject player = Play.Match(30);
        Assert.NotNull(player.GetComponent<ShotGanMan>());
        // The shotgunner also moves 0.6 degrees a frame; holding right turns the heading negative.
        Play.Frames(10, KeyCode.RightArrow);
        float heading = Play.Heading(player.transform.position);
        Play.Frames(10, KeyCode.RightArrow);
        Assert.Equal(-6, Play.Turn(heading, Play.Heading(player.transform.position)), 2);

        Play.Frames(50, KeyCode.Space);
        Assert.Equal(1, player.GetComponent<AudioSource>().plays);
        float facing = Play.Heading(player.transform.forward);
        float[] spread = Play.All<SampleBullet>().Select(b => Play.Turn(facing, Play.Heading(b.transform.forward))).ToArray();
        // Five bullets are spread 22.5 degrees apart, from -45 to 45 about the facing.
        Assert.Equal(new[] { -45, -22.5f, 0, 22.5f, 45 }, spread.Select(a => (float)Math.Round(a, 1)));
        // Holding on adds no shot by frame 100 and one by frame 120, so the shotgun waits far
        // longer between shots than the gunner.
        Play.Frames(50, KeyCode.Space);
        Assert.Equal(1, player.GetComponent<AudioSource>().plays);
        Play.Frames(20, KeyCode.Space);
        Assert.Equal(2, player.GetComponent<AudioSource>().plays);
    }

    [Fact]
    public void SwordsmanStepsLeftAndSlashesRoundItself()
    {
        GameObject player = Play.Match(10);
        Assert.NotNull(player.GetComponent<PlayerWithSword>());
        Play.Frames(2);
        Assert.Equal(0.6f, Play.Heading(player.transform.position), 3);
        Assert.Contains("PlayerWithSword Photon ID1", Play.Log);
        // Slashing is a child kept 0.6 units from the player. The checks follow its direction from
        // the player as it swings.
        Transform slash = player.transform.FindChild("Slashing");
        Assert.Equal(0.6f, Play.Distance(slash.position, player.transform.position), 3);

        Play.Frames(2, KeyCode.LeftArrow);
        Assert.Equal("run", player.GetComponent<Animator>().trigger);
        Play.Frames(1);
        float way = Play.Heading(slash.position - player.transform.position);
        Play.Frames(5);
        Assert.Equal("sit_down", player.GetComponent<Animator>().trigger);
        // Five frames after the left step the slash has swung -60 degrees. After the right step it
        // reaches the opposite side, 180 degrees, within 15 frames.
        Assert.Equal(-60, Play.Turn(way, Play.Heading(slash.position - player.transform.position)), 1);
        Play.Frames(2, KeyCode.RightArrow);
        Play.Frames(1);
        way = Play.Heading(slash.position - player.transform.position);
        Play.Frames(15);
        Assert.Equal(180, Math.Abs(Play.Turn(way, Play.Heading(slash.position - player.transform.position))), 1);

        // The boss stands where the slash passes, out of the player's reach.
        BossControl boss = Play.Find<BossControl>();
        // (player - slash) is 0.6 long, so scaling it by 1.7/0.6 puts the boss 1.7 units from the
        // player, opposite the slash. A 2 hp loss in 30 frames shows one hit.
        boss.transform.position = player.transform.position + (player.transform.position - slash.position) * (1.7f / 0.6f);
        Play.Frames(30);
        Assert.Equal(98, boss.bossHp);
    }

    [Fact]
    public void BulletFliesHitsTheBossAndIsGoneBeyondTheField()
    {
        Play.Start(null);
        new GameObject("BackgroundDummy").AddComponent<Animator>();
        Play.Room();
        IBulletFactory bullets = new SampleBullet.Factory(0);
        // A bullet turned 90 degrees flies along +x: 2 units in 10 frames, or 12 units a second.
        IBullet bullet = bullets.Create(null, Vector3.zero, Quaternion.Euler(0, 90, 0));
        Play.Frames(10);
        Assert.Equal(2, bullet.transform.position.x, 3);

        BossControl boss = PhotonNetwork.Instantiate("Prefab/Boss/Boss", new Vector3(0, 0, 10), Quaternion.identity, 0).GetComponent<BossControl>();
        // Spawned 1.5 units short of the boss, the bullet hits within 3 frames. The boss loses 2
        // hp, the bullet is removed and the boss is pushed along +z.
        bullet = bullets.Create(null, new Vector3(0, 0, 8.5f), Quaternion.identity);
        Play.Frames(3);
        Assert.Equal(98, boss.bossHp);
        Assert.False(bullet);
        Assert.True(boss.GetComponent<Rigidbody>().velocity.z > 0.1f);

        // Another client's bullet, with another client as master: its copy here hurts the boss,
        // and only its owner removes it.
        PhotonNetwork.room.masterID = 2;
        // The copy starts the same 1.5 units short. The drop to 96 shows its hit counted, while
        // the copy itself stays and nothing containing "refused" is logged.
        GameObject copy = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefab/Bullet"), boss.transform.position - new Vector3(0, 0, 1.5f), Quaternion.identity);
        Play.Frames(3);
        Assert.Equal(96, boss.bossHp);
        Assert.True(copy);
        Assert.DoesNotContain("refused", Play.Log);
    }

    [Fact]
    public void MarkerGoesUnderTheOwnPlayerOnly()
    {
        GameObject player = Play.Match(60);
        GameObject copy = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefab/Player"));
        Play.Frames(1);
        Transform marker = player.transform.FindChild("Marker(Clone)");
        // The marker hangs 1.3 units below the own player; the copy, not this client's, gets none.
        Assert.Equal(0, Play.Distance(player.transform.position - new Vector3(0, 1.3f, 0), marker.position), 4);
        Assert.Null(copy.transform.FindChild("Marker(Clone)"));
    }

    [Fact]
    public void TemplateSceneSpawnsTheBossAndAGunnerUnderItself()
    {
        Play.Start("PhotonNetworkMessagingTemplate");
        Play.Frames(5);
        Assert.Equal("1.0", PhotonNetwork.room.gameVersion);
        Assert.Equal("Boss(Clone)", Assert.Single(Play.All<BossControl>()).name);
        // Here the player is a child of the scene's root object, which is named after the scene.
        Transform player = GameObject.Find("PhotonNetworkMessagingTemplate").transform.FindChild("Player");
        Assert.NotNull(player.GetComponent<Player>());
        Assert.Contains("CreateBoss", Play.Log);
    }

    [Fact]
    public void EnemyManagerKeepsOneEnemyAnID()
    {
        Play.Start(null);
        EnemyManager manager = new GameObject("EnemyManager").AddComponent<EnemyManager>();
        // The manager refuses a second enemy with ID 7 by throwing ArgumentException, while ID 8
        // must go through.
        GameObject enemy = manager.CreateEnemy(new SampleEnemy.Factory(7));
        Assert.Equal("Enemy", enemy.name);
        Assert.Same(manager.transform, enemy.transform.parent);
        Assert.NotNull(enemy.GetComponent<SampleEnemy>());
        Assert.Throws<ArgumentException>(() => manager.CreateEnemy(new SampleEnemy.Factory(7)));
        manager.CreateEnemy(new SampleEnemy.Factory(8));
    }

    [Theory]
    [InlineData(true, 5)]
    [InlineData(false, 1)]
    public void PlayerManagerMakesAPlayerThatFiresOnTheFactorysWait(bool sample, int shots)
    {
        Play.Start(null);
        new GameObject("MainGameScene");
        Play.Room();
        GameObject manager = PlayerManager.Create();
        // Only the factory differs between the cases, so the shot count in 70 held frames (five
        // against one) shows that the factory sets the wait between shots.
        GameObject player = PlayerManager.Instance.CreatePlayer(sample ? PlayerWithBulletFactory.CreateSample() : PlayerWithBulletFactory.CreateShotGun());
        Assert.Same(manager.transform, player.transform.parent);
        Play.Frames(70, KeyCode.Space);
        Assert.Equal(shots, player.GetComponent<AudioSource>().plays);
    }

    [Fact]
    public void BulletControllerWaitsAndNeedsItsKey()
    {
        BulletController controller = new BulletController() { key = BUTTON.A, waitTime = 0.2f };
        InputEvnet held = new InputEvnet() { A = true };
        InputEvnet other = new InputEvnet() { LEFT = true, RIGHT = true, TURN_LEFT = true, TURN_RIGHT = true };
        // No frame runs here, so only the Execute calls count time: 0.2 s at 1/60 s a call is 12
        // calls, and 13 allows for float rounding. Until then, and with any mix of the other
        // buttons, IsEnableToShot stays false.
        int frames = 0;
        do
        {
            controller.Execute();
            frames++;
            Assert.False(controller.IsEnableToShot(ref other));
        } while (!controller.IsEnableToShot(ref held));
        Assert.InRange(frames, 12, 13);
        // Once a shot has been allowed, the held key is refused after the next Execute, so a
        // granted shot starts the wait over.
        controller.Execute();
        Assert.False(controller.IsEnableToShot(ref held));
    }

    [Fact]
    public void AimTurnsADegreeAFrameWithinNinety()
    {
        BulletController controller = new BulletController() { key = BUTTON.A, waitTime = 1 };
        DefaultGun gun = new DefaultGun(controller);
        ShotGun shotGun = new ShotGun(controller);
        InputEvnet right = new InputEvnet() { TURN_RIGHT = true };
        InputEvnet left = new InputEvnet() { TURN_LEFT = true };
        // Each Execute turns the aim one degree toward the held side. After the opening turns the
        // gun is at 1 and the shotgun at -1, and 200 steps either way stop at 90 or -90.
        gun.Execute(null, ref right);
        shotGun.Execute(null, ref left);
        Assert.Equal(1, gun.gunRot);
        Assert.Equal(-1, shotGun.gunRot);
        for (int i = 0; i < 200; i++)
        {
            gun.Execute(null, ref right);
            shotGun.Execute(null, ref right);
        }
        Assert.Equal(90, gun.gunRot);
        Assert.Equal(90, shotGun.gunRot);
        for (int i = 0; i < 200; i++)
        {
            gun.Execute(null, ref left);
            shotGun.Execute(null, ref left);
        }
        Assert.Equal(-90, gun.gunRot);
        Assert.Equal(-90, shotGun.gunRot);
    }

    [Fact]
    public void MoveControllerStepsRoundTheCentreFacingIt()
    {
        Play.Start(null);
        GameObject owner = new GameObject("Owner");
        Transform model = new GameObject("player").transform;
        model.parent = owner.transform;
        // The arguments are centre (1, 0, 2), radius 5.2 and start angle 90, where angle 0 points
        // along +z and 90 along +x. So the first Execute puts the owner at (6.2, 0, 2), turned to
        // yaw 270 to face the centre.
        PlayerMoveController move = new PlayerMoveController(owner, new Vector3(1, 0, 2), 5.2f, 90);
        InputEvnet none = new InputEvnet();
        move.Execute(ref none);
        Assert.Equal(0, Play.Distance(new Vector3(6.2f, 0, 2), owner.transform.position), 4);
        Assert.Equal(270, owner.transform.rotation.eulerAngles.y, 3);
        // With LEFT and RIGHT both held, left wins: the angle grows by 0.6 to 90.6 and the model's
        // x scale is 1.
        InputEvnet left = new InputEvnet() { LEFT = true, RIGHT = true };
        move.Execute(ref left);
        Assert.Equal(90.6f, move.degree, 4);
        Assert.Equal(1, model.localScale.x);
        Assert.Equal(90.6f, Play.Heading(owner.transform.position - move.center), 3);
        Assert.Equal(270.6f, owner.transform.rotation.eulerAngles.y, 3);
        InputEvnet right = new InputEvnet() { RIGHT = true };
        // Two right steps take 90.6 back down to 89.4 and flip the model's x scale to -1.
        move.Execute(ref right);
        move.Execute(ref right);
        Assert.Equal(89.4f, move.degree, 4);
        Assert.Equal(-1, model.localScale.x);
    }

    [Theory]
    [InlineData(KeyCode.Space, "A")]
    [InlineData(KeyCode.LeftArrow, "LEFT")]
    [InlineData(KeyCode.RightArrow, "RIGHT")]
    [InlineData(KeyCode.Z, "TURN_LEFT")]
    [InlineData(KeyCode.X, "TURN_RIGHT")]
    public void InputControllerMapsEachKeyToItsButton(KeyCode key, string name)
    {
        BUTTON button = Enum.Parse<BUTTON>(name);
        Play.Start(null);
        InputController input = new GameObject("Input").AddComponent<InputController>();
        Play.Frames(1, key);
        InputEvnet e = input.GetEvent();
        // Only the button for the held key may be down. A frame later, with no key held, it is up
        // again.
        foreach (BUTTON each in Enum.GetValues<BUTTON>())
        {
            Assert.Equal(each == button, e.IsDown(each));
        }
        Play.Frames(1);
        Assert.False(input.GetEvent().IsDown(button));
    }
}
