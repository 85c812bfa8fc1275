/// <summary>
/// プレイヤーを生成するファクトリの基底クラス
/// </summary>
	internal abstract class IPlayerFactory : IFactory<IPlayer>
	{
		public abstract IPlayer Create(UnityEngine.GameObject parent);

		public IPlayerFactory(ulong _uniqueID)
		{
				this.uniqueID = _uniqueID;
		}

		/// <summary>
		/// Identifier passed in through each derived factory's constructor and open for callers to
		/// read or change.
		/// </summary>
		public ulong uniqueID{ get; set; }
									

	}
