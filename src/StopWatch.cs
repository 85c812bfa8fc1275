using UnityEngine;

/// <summary>
/// 経過時間を計測する抽象クラス
/// </summary>
	internal abstract class StopWatch
	{

		/// <summary>
		/// 現在の秒数を取得する
		/// </summary>
		public abstract double ElapsedTime {
			get;
		}

		/// <summary>
		/// 時間を更新する
		/// </summary>
		public abstract void Update ();

		/// <summary>
		/// 時間をリセットする
		/// </summary>
		public abstract void Reset ();

		protected StopWatch ()
		{
		}
		
		public static StopWatch Create()
		{
			// Always returns the offline, frame-time based watch.
			return new StopWatch_OFFLINE();
		}
	}
