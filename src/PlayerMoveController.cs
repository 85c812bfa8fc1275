using UnityEngine;

/// <summary>
/// 主人公の移動を行う処理
/// </summary>
	internal struct PlayerMoveController
	{

	/// <summary>
	/// 今のオブジェクト
	/// </summary>
		public GameObject owner;

	/// <summary>
	///  円の中心点
	/// </summary>
	public Vector3 center;

	/// <summary>
	///  プレイヤーの移動距離
	/// </summary>
	public float length;

	/// <summary>
	///  角度
	/// </summary>
	public float degree;

	GameObject ownerChild;

	public bool isInit;

		/// <summary>
		/// コンストラクタで初期値を設定、初期化を行う
		/// </summary>
		/// <param name="_owner">Owner.</param>
		/// <param name="_center">Center.</param>
		/// <param name="_length">Length.</param>
		/// <param name="_degree">Degree.</param>
		public PlayerMoveController (GameObject _owner, Vector3 _center, float _length,int _degree)
		{
				// A struct: the holder must keep it in a field and call by ref, or changes to
				// degree are lost.
				this.owner = _owner;
				this.center = _center;
				this.length = _length;
				this.degree = _degree;


				this.isInit = false;


				// Moved away from the origin at once, before SetPosition runs.
				owner.transform.position = new Vector3 ( 0 , 0 , 5);

				
				// Throws if the owner has no direct child named "player".
				ownerChild = owner.transform.FindChild ("player").gameObject;

		}

		/// <summary>
		///  円の中心点を更新する。
		/// </summary>
		public void SetCenter(ref Vector3 _center)
		{

				this.center = _center;
		}
		
		/// <summary>
		/// Execute the specified e.
		/// </summary>
		/// <param name="e">E.</param>
		public void Execute(ref InputEvnet e)
		{
				// Places the owner on the circle on the first Execute even when no key is held.
				if (!isInit) {
						isInit = true;
						this.SetPosition ();
				}


				if (e.LEFT) {

			Vector3 scale = owner.transform.localScale;

			// 0.6 degrees per frame, so the speed depends on frame rate; at 60 fps that is 36
			// degrees per second.
			degree += 0.6f;
					this.SetPosition ();

			// Flips only the child model's X scale so it faces the walking direction.
			scale.x = 1;
			ownerChild.transform.localScale = scale;


				} else if (e.RIGHT) {

			Vector3 scale = owner.transform.localScale;
			
			degree -= 0.6f;
					this.SetPosition ();

				scale.x = -1;
			ownerChild.transform.localScale = scale;


				
				}
		}
		
		/// <summary>
		/// プレイヤーの座標を更新する。プレイヤーの位置と方向
		/// </summary>
		public void SetPosition ()
		{
		
				// Resets, then rotates about Y by degree and moves length outward; at degree 90
				// and length 5.2 that is 5.2 units along world +X from center.
				owner.transform.localRotation = Quaternion.identity;
				owner.transform.localPosition = this.center;
				owner.transform.Rotate (new Vector3 (0, degree, 0));
				owner.transform.Translate (new Vector3 (0, 0, length));
				// A 180 degree turn makes the player face the centre.
				owner.transform.rotation *= Quaternion.Euler (new Vector3 (0, 180, 0));
		}
}
