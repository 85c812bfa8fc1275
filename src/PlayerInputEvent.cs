 /// <summary>
 /// プレイヤーの入力を送信を行い、受信に使う構造体
 /// </summary>
	internal struct PlayerInputEvent
	{

		/// <summary>
		/// 送信主を確認する
		/// </summary>
		public ulong uniqueID;

		/// <summary>
		/// 操作を管理するモデル
		/// </summary>
		public InputEvnet inputEvent;


		/// <summary>
		/// 生成時に値を設定する
		/// </summary>
		/// <param name="_uniqueID">Unique ID.</param>
		/// <param name="_inputEvent">Input event.</param>
		public PlayerInputEvent (ulong _uniqueID, InputEvnet _inputEvent)
		{

				// uniqueID identifies the sender so a receiver can match the input to a player.
				this.uniqueID = _uniqueID;
				this.inputEvent = _inputEvent;
				
		}



}
