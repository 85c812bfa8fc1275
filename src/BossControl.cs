using UnityEngine;
using System.Collections;

/// <summary>
/// ボスの行動処理
/// </summary>
public class BossControl : MonoBehaviour {

    [SerializeField]
    private GameObject target;
    public Transform startTr;
    [SerializeField]
    private Vector3[] suckTra;
    [SerializeField]
    private GameObject skillObj;

    private Rigidbody m_Rigidbody;
    private Vector3 pos = new Vector3(0, 0, 0);
    private Vector3 rot = new Vector3(0, 0, 0);


    //　移動距離
    public float moveDistance = 5.0f;
    //　移動速度
    [SerializeField]
    private float speed = 0.5f;

    public int bossHp = 100;

    //PhotonView
    private PhotonBossView m_PhotonBossView;
    private PhotonView m_PhotonView;

    //背景のAnimator
    private Animator backGroundAnim;

    private AudioSource audioSource;
    private bool isEnded = false;

    public enum MODE
    {
        MODE_Move = 0,      // ただの移動
        MODE_Move_Action_Suck, // 吸い寄せアクション
    }
    public MODE mode = MODE.MODE_Move_Action_Suck;

    // Use this for initialization
    void Awake ()
    {
        //吸い寄せるTrasform
        suckTra = new Vector3[8];
        // Overwrites any array set in the Inspector. These eight points are the pull targets.
        suckTra[0] = new Vector3(-1.7f, 0, 3.3f);
        suckTra[1] = new Vector3(-1f, 0, 2f);
        suckTra[2] = new Vector3(-1.7f, 0, 0.6f);
        suckTra[3] = new Vector3(0, 0, 3.5f);
        suckTra[4] = new Vector3(-2.3f, 0, -3.3f);
        suckTra[5] = new Vector3(-4, 0, -2.2f);
        suckTra[6] = new Vector3(-4, 0, 2.2f);
        suckTra[7] = new Vector3(-1.2f, 0, -1.7f);

        m_PhotonBossView = GetComponent<PhotonBossView>();
        m_PhotonView = GetComponent<PhotonView>();

        //背景のanimator
        backGroundAnim = GameObject.Find("BackgroundDummy").GetComponent<Animator>();
        // A scene object named BackgroundDummy with an Animator must exist when the boss spawns.
        backGroundAnim.enabled = true;

        //キューブが出る時のasaudioSource
        audioSource = GetComponent<AudioSource>();
    }

	//背景を揺らす
	void ShakeBackGround() {
		backGroundAnim.Play("ShakeBackGround");
	}

    // Use this for initialization
    IEnumerator Start () {
        m_Rigidbody = GetComponent<Rigidbody>();

        // Starts in pull mode: face a point, wait 2.7 s, fire four cubes 90 degrees apart (the
        // owner's copy only), shake the background, then wait 1 s. After that, face a random way
        // and drift for 2 s, then repeat.
        while (true)
        {
            // 移動モードなら
            if (mode == MODE.MODE_Move)
            {
                Move();
                yield return new WaitForSeconds(2.0f);
                mode = MODE.MODE_Move_Action_Suck;
            }
            else if (mode == MODE.MODE_Move_Action_Suck)
            {
                Action_Suck();
                yield return new WaitForSeconds(2.7f);
                // Every client runs this copy's cycle; only the owner fires, so each cycle makes
                // four cubes in the room.
                if (m_PhotonView.isMine)
                {
                    PhotonNetwork.Instantiate("Prefab/Boss/Cube", transform.position, transform.rotation, 0);
                    PhotonNetwork.Instantiate("Prefab/Boss/Cube", transform.position, 
                        transform.rotation * Quaternion.Euler(0, 90, 0), 0);
                    PhotonNetwork.Instantiate("Prefab/Boss/Cube", transform.position,
                        transform.rotation * Quaternion.Euler(0, 180, 0), 0);
                    PhotonNetwork.Instantiate("Prefab/Boss/Cube", transform.position,
                        transform.rotation * Quaternion.Euler(0, 270, 0), 0);
                }

                //背景を揺らす
                ShakeBackGround();

                //キューブがでる時の音を鳴らす
                audioSource.Play();


                yield return new WaitForSeconds(1.0f);
                mode = MODE.MODE_Move;
            }
        }
    }

    /// <summary>
    /// ボスの移動(ランダムな方向を向く)
    /// </summary>
    private void Move() {
        // 基本の移動量
        pos = new Vector3(Random.Range(-1.0f, 1.0f), 0, Random.Range(-1.0f, 1.0f));
        //ランダムな角度を取得
        //方向が分かるように取得
        rot = new Vector3(0, Random.Range(0.0f, 1.0f), 0.0f);
        //ランダムな角度を足していく
        transform.rotation = Quaternion.Euler(rot * 360.0f);

	}

    /// <summary>
    /// アクションモード(吸い寄せ)
    /// </summary>
    private void Action_Suck() {

        //座標を指定
        int rand = Random.Range(0, 8);
        pos = suckTra[rand];

        //吸い寄せるTraformのインスタンスを作って代入
        target = new GameObject();
        // A throwaway object gives LookAt a Transform to aim at. Destroy removes it at the end of
        // the frame.
        target.transform.position = suckTra[rand];

        //吸い寄せるTraformに寄るように回転
        transform.LookAt(target.transform);

        //吸い寄せるTraformを破棄
        Destroy(target);

    }

    /// <summary>
    /// 更新処理
    /// </summary>
    void Update () {

        //モードによって移動速度を変える
        switch (mode)
        {
            // 移動
            case MODE.MODE_Move:
                speed = 0.5f;
                m_Rigidbody.AddForce(transform.forward * speed);
                break;
            // アクション
            case MODE.MODE_Move_Action_Suck:
                speed = 1.0f;
                m_Rigidbody.AddForce(transform.forward * speed);
                break;
        }

        // Stays false until the master has sent the defeat, or this client has received it.
        if(false == m_PhotonBossView.GetDestroy()) {
            return;
        }
        // Only the owner may network-destroy it; other copies go when that destroy arrives or the
        // level loads.
        if(m_PhotonView.isMine) {
            PhotonNetwork.Destroy(gameObject);
        }

        // 自分だけ呼びだす
        if(isEnded) {
            return;
        }
        isEnded = true;

        // Only the master clears the networked objects and closes and hides the room, so nobody
        // new can join.
        if ( PhotonNetwork.isMasterClient) {
            PhotonNetwork.DestroyAll();
            PhotonNetwork.room.open = false;
            PhotonNetwork.room.visible = false;
        }

        LoadLevel("title");
    }

    // Playerの攻撃
    public void BossDamage(int damage) {
        bossHp -= damage;
        if(bossHp <= 0)     {
            m_PhotonBossView.SetDestroy();
        }
    }

    /// <summary>
    /// 破棄する時の処理
    /// </summary>
    void OnDestroy()
    {
        //マスタークライアントで、ボスが倒されてない場合は再生成する
        if (PhotonNetwork.isMasterClient && !m_PhotonBossView.GetDestroy())
        {
            GameObject boss = PhotonNetwork.Instantiate("Prefab/Boss/Boss",
           transform.position, transform.rotation, 0);

            // Carries the remaining hp over so that a respawn does not reset it on this client.
            boss.GetComponent<BossControl>().bossHp = bossHp;
        }
    }
    /// <summary>
    /// ロード
    /// </summary>
    /// <param name="name"></param>
    private void LoadLevel(string name)
    {
        // フェード時間
        float time = 3;

        // Fades out over 3 s, loads the title, then fades in over 3 s. Only after that does it
        // leave the room and disconnect.
        SingletonMonoBehaviour<FadeCamera>.Instance.FadeOut(time, () =>
        {
            Application.LoadLevel(name);

            SingletonMonoBehaviour<FadeCamera>.Instance.FadeIn(time, () =>
            {
                // The boss has gone with the level by now; only one still there is removed.
                if (this)
                {
                    PhotonNetwork.Destroy(gameObject);
                }
                PhotonNetwork.LeaveRoom();
                PhotonNetwork.Disconnect();
            });
        });
    }
}
