/*
 * Shotgun player variant that follows the same flow as the default player. Its factory spawns the
 * ShotGanMan prefab, and Awake takes the bullet controller from
 * PlayerWithBulletFactory.CreateShotGun. The gun is a ShotGun, and the start angle is always 0.
 */
using UnityEngine;

internal class ShotGanMan : IPlayer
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
		private ShotGun m_shotGun;
		private BulletController m_bulletController;
		private InputController m_inputController;
		
		public class Factory : IPlayerFactory
		{
				public Factory (ulong uniqueID) : base (uniqueID)
				{
				}
				
				public override IPlayer Create (UnityEngine.GameObject parent)
				{
						
						
						var obj = PhotonNetwork.Instantiate ("Prefab/ShotGanMan", Vector3.zero, Quaternion.identity, 0);
						
						
						obj.transform.parent = parent.transform;
						// Named "Player" like the default player, so a lookup by name can't tell
						// the two kinds apart.
						obj.name = "Player";
						
						// Returns whichever component on the prefab derives from IPlayer.
						return obj.GetComponent <IPlayer> ();
				}
		}

		void Awake ()
	{
		//  対象の武器を設定する
		PlayerWithBulletFactory factory = PlayerWithBulletFactory.CreateShotGun ();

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

		// Unlike the default player, there is no SetPosition here: until the first Execute, the
		// object stays at (0, 0, 5), where the controller's constructor put it.
		this.m_moveController = new PlayerMoveController (this.gameObject, Vector3.zero, 5.2f , 0);
		this.m_shotGun = new ShotGun (config.bulletController);
		m_shotGun.SetSE (GetComponent<AudioSource> ());
		this.m_bulletController = config.bulletController;
		}

	public override void onDestroy ()
	{
		this.m_PlayerView.SetDestroy ();
	}


		void Update ()
		{
				// On the owner, input is read fresh each frame; elsewhere the last event from
				// SetInputEvent is reused.
				if (m_PhotonView.isMine) {
						m_inputEvent = m_inputController.GetEvent ();
				}
				
				this.m_moveController.Execute (ref this.m_inputEvent);
			
				this.m_bulletController.Execute ();
				
		// Movement, bullets and the gun all see the same input event; isOld is set only after all
		// three have run.
		m_shotGun.Execute (gameObject 	  , ref m_inputEvent);
		m_inputEvent.isOld = true;
		
		Quaternion rotation = Quaternion.Euler (new Vector3 (0, m_shotGun.gunRot, 0));

		gun.transform.localPosition = Vector3.zero;
		gun.transform.localRotation = Quaternion.identity;
		gun.transform.Rotate (rotation.eulerAngles.x, rotation.eulerAngles.y - 10, rotation.eulerAngles.z);
		gun.transform.Translate (new Vector3 (0, 0, 0.2f));


				
		}
}
