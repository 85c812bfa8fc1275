/*
 * Measures time by adding Time.deltaTime on each Update call. Reading ElapsedTime before any
 * Update logs an error, and Reset zeroes the total but keeps the updated flag.
 */
using UnityEngine;


	/// <summary>
	/// Photonを使わずに時間を計測するクラス
	/// </summary>
	class StopWatch_OFFLINE : StopWatch
	{
		bool m_isUpdated;
		float m_totalTime;
		
		public override double ElapsedTime {
			get 
			{
					if (!this.m_isUpdated) {
						Debug.LogError ("StopWatchのUpdateを呼んでいません");
					}
					return this.m_totalTime;
			}
		}

		public override void Update ()
		{
 
				if (!this.m_isUpdated) {
						this.m_isUpdated = true;
 
				}
 
				m_totalTime +=  UnityEngine.Time.deltaTime;
 
		}

		public override void Reset ()
		{
			m_totalTime = 0;
		}
}
