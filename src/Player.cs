/*
 * Defines the player contract and the default player, which moves around a circle and fires.
 * Factory network-instantiates the Player prefab under a parent. Awake takes the bullet controller
 * from PlayerWithBulletFactory.CreateSample and passes it through PlayerConfig to Initialize,
 * which sets up movement and the gun. Start fetches the PhotonView, and on the owning client only,
 * the InputController. Each Update then takes input, either read locally or set through
 * SetInputEvent, moves the player, runs bullets and the gun, and places the gun model.
 */
using UnityEngine;

internal abstract class IPlayer : Photon.MonoBehaviour
{
		public abstract void Initialize (PlayerConfig config);

		public abstract void SetInputEvent (InputEvnet e);

		public abstract void onDestroy ();
}

internal class PlayerConfig
{
		public BulletController bulletController;
}

internal class Player : IPlayer
{

		/// <summary>
		/// 銃のオブジェクト
		/// </summary>
	[SerializeField]
		public GameObject gun;

		/// <summary>
		/// このオブジェクトのPhotonView
		/// </summary>
		private PhotonView m_PhotonView;
		private PhotonPlayerView m_PlayerView;

		private InputEvnet m_inputEvent;
		private PlayerMoveController m_moveController;
		private DefaultGun m_defaultGun;
		private BulletController m_bulletController;
		private InputController m_inputController;


		public class Factory : IPlayerFactory
		{
				public Factory (ulong uniqueID) : base (uniqueID)
				{
				}

				public override IPlayer Create (UnityEngine.GameObject parent)
				{
		
			
						var obj = PhotonNetwork.Instantiate ("Prefab/Player", Vector3.zero, Quaternion.identity, 0);

			
						obj.transform.parent = parent.transform;
						obj.name = "Player";
			
						return obj.GetComponent <Player> ();
				}
		}

		void Awake ()
		{
		//  対象の武器を設定する
		PlayerWithBulletFactory factory = PlayerWithBulletFactory.CreateSample();

			PlayerConfig config = new PlayerConfig ();
			config.bulletController = factory.m_bulletController;
			Initialize (config);

		}

		// Use this for initialization
		void Start ()
		{

				// PhotonViewを取り出す
				m_PhotonView = GetComponent<PhotonView>();
				m_PlayerView = GetComponent<PhotonPlayerView>();

				// Only the owning client reads local input; other copies leave m_inputController
				// null and rely on SetInputEvent.
				if (m_PhotonView.isMine)
				{
						m_inputController = GetComponent<InputController>();
				}

				
		}
		
		public override void SetInputEvent (InputEvnet e)
		{
		
				this.m_inputEvent = e;

				if (e.LEFT || e.RIGHT) {
						this.gameObject.GetComponent<AnimationControl> ().anim.SetTrigger ("run");
				} else {
						this.gameObject.GetComponent<AnimationControl> ().anim.SetTrigger ("sit_down");
				}
		}

		public override void Initialize (PlayerConfig config)
		{
				// Uses a circle of radius 5.2 around the origin; the int Random.Range excludes
				// 360, so the start angle is a whole degree from 0 to 359.
				this.m_moveController = new PlayerMoveController (this.gameObject, Vector3.zero, 5.2f, Random.Range (0, 360));

		
				m_moveController.SetPosition ();
				m_defaultGun = new DefaultGun (config.bulletController);
			m_defaultGun.SetSE (GetComponent<AudioSource> ());
				this.m_bulletController = config.bulletController;
		}

	/// <summary>
	/// プレイヤー削除時に破壊するメソッド
	/// </summary>
		public override void onDestroy ()
		{
				this.m_PlayerView.SetDestroy ();
		}


		void Update ()
		{
				if (m_PhotonView.isMine) {
						m_inputEvent = m_inputController.GetEvent ();
				}

				// PlayerMoveController is a struct, so calling Execute on the field updates its
				// angle and init flag in place; a local copy would lose them.
				this.m_moveController.Execute (ref this.m_inputEvent);

				this.m_bulletController.Execute ();
			m_defaultGun.Execute (gameObject, ref m_inputEvent);
			m_inputEvent.isOld = true;



				Quaternion rotation = Quaternion.Euler (new Vector3 (0, m_defaultGun.gunRot, 0));

				gun.transform.localPosition = Vector3.zero;
				gun.transform.localRotation = Quaternion.identity;
				// Example: with gunRot 90 the gun turns 80 degrees about y, then steps 0.2 forward
				// along its own turned axis.
				gun.transform.Rotate (rotation.eulerAngles.x, rotation.eulerAngles.y - 10, rotation.eulerAngles.z);
				gun.transform.Translate (new Vector3 (0, 0, 0.2f));


		}
}
