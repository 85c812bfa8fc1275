/*
 * Title screen that spawns a half-scale title character as a child at start and another every 4
 * seconds. On the first key press it fades out over 1.5 seconds, loads the Intro level, fades back
 * in and plays this object's audio.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// タイトルを画面と機能を担うクラス。
/// </summary>
	class TitleScript : MonoBehaviour
	{

		/// <summary>
		/// タイトル文面の画像
		/// </summary>
		public Texture buttonTexture;
		
	List<GameObject> list = new List<GameObject>();

		StopWatch stopWatch = StopWatch.Create();

		bool isPushed = false;
		void CreateCharacter()
		{
		Object prefab = Resources.Load("Prefab/titleCharacter");
		GameObject obj = (GameObject)Instantiate (prefab);
		obj.transform.parent = this.gameObject.transform;
			obj.transform.localScale = new Vector3 (0.5f, 0.5f, 0.5f);
		
		list.Add (obj);
		}
		
		void CreateCharacter(Transform t)
		{

			Object prefab = Resources.Load("Prefab/titleCharacter");
			GameObject obj = (GameObject)Instantiate (prefab);
			obj.transform.parent = this.gameObject.transform;
			obj.transform.localScale = new Vector3 (0.5f, 0.5f, 0.5f);
			obj.transform.localPosition = t.localPosition;
			obj.transform.localRotation = t.localRotation;
			
			list.Add (obj);
		}
		
		void Start()
		{
				CreateCharacter ();
		}

		void Update()
		{

				stopWatch.Update ();
				// Reset zeroes the time, so any overshoot past 4.0 is dropped rather than carried
				// into the next interval.
				if (4.0 < stopWatch.ElapsedTime) {
						this.CreateCharacter ();
							stopWatch.Reset();
		
				}
		}
		
		void OnGUI ()
		{
				// isPushed lets only the first key press start the transition, since OnGUI runs
				// repeatedly.
				if (!isPushed && Input.anyKeyDown) {

						LoadLevel("Intro");
				   GetComponent<AudioSource>().Play();
			 isPushed = true;
				}
		}

	void LoadLevel(string name)
	{
	float time = 1.5f;
	FadeCamera.Instance.FadeOut(time,()=>{
		Application.LoadLevel(name);
		FadeCamera.Instance.FadeIn(time,()=>{});
	});
	}
}
