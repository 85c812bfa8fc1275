/*
 * Builds a unit cube mesh in code and assigns it to the MeshFilter on the same GameObject, in play
 * mode and in the editor alike. Each time the component is enabled, Init sizes the arrays, sets
 * the triangle index table and works out the vertical offset. CreateMesh then fills vertices,
 * colors, UVs and normals and uploads them. CreateMesh writes into arrays that Init allocates, so
 * Init must run first. Each face has its own four vertices, giving 24 vertices and 12 triangles,
 * so faces keep separate normals and UVs.
 */
using UnityEngine;

/// <summary>
/// フィールドを作成する
/// </summary>
[ExecuteInEditMode]
public class CreateMeshBoxScript : MonoBehaviour
{// 立方体メッシュを生成するクラス
		public Color color = new Color (1, 1, 1, 1);// 頂点カラー
		/// <summary>
		/// When true, the cube is raised by half its height so its base sits at y = 0 instead of
		/// being centred on the pivot.
		/// </summary>
		public bool pivotUnder = false;
		/// <summary>
		/// Vertical offset added to every vertex y; Init sets it to 0.5 or 0 from pivotUnder.
		/// </summary>
		float posy = 0;

		Vector3[] vertices;
		Vector3[] normals;
		Vector2[] uvs;
		Color[] colors;
		int[] triangles;
		/// <summary>
		/// Scratch components for the normal being built for the current vertex in CreateMesh.
		/// </summary>
		float mn_x;
		float mn_y;
		float mn_z;
		/// <summary>
		/// Fixed index table copied into triangles; each row of three names vertices of one face,
		/// two triangles per face.
		/// </summary>
		int[] mt;
		Mesh _mesh;// メッシュ
 
		public void OnEnable ()
		{// OnEnable()はインスタンスが使用可能になったときに呼ばれる関数
				Init ();// メッシュの初期化
				CreateMesh ();// メッシュのデータの入力
		}
 
		void Init ()
		{// メッシュの初期化
				// A later enable fills the same mesh again rather than leaving a new one behind.
				if (this._mesh == null)
				{
						this._mesh = new Mesh ();// メッシュのインスタンスを生成
				}
				// Six faces times four vertices gives 24; twelve triangles times three indices
				// gives 36.
				this.vertices = new Vector3[24];// 頂点数で配列を初期化
				this.normals = new Vector3[24];// 法線ベクトル
				this.uvs = new Vector2[24];// uv座標
				this.colors = new Color[24];// 頂点カラー
				this.triangles = new int[36];// 頂点同士を繋いでできる三角面の配列	
				this.mt = new int[] { 
						0, 3, 1,
						0, 2, 3, 
						8, 5, 9,
						8, 4, 5, 
						10, 7, 11,
						10, 6, 7,
						12, 13, 14, 
						12, 15, 13, 
						16, 17, 18,
						16, 19, 17, 
						20, 21, 22, 
						20, 23, 21
				};// 三角の組み合わせ	

				if(pivotUnder)
				{
						this.posy = 0.5f;
				}
				else{
						this.posy = 0.0f;
				}
		}
 
		void CreateMesh ()
		{
				// 頂点配列を作る（初期はZ軸が奥）
				this.vertices [0] = new Vector3 (0.5f, -0.5f + posy, 0.5f);
				// With pivotUnder true, posy is 0.5, so a bottom vertex at y -0.5 ends up at y 0
				// and the top vertices at y 1.0.
				this.vertices [1] = new Vector3 (-0.5f, -0.5f + posy, 0.5f);
				this.vertices [2] = new Vector3 (0.5f, 0.5f + posy, 0.5f);
				this.vertices [3] = new Vector3 (-0.5f, 0.5f + posy, 0.5f);
						
				// Vertices 4 to 7 belong to two faces: 4 and 5 go with 8 and 9 on the top, and 6
				// and 7 go with 10 and 11 on the z = -0.5 face, matching the normal ranges below.
				this.vertices [4] = new Vector3 (0.5f, 0.5f + posy, -0.5f);
				this.vertices [5] = new Vector3 (-0.5f, 0.5f + posy, -0.5f);
				this.vertices [6] = new Vector3 (0.5f, -0.5f + posy, -0.5f);
				this.vertices [7] = new Vector3 (-0.5f, -0.5f + posy, -0.5f);
						
				this.vertices [8] = new Vector3 (0.5f, 0.5f + posy, 0.5f);
				this.vertices [9] = new Vector3 (-0.5f, 0.5f + posy, 0.5f);
				this.vertices [10] = new Vector3 (0.5f, 0.5f + posy, -0.5f);
				this.vertices [11] = new Vector3 (-0.5f, 0.5f  + posy, -0.5f);
						
				this.vertices [12] = new Vector3 (0.5f, -0.5f + posy, -0.5f);
				this.vertices [13] = new Vector3 (-0.5f, -0.5f + posy, 0.5f);
				this.vertices [14] = new Vector3 (-0.5f, -0.5f+ posy, -0.5f);
				this.vertices [15] = new Vector3 (0.5f, -0.5f + posy, 0.5f);
						
				this.vertices [16] = new Vector3 (-0.5f, -0.5f + posy, 0.5f);
				this.vertices [17] = new Vector3 (-0.5f, 0.5f + posy, -0.5f);
				this.vertices [18] = new Vector3 (-0.5f, -0.5f + posy, -0.5f);
				this.vertices [19] = new Vector3 (-0.5f, 0.5f + posy, 0.5f);
						
				this.vertices [20] = new Vector3 (0.5f, -0.5f + posy, -0.5f);
				this.vertices [21] = new Vector3 (0.5f, 0.5f + posy, 0.5f);
				this.vertices [22] = new Vector3 (0.5f, -0.5f + posy, 0.5f);
				this.vertices [23] = new Vector3 (0.5f, 0.5f + posy, -0.5f);
 
				// Every vertex gets the same public color, so a changed color shows only when the
				// mesh is rebuilt on the next enable.
				for (int i = 0; i < this.colors.Length; i++) {
						this.colors [i] = this.color;
				}
				// mt and triangles both hold 36 entries, so this copy fills triangles exactly.
				for (int i = 0; i < this.mt.Length; i++) {
						this.triangles [i] = mt [i];
				}
				this.uvs [0] = new Vector2 (0, 0);// uv座標の設定
				this.uvs [1] = new Vector2 (1, 0);
				this.uvs [2] = new Vector2 (0, 1);
				this.uvs [3] = new Vector2 (1, 1);
				this.uvs [4] = new Vector2 (0, 1);
				this.uvs [5] = new Vector2 (1, 1);
				this.uvs [6] = new Vector2 (0, 1);
				this.uvs [7] = new Vector2 (1, 1);
				this.uvs [8] = new Vector2 (0, 0);
				this.uvs [9] = new Vector2 (1, 0);
				this.uvs [10] = new Vector2 (0, 0);
				this.uvs [11] = new Vector2 (1, 0);
				this.uvs [12] = new Vector2 (0, 0);
				this.uvs [13] = new Vector2 (1, 1);
				this.uvs [14] = new Vector2 (1, 0);
				this.uvs [15] = new Vector2 (0, 1);
				this.uvs [16] = new Vector2 (0, 0);
				this.uvs [17] = new Vector2 (1, 1);
				this.uvs [18] = new Vector2 (1, 0);
				this.uvs [19] = new Vector2 (0, 1);
				this.uvs [20] = new Vector2 (0, 0);
				this.uvs [21] = new Vector2 (1, 1);
				this.uvs [22] = new Vector2 (1, 0);
				this.uvs [23] = new Vector2 (0, 1);
 
 
				// The ranges below cover indices 0 to 23 with no gaps or overlaps, so each vertex
				// gets exactly one face normal: +z, top +y, -z, bottom -y, -x, then +x.
				for (int k = 0; k < this.normals.Length; k++) {
						// ６つの面ごとに法線ベクトルを設定する

						if (k >= 0 && k < 4) {
								mn_x = 0f;
								mn_y = 0f;
								mn_z = 1f;
						}
						if ((k >= 4 && k < 6) || (k >= 8 && k < 10)) {
								mn_x = 0f;
								mn_y = 1f;
								mn_z = 0f;
						}
						if ((k >= 6 && k < 8) || (k >= 10 && k < 12)) {
								mn_x = 0f;
								mn_y = 0f;
								mn_z = -1f;
						}
						if (k >= 12 && k < 16) {
								mn_x = 0f;
								mn_y = -1f;
								mn_z = 0f;
						}
						if (k >= 16 && k < 20) {
								mn_x = -1f;
								mn_y = 0f;
								mn_z = 0f;
						}
						if (k >= 20 && k < 24) {
								mn_x = 1f;
								mn_y = 0f;
								mn_z = 0f;
						}
						this.normals [k] = new Vector3 (mn_x, mn_y, mn_z);// 法線ベクトルを入力
				}
 
				this._mesh.vertices = vertices;// meshクラス型変数の頂点情報を入力
				this._mesh.normals = normals;// 法線情報を入力
				this._mesh.uv = uvs;// uv座標情報を入力
				this._mesh.colors = colors;// 頂点カラー情報を入力
				this._mesh.triangles = triangles;// 三角面情報を入力
				this._mesh.Optimize();// 描画を最適化（不要な情報を減らす）
				// Needs a MeshFilter on this GameObject; without one GetComponent returns null and
				// this assignment throws.
				this.gameObject.GetComponent<MeshFilter> ().mesh = _mesh;// meshを更新
		}
}
