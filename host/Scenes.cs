// The scenes and prefabs that the Unity project would hold, in their plainest working form: the
// components, children and fields that the scripts look up, and no art. Layers as
// MainGameScene.LAYER names them.
using System;
using UnityEngine;

static class Scenes
{
    /// <summary>
    /// Fills the two tables that Engine.Load and Engine.Copy read. A scene is an action that Load
    /// runs inside a build. A prefab is an action that adds components and children to the root
    /// object it is given.
    /// </summary>
    public static void Register()
    {
        // Every scene adds its own FadeCamera, so a run that starts from any scene named on the
        // command line still has one to fade with.
        Engine.scenes["title"] = () =>
        {
            GameObject title = new GameObject("TitleScript");
            title.AddComponent<TitleScript>();
            title.AddComponent<AudioSource>();
            new GameObject("FadeCamera").AddComponent<FadeCamera>();
        };
        Engine.scenes["Intro"] = () =>
        {
            GameObject intro = new GameObject("IntroScript");
            intro.AddComponent<IntroScript>();
            intro.AddComponent<AudioSource>();
            new GameObject("FadeCamera").AddComponent<FadeCamera>();
        };
        Engine.scenes["MainGameScene"] = () =>
        {
            new GameObject("MainGameScene").AddComponent<MainGameScene>();
            new GameObject("PlayerManager").AddComponent<PlayerManager>();
            new GameObject("BackgroundDummy").AddComponent<Animator>();
            GameObject field = new GameObject("Field");
            field.AddComponent<MeshFilter>();
            field.AddComponent<CreateMeshBoxScript>();
            new GameObject("FadeCamera").AddComponent<FadeCamera>();
        };
        Engine.scenes["PhotonNetworkMessagingTemplate"] = () =>
        {
            new GameObject("PhotonNetworkMessagingTemplate").AddComponent<PhotonNetworkMessagingTemplate>();
            new GameObject("BackgroundDummy").AddComponent<Animator>();
            new GameObject("FadeCamera").AddComponent<FadeCamera>();
        };

        Engine.prefabs["Prefab/Player"] = root =>
        {
            root.AddComponent<PhotonView>();
            // The gun child is made here and stored in Player's gun field before Body runs, so the
            // field refers to an object under this root.
            root.AddComponent<Player>().gun = Child(root, "gun");
            root.AddComponent<PlayerInstantiatable>();
            Body(root);
            root.AddComponent<AudioSource>();
        };
        Engine.prefabs["Prefab/ShotGanMan"] = root =>
        {
            root.AddComponent<PhotonView>();
            root.AddComponent<ShotGanMan>().gun = Child(root, "gun");
            root.AddComponent<InputController>();
            Body(root);
            root.AddComponent<AudioSource>();
        };
        Engine.prefabs["Prefab/PlayerWithSword"] = root =>
        {
            root.AddComponent<PhotonView>();
            root.AddComponent<PlayerWithSword>();
            root.AddComponent<Sword>();
            root.AddComponent<InputController>();
            Body(root);
        };
        // This action is built once and stored under two names, so both resource paths give the
        // same boss: enemy layer, a body with drag, and a solid sphere of radius 1.
        Action<GameObject> boss = root =>
        {
            root.layer = (int)MainGameScene.LAYER.ENEMY;
            root.AddComponent<PhotonView>();
            root.AddComponent<BossControl>();
            root.AddComponent<PhotonBossView>();
            // Simulate multiplies velocity by 1 - drag × deltaTime each frame. With a frame of
            // 1/60 s, a drag of 2 keeps 1 - 2/60, about 0.967, of the speed per frame.
            root.AddComponent<Rigidbody>().drag = 2;
            root.AddComponent<AudioSource>();
            // This collider is not a trigger, so a touch with another solid collider sends
            // OnCollisionEnter. A touch with a player bullet, which is a trigger, sends
            // OnTriggerEnter instead, once the centres are within 1 + 0.1 = 1.1.
            Collide(root, 1, false);
        };
        Engine.prefabs["Prefab/Boss/Boss"] = boss;
        Engine.prefabs["Prefab/Boss"] = boss;
        Engine.prefabs["Prefab/Boss/Cube"] = root =>
        {
            root.layer = (int)MainGameScene.LAYER.ENEMY_BULLET;
            root.AddComponent<PhotonView>();
            root.AddComponent<BossBullette>();
            Collide(root, 0.3f, false);
        };
        Engine.prefabs["Prefab/Bullet"] = root =>
        {
            root.layer = (int)MainGameScene.LAYER.PLAYER_BULLET;
            root.AddComponent<PhotonView>();
            root.AddComponent<SampleBullet>();
            Collide(root, 0.1f, true);
        };
        Engine.prefabs["Prefab/Slashing"] = root =>
        {
            root.AddComponent<Slashing>();
            Collide(root, 0.3f, false);
        };
        Engine.prefabs["Prefab/Enemy"] = root =>
        {
            root.layer = (int)MainGameScene.LAYER.ENEMY;
            // This prefab gives the enemy no collider, so nothing here lets Simulate report a
            // touch for it.
            root.AddComponent<SampleEnemy>();
        };
        // The action adds nothing, so a copy made from this entry gets no components from here.
        Engine.prefabs["Prefab/Marker"] = root => { };
        Engine.prefabs["Prefab/titleCharacter"] = root => root.AddComponent<TitleWalk>();
    }

    // What the three player prefabs share.
    static void Body(GameObject root)
    {
        root.layer = (int)MainGameScene.LAYER.PLAYER;
        // The Animator is created in the same expression and handed straight to AnimationControl's
        // anim field.
        root.AddComponent<AnimationControl>().anim = root.AddComponent<Animator>();
        root.AddComponent<PhotonPlayerView>();
        root.AddComponent<Defeatable>();
        root.AddComponent<PlayerMarker>();
        // A radius of 0.5 matches Collider's default. Because this is a trigger, every touch a
        // player makes reaches both sides as OnTriggerEnter, even against solid colliders.
        Collide(root, 0.5f, true);
        Child(root, "player");
    }

    /// <summary>
    /// Only the parent is set. The caller gets the child back to keep in a field, as Player and
    /// ShotGanMan do with gun.
    /// </summary>
    static GameObject Child(GameObject root, string name)
    {
        GameObject child = new GameObject(name);
        child.transform.parent = root.transform;
        return child;
    }

    static void Collide(GameObject go, float radius, bool isTrigger)
    {
        // Each call adds a new collider, so calling this twice on one object gives it two spheres
        // that Simulate tests separately.
        Collider collider = go.AddComponent<Collider>();
        collider.radius = radius;
        collider.isTrigger = isTrigger;
    }
}
