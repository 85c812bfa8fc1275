/*
 * Configures a Player on its own object. Awake builds a bullet controller that fires SampleBullet
 * on A every 0.2 s, passes it to Player.Initialize and adds an InputController. Each frame it
 * wraps that controller's input as player 0 and hands it to the Player.
 */
using UnityEngine;

/// <summary>
/// Playerプレハブに紐付けるカスタマイズPlayers
/// 各ゲームシーンより呼び出してよし
/// </summary>
public class PlayerInstantiatable : MonoBehaviour
{
    Player player;
    InputController inputController;

    void Awake()
    {
        BulletController bulletController = new BulletController();
        bulletController.bulletFactory = new SampleBullet.Factory(0);
        bulletController.key = BUTTON.A;
        bulletController.waitTime = 0.2f;
        
        this.player = GetComponent<Player>();
        PlayerConfig config = new PlayerConfig();
        config.bulletController = bulletController;
        player.Initialize(config);

        this.inputController = gameObject.AddComponent<InputController>();
    }

    void Update()
    {
        PlayerInputEvent inputEvent = new PlayerInputEvent(0, inputController.GetEvent());
        this.player.SetInputEvent(inputEvent.inputEvent);

    }
}
