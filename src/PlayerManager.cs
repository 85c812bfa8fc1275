using UnityEngine;

/// <summary>
/// 多重起動を防ぎ、中央処理管理するクラス
/// </summary>
	internal class PlayerManager  : SingletonMonoBehaviour<PlayerManager>
	{

	    public static GameObject Create()
		{
			var obj = new GameObject ("PlayerManager");
			// Adding the component runs Awake, which registers this object as the singleton
			// instance.
			obj.AddComponent<PlayerManager>();

			return  obj;
		}

	/// <summary>
	/// プレイヤーのプレハブを生成する
	/// </summary>
		public GameObject CreatePlayer(PlayerWithBulletFactory factory)
		{

		//インスタンスを生成する
		IPlayer player  = factory.Create (this.gameObject);
		
		// Throws if the factory returns null.
		return player.gameObject;
			
		}

		/// <summary>
		/// input event.
		/// </summary>
		/// <param name="es">Es.</param>
		public void SetInputEvent(PlayerInputEvent es)
		{

		}


		public Vector3 CenterPos { get; set; }



		// Use this for initialization
		void Start ()
		{

		}
		
		// Update is called once per frame
		void Update ()
		{

		}

	}
