/*
 * Keeps one registered instance of T. Instance searches the scene on first use and warns if there
 * is none. Awake registers the first instance, and any later duplicate removes itself.
 */
using UnityEngine;



/// <summary>
/// シングルトンなMonoBehaviourの基底クラス。
/// </summary>
	public class SingletonMonoBehaviour<T> : MonoBehaviour
		where T : SingletonMonoBehaviour<T>
	{
		protected static T instance;
		
		public static T  Instance
		{
				get {
						if (instance == null) {
								instance = (T)FindObjectOfType (typeof(T));

								if (instance == null) {
			
										Debug.LogWarning (typeof (T) + "is nothing");
								}

						}
						return instance;
				}
		}
		
		protected void Awake ()
		{
				CheckInstance ();
		}

		/// <summary>
		/// インスタンスを確認して、重複していれば破棄する
		/// </summary>
		/// <returns><c>true</c>, if instance was checked, <c>false</c> otherwise.</returns>
		protected bool CheckInstance ()
		{
				if (instance == null)
				{
						instance = (T)this;
						return true;
						
				} else if (Instance == this) {
						return true;
				}
				// Destroys only this component, not its GameObject.
				Destroy (this);
				return false;
		}
}
