/*
 * Wraps a player factory so that each player it creates is initialized with a given
 * BulletController. Create builds the player, then passes Initialize a config holding that
 * controller. CreateSample and CreateShotGun return ready-made factories that differ only in
 * cooldown, 0.2 s versus 1 s, and both fire SampleBullet on A.
 */
using UnityEngine;

/// <summary>
/// 生成時に弾を次弾できる機能を持たせる
/// </summary>
class PlayerWithBulletFactory : IFactory<IPlayer>
{
    public BulletController m_bulletController;
    public IPlayerFactory m_playerFactory;

    public PlayerWithBulletFactory(BulletController bulletController, IPlayerFactory playerFactory)
	{
    	this.m_bulletController = bulletController;
        this.m_playerFactory = playerFactory;
	}

    
    public virtual IPlayer Create(GameObject parent)
    {
        // All players from one factory share the same BulletController instance, and with it one
        // stopwatch.
        IPlayer player = m_playerFactory.Create(parent);

        PlayerConfig config = new PlayerConfig();
        config.bulletController = m_bulletController;
        player.Initialize(config);

        return player;
    }

    public static PlayerWithBulletFactory CreateSample()
    {
        BulletController bulletController = new BulletController();
        bulletController.bulletFactory = new SampleBullet.Factory(0);
        bulletController.key = BUTTON.A;
        bulletController.waitTime = 0.2f;

        Player.Factory factory = new Player.Factory(0);
        return new PlayerWithBulletFactory(bulletController, factory);
    }

    public static PlayerWithBulletFactory CreateShotGun()
    {
        BulletController bulletController = new BulletController();
        bulletController.bulletFactory = new SampleBullet.Factory(0);
        bulletController.key = BUTTON.A;
        bulletController.waitTime = 1;

        Player.Factory factory = new Player.Factory(0);
        return new PlayerWithBulletFactory(bulletController, factory);
    }
}
