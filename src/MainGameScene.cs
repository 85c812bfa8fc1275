/*
 * Sets up the main game. Awake turns off collisions between the player and player-bullet layers,
 * adds the input and Photon scene components, and creates the prefab lottery. CreatePlayer draws a
 * prefab, network-instantiates it at the origin, parents it under PlayerManager and names it after
 * the local player's ID, for example Player_2.
 */
using UnityEngine;

public class MainGameScene : Photon.MonoBehaviour
{


    internal enum LAYER
    {
        ENEMY = 8,
        PLAYER = 9,
        ENEMY_BULLET = 10,
        PLAYER_BULLET = 11,
    }

    LotterPlayerType lotter;

    private InputController m_input { get; set; }

    /// <summary>
    /// 初期化
    /// </summary>
    void Awake()
    {
        //プレイヤーの弾とプレイヤーとの衝突判定を消す
        Physics.IgnoreLayerCollision((int)LAYER.PLAYER, (int)LAYER.PLAYER_BULLET);

        // プレイヤーとプレイヤーの弾の衝突判定を消す
        Physics.IgnoreLayerCollision((int)LAYER.PLAYER_BULLET, (int)LAYER.PLAYER);

        this.m_input = gameObject.AddComponent<InputController>();

        gameObject.AddComponent<PhotonMainGameScene>();

        this.lotter = new LotterPlayerType();
    }

    void Start()
    {

    }

    void Update()
    {
    }


    public void CreatePlayer()
    {
        string prefabName = this.lotter.Lot();
        GameObject playerObj = PhotonNetwork.Instantiate(prefabName, Vector3.zero, Quaternion.identity, 0);
        playerObj.transform.parent = SingletonMonoBehaviour<PlayerManager>.Instance.transform;
        playerObj.name = "Player_" + PhotonNetwork.player.ID;
    }
}
