/*
 * Moves a title character around a circle of radius 4.6 in its parent's XY plane. It starts at a
 * random angle and steps 0.1 degrees each frame in a random direction, with the sign of its x
 * scale flipped to face the way it walks.
 */
using UnityEngine;

/// <summary>
/// タイトルで主人公たちの歩く様子を書いたクラス
/// 主人公と同じように円上を歩く
/// </summary>
	class TitleWalk : MonoBehaviour
	{
		
		
		public float degree = 180;
		public bool isRight = true;
		// Use this for initialization
		void Start ()
		{

			//度数の初期化（全キャラクター　不定）
			degree = Random.Range(0, 360);

			//歩く向きをランダムで設定する。
			isRight = 5 < Random.Range (0, 10);



		}
	
		// Update is called once per frame
		void Update ()
		{

				// Random.Range(0, 10) on ints gives 0 to 9, so isRight is true for 6 to 9: four
				// chances in ten.
				if (isRight) {

						Vector3 scale = this.gameObject.transform.localScale;
			
						degree += 0.1f;
						this.SetPosition ();

						scale.x = 0.5f;
						this.gameObject.transform.localScale = scale;

				} else {

						Vector3 scale = this.gameObject.transform.localScale;
			
						degree -= 0.1f;
						this.SetPosition ();
			
						scale.x = -0.5f;
						this.gameObject.transform.localScale = scale;

				}
		}




		public void Execute (ref InputEvnet e)
		{

			

		}

		private void SetPosition ()
		{
				//既存の回転値をリセットして再度、回転値を追加する
				this.gameObject.transform.localRotation = Quaternion.identity;

				//位置を原点に戻す
				this.gameObject.transform.localPosition = new Vector3 (0f, 0f, 0f);


				//座標をZ軸で回転
				//Yを引くことで、円周上の位置に移動する
				this.gameObject.transform.Rotate (new Vector3 (0, 0, this.degree));
				this.gameObject.transform.Translate(new Vector3(0,-4.6f,0));

				this.gameObject.transform.rotation *= Quaternion.Euler(new Vector3(0,0,0));


		}
}
